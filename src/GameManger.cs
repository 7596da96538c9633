using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the run's state for the other scripts and carries the play/retry button.
/// </summary>
public class GameManger : MonoBehaviour {

	public static GameManger _instance_Gamemanger;

	public PlayerController _playerController;
	public bool isGameStart;
	public int score;
	public Text scoreText;
	public GameObject hudScreenPanel;
	public GameObject gameoverScreenPanel;
	public GoogleMobileAdsScript googleMobileAdsScript;
	public int timesInterAdToshow;
	public Camera mainCamera;

	void Awake ()
	{
		if ((_instance_Gamemanger != null) && (_instance_Gamemanger != this))
		{
			Destroy(this);

			// by trying to destroy ourselves, we won't break our singleton
			// pattern, but will still exit the game world.
			return;
		}
		_instance_Gamemanger = this;
	}

	/* play/retry button: puts the scenery, player and camera back and starts a run */
	public void PlayButton ()
	{
		Pillar_mangement._instance_PillarMangement.Reset_AllPillarOnRetry ();
		Sky_mangement._instance_sky_management.Reset_AllSkyOnRetry ();
		RainyCloud._instance_rainyCloud_management.Reset_AllSkyOnRetry ();
		Bg_platform_management._instance_Bg_platform_management.Reset_AllPlatformOnRetry ();
		CloudManagement._instance_CloudMangement.Reset_AllCloudOnRetry ();
		Building_Management._instance_building_management.Reset_AllBuildingOnRetry ();
		_playerController.Reset_PlayerPosition ();
		mainCamera.GetComponent<SmoothCamera2D> ().Reset_CameraPos ();

		score = 0;
		scoreText.text = score.ToString ();
		hudScreenPanel.SetActive (true);
		gameoverScreenPanel.SetActive (false);
		isGameStart = true;
	}
}
