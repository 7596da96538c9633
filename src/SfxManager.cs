/*
 * Loads the sound and music settings from PlayerPrefs, with 1 (on) as the default, and applies
 * them to the button sprites and audio sources. The toggle methods flip the stored value and
 * update the same sprites and sources. The sound flag gates both PlayAudio and the raining source,
 * while the music flag gates only the background source.
 */
using UnityEngine;
using UnityEngine.UI;
public class SfxManager : MonoBehaviour {

    public static SfxManager _instance_SfxManager;

    /// <summary>
    /// 1 means on; any other stored value is treated as off.
    /// </summary>
    public int isSound;
    public int isMusic;
    public Sprite soundOn;
    public Sprite soundOff;
    public Image soundImage;

    public Sprite musicOn;
    public Sprite musicOff;
    public Image musicImage;
    
    public AudioSource sfxaudio;

    public AudioClip bgMusic;
    public AudioClip sitting;
    public AudioClip jumping;
    public AudioClip landing;
    public AudioClip gameover;
	public AudioClip raining;

    public AudioSource bgMusicSource;
	public AudioSource rainingMusicSource;

    void Awake()
    {
        if ((_instance_SfxManager != null) && (_instance_SfxManager != this))
		{
			Destroy(this);	
				
				// by trying to destroy ourselves, we won't break our singleton
				// pattern, but will still exit the game world.
			return;
		}
		_instance_SfxManager = this;

        // A missing key is written as 1 first, so a first launch starts with sound on and the
        // value is saved.
        if (PlayerPrefs.HasKey("isSoundKey"))
        {
            isSound = PlayerPrefs.GetInt("isSoundKey");
        }
        else
        {
            PlayerPrefs.SetInt("isSoundKey", 1);
            isSound = PlayerPrefs.GetInt("isSoundKey");
        }
		
        if (PlayerPrefs.HasKey("isMusicKey"))
        {
            isMusic = PlayerPrefs.GetInt("isMusicKey");
        }
        else
        {
            PlayerPrefs.SetInt("isMusicKey", 1);
            isMusic = PlayerPrefs.GetInt("isMusicKey");
        }

      if (isMusic == 1) {
			musicImage.sprite = musicOn;
			bgMusicSource.enabled = true;
		} else {
			musicImage.sprite = musicOff;
			bgMusicSource.enabled = false;
		}

      if (isSound == 1) {
			soundImage.sprite = soundOn;
			// The raining loop follows the sound setting, not the music setting.
			rainingMusicSource.enabled = true;
      } else {
			soundImage.sprite = soundOff;
			rainingMusicSource.enabled= false;
      }




    }

	public void SoundButtonOnOff ()
	{
		// This reads the stored value rather than isSound, so the two always match after a toggle;
		// anything other than 1 switches to on.
		if(PlayerPrefs.GetInt("isSoundKey")==1)
        {
            PlayerPrefs.SetInt("isSoundKey", 0);
            isSound =PlayerPrefs.GetInt("isSoundKey");
            soundImage.sprite = soundOff;
			rainingMusicSource.enabled= false;
        }
        else
        {
            PlayerPrefs.SetInt("isSoundKey", 1);
            isSound = PlayerPrefs.GetInt("isSoundKey");
            soundImage.sprite = soundOn;
			rainingMusicSource.enabled = true;
        }

	}
	
	/// <summary>
	/// Same scheme as SoundButtonOnOff, but it drives isMusicKey and the background music source.
	/// </summary>
	public void MusicButtonOnOff ()
	{
		if(PlayerPrefs.GetInt("isMusicKey")==1)
        {
            PlayerPrefs.SetInt("isMusicKey", 0);
            isMusic = PlayerPrefs.GetInt("isMusicKey");
            musicImage.sprite = musicOff;
            bgMusicSource.enabled = false;
        }
        else
        {
            PlayerPrefs.SetInt("isMusicKey", 1);
            isMusic = PlayerPrefs.GetInt("isMusicKey");
            musicImage.sprite = musicOn;
            bgMusicSource.enabled = true;
        }

	}
	public void PlayAudio (AudioClip aud)
	{
	    // With sound off, every effect is skipped, but the background music is left as it is.
	    if (isSound == 1) {
			// Stopping first lets a new effect cut off the one still playing on this source.
			sfxaudio.Stop ();
			sfxaudio.PlayOneShot (aud);
		}

	}
}
