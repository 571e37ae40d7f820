/*
 * Keeps two mute settings in PlayerPrefs and shows them with off icons: Start loads them, Music
 * and sounds flip them, and Update re-applies the stored music setting every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class sound : MonoBehaviour {

	public Image musicOff, SoundOff ;

	AudioListener aud;
	int musiccounter = 0,Soundcounter = 0;
	public bool soundOn = false;

	// Use this for initialization
	void Start () {
		AudioListener.volume = 1f;
		// A missing key reads as 0, so a first run starts with sound on.
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			soundOn = true; 
			SoundOff.gameObject.SetActive (false);

		} else  {
			soundOn = false; 
			SoundOff.gameObject.SetActive (true);
		}


		// A value of 1 means muted; any value besides 0 or 1 leaves volume at 1.
		if (PlayerPrefs.GetInt ("Music") == 1) {
			
			AudioListener.volume = 0f;
			musiccounter = 1;

		} else if (PlayerPrefs.GetInt ("Music") == 0) {

			AudioListener.volume = 1f;
			musiccounter = 0;
		}

	}


	void Update () {
		

		// AudioListener.volume is global, so muting music silences all audio.
		if (PlayerPrefs.GetInt ("Music") == 1) {
			
			AudioListener.volume = 0f;
			musicOff.gameObject.SetActive (true);

		} else if (PlayerPrefs.GetInt ("Music") == 0) {
			
			AudioListener.volume = 1f;
			musicOff.gameObject.SetActive (false);
		}
	}
	public void Music()
	{
		// musiccounter mirrors the stored key, so each call flips between 0 and 1.
		if (musiccounter == 0) 
		{
			musiccounter = 1;
			PlayerPrefs.SetInt ("Music", 1);
			AudioListener.volume = 0f;
			musicOff.gameObject.SetActive (true);
		}
		else if (musiccounter == 1) 
		{
			musiccounter = 0;
			PlayerPrefs.SetInt ("Music", 0);
			AudioListener.volume = 1f;
			musicOff.gameObject.SetActive (false);
		}
	}

	public void sounds()
	{	
		// Only the flag, key and icon change; volume stays untouched.
		soundOn = !soundOn;
		if (soundOn) { 
			PlayerPrefs.SetInt ("Sound", 0);
			SoundOff.gameObject.SetActive (false);
		} else {
			PlayerPrefs.SetInt ("Sound", 1);
			SoundOff.gameObject.SetActive (true);
		}

	}

 }
