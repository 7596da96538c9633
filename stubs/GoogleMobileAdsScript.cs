// Stand-in for the ad service's script: it shows no ads, prints what it does and counts
// the interstitials shown.
using UnityEngine;

public class GoogleMobileAdsScript : MonoBehaviour
{
	public int interstitialsShown;

	public void HideBanner () { Debug.Log ("banner hidden"); }

	public void ShowInterstitial ()
	{
		interstitialsShown++;
		Debug.Log ("interstitial shown");
	}
}
