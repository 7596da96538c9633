using UnityEngine;

/// <summary>
/// Only keeps the music source reference; nothing here starts or stops playback.
/// </summary>
public class MusicManager : MonoBehaviour {
	
	public AudioSource bgaudioSource;							// reference to the audio source which will generate music of the game

	void Start () {

	}



}
