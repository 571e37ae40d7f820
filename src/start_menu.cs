/*
 * Draws the start menu with immediate-mode GUI in one of three modes: main menu, settings or exit
 * confirmation. The ismenu, isSettings and isExit flags choose the mode, and the else-if chain
 * draws only the first one that is set. Start applies the stored music and sound preferences, and
 * the settings mode flips them and saves them.
 */
using UnityEngine;


using UnityEngine.UI;


public class start_menu : MonoBehaviour {

	public Texture bg;
	public GUISkin myskin;
	public GameObject musicobject;


	public bool ismenu;
	public bool isSettings;
	bool isExit;
	public AudioClip mySound;            //This is the actual sound clip to be played.
	public AudioSource mySource;        //This is the source from which the sound is to be played.
	public float myVolume = 1f;     //This is the Volume
		/// <summary>
		/// Resets time scale because levels slow it and the value carries into this scene.
		/// PlayerPrefs.GetInt returns 0 for a missing key, so music and sound start on by default;
		/// 1 means off, and any other stored value leaves the scene as it is.
		/// </summary>
		void Start () {
		PlayerPrefs.SetInt ("Banner", 0);
		Time.timeScale = 1;
		ismenu = true;
		isSettings = false;
		isExit = false;
		if (PlayerPrefs.GetInt ("music") == 0) {
			musicobject.SetActive (true);
			PlayerPrefs.Save ();
		} 
		else if (PlayerPrefs.GetInt ("music") == 1) {
			musicobject.SetActive (false);
			PlayerPrefs.Save ();
		}
		if (PlayerPrefs.GetInt ("sound") == 0) {
			AudioListener.volume = 1;
			PlayerPrefs.Save ();
		} 
		else if (PlayerPrefs.GetInt ("sound") == 1) {
			AudioListener.volume = 0;
			PlayerPrefs.Save ();
		}

	}

	void Update () 
	{

	}

	void OnGUI()
	{

		GUI.skin = myskin;
		GUI.DrawTexture(new Rect(Screen.width*0f, Screen.height*0f, Screen.width, Screen.height), bg);

		if (ismenu) {
			// Play loads build index 1; the click sound is started just before the scene change.
			if(  GUI.Button(new Rect(Screen.width*0.4f, Screen.height*0.25f, Screen.width*0.23f, Screen.height*0.11f), string.Empty, myskin.customStyles[10]) ) 
			{
				mySource.clip = mySound;
				mySource.PlayOneShot(mySound);

				Application.LoadLevel (1);
				ismenu = false;
			}

			if(  GUI.Button(new Rect(Screen.width*0.4f, Screen.height*0.4f, Screen.width*0.23f, Screen.height*0.11f), string.Empty, myskin.customStyles[13]) ) 
			{
				mySource.PlayOneShot(mySound);

				ismenu = false;
				isSettings = true;

			}
			// Exit switches to a confirmation mode instead of quitting at once.
			if(  GUI.Button(new Rect(Screen.width*0.4f, Screen.height*0.55f, Screen.width*0.23f, Screen.height*0.11f), string.Empty, myskin.customStyles[9]) ) 
			{

				ismenu = false;
				isSettings = false;
				isExit = true;

			}
			// These three small buttons along the top edge open external pages in the browser.
			if(  GUI.Button(new Rect(Screen.width*0.14f, Screen.height*0.0f, Screen.width*0.05f, Screen.height*0.09f), string.Empty, myskin.customStyles[11]) ) 
			{

				Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
			}
			if(  GUI.Button(new Rect(Screen.width*0.02f, Screen.height*0.0f, Screen.width*0.05f, Screen.height*0.09f), string.Empty, myskin.customStyles[12]) ) 
			{

				Application.OpenURL("https://www.facebook.com/examplestudio");
			}
			if(  GUI.Button(new Rect(Screen.width*0.08f, Screen.height*0.0f, Screen.width*0.05f, Screen.height*0.09f), string.Empty, myskin.customStyles[15]) ) 
			{

				Application.OpenURL("https://twitter.com/examplestudio");
			}

			// A second button in the lower right corner also loads build index 1.
			if(  GUI.Button(new Rect(Screen.width*0.8f, Screen.height*0.80f, Screen.width*0.2f, Screen.height*0.11f), string.Empty, myskin.customStyles[14]) ) 
			{
				mySource.PlayOneShot(mySound);

				Application.LoadLevel (1);

			}

		} 

		else if (isSettings) 
		{
			// The toggle's style shows the current state; a click stores the opposite value, saves
			// it and applies it to musicobject at once.
			if (PlayerPrefs.GetInt ("music") == 0) 
			{
				if(  GUI.Button(new Rect(Screen.width*0.37f, Screen.height*0.5f, Screen.width*0.2f, Screen.height*0.12f), string.Empty, myskin.customStyles[44]) ) 
				{
					mySource.PlayOneShot(mySound);

					PlayerPrefs.SetInt ("music", 1);
					musicobject.SetActive (false);
					PlayerPrefs.Save ();
				}
			}
			else if (PlayerPrefs.GetInt ("music") == 1) 
			{
				if(  GUI.Button(new Rect(Screen.width*0.37f, Screen.height*0.5f, Screen.width*0.2f, Screen.height*0.12f), string.Empty, myskin.customStyles[45]) ) 
				{
					mySource.PlayOneShot(mySound);

					PlayerPrefs.SetInt ("music", 0);
					musicobject.SetActive (true);
					PlayerPrefs.Save ();

				}
			}
			// Sound follows the same convention of 0 for on and 1 for off, applied through the
			// global AudioListener volume, which Start reapplies on the next visit.
			if (PlayerPrefs.GetInt ("sound") == 0) {
				if (GUI.Button (new Rect (Screen.width * 0.6f, Screen.height * 0.5f, Screen.width * 0.2f, Screen.height * 0.12f), string.Empty, myskin.customStyles [46])) {
					mySource.PlayOneShot(mySound);

					PlayerPrefs.SetInt ("sound", 1);
					PlayerPrefs.Save ();
					AudioListener.volume = 0;
				}
			} else if (PlayerPrefs.GetInt ("sound") == 1) {
				if (GUI.Button (new Rect (Screen.width * 0.6f, Screen.height * 0.5f, Screen.width * 0.2f, Screen.height * 0.12f), string.Empty, myskin.customStyles [47])) {
					mySource.PlayOneShot(mySound);

					PlayerPrefs.SetInt ("sound", 0);
					PlayerPrefs.Save ();
					AudioListener.volume = 1;
				}
			}

			// Back returns to the main menu.
			if (  GUI.Button(new Rect(Screen.width*0.0f, Screen.height*0.88f, Screen.width*0.2f, Screen.height*0.12f), string.Empty, myskin.customStyles[3]) ) 
			{
				mySource.PlayOneShot(mySound);

				ismenu = true;
				isSettings = false;

			}
		}

	
		else if (isExit)
		{
			// Opens an external store page.
			if(  GUI.Button(new Rect(Screen.width*0.31f, Screen.height*0.72f, Screen.width*0.15f, Screen.height*0.1f), string.Empty, myskin.customStyles[41]) ) 
			{
				Application.OpenURL ("https://itunes.apple.com/pk/developer/example-studio/id0000000000");
			}
			// Application.Quit has no effect in the editor, so there the log line is the only
			// visible result.
			if(  GUI.Button(new Rect(Screen.width*0.28f, Screen.height*0.83f, Screen.width*0.15f, Screen.height*0.1f), string.Empty, myskin.customStyles[7]) ) 
			{
				mySource.PlayOneShot(mySound);

				Application.Quit();
				Debug.Log("yes button pressed");
			}

			// No returns to the main menu without quitting.
			if(  GUI.Button(new Rect(Screen.width*0.58f, Screen.height*0.83f, Screen.width*0.15f, Screen.height*0.1f), string.Empty, myskin.customStyles[8]) ) 
			{
				mySource.PlayOneShot(mySound);

				isExit = false;
				ismenu = true;
			}
		}

	}
}
