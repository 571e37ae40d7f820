/*
 * Runs one bus level: a countdown timer, a start message shown for a few seconds, a series of five
 * passenger stops, and the clear, fail and pause overlays. Trigger entries set four corner flags
 * per stop. Once a stop's four flags are all set, OnTriggerEnter freezes the bus, switches to that
 * stop's camera, opens the doors and starts passenger animators. It then closes the doors,
 * unfreezes the bus and enables the next group of park triggers. The last stop sets levelclear,
 * Update sets levelfailed when the timer runs out, and OnGUI reads both to draw its panels.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class playerbus : MonoBehaviour
{
	/// <summary>
	/// Passenger and door animators are addressed by fixed index from 0 to 13, so the array needs
	/// at least 14 entries; Start disables 0 to 5, 12 and 13, and each stop enables its own subset.
	/// </summary>
	public Animator[] character;
	/// <summary>
	/// Index 0 is the driving camera; indices 1 to 5 each belong to one stop sequence and are
	/// swapped with index 0 while the bus is parked, so at least six cameras are needed.
	/// </summary>
	public Camera[] cam;
	public GUISkin gameskine;
	public GameObject hidecanvas;
	public bool opendoor;

	/// <summary>
	/// Corner flags of the first stop, set by the stopFL, stopFR, stopRL and stopRR triggers and
	/// cleared again by OnTriggerExit when the bus leaves one of them.
	/// </summary>
	public bool FLeft_border;
	public bool FRight_border;
	public bool RLeft;
	public bool RRight;

	/// <summary>
	/// Corner flags shared by the third and fourth stops: tags stopf1 to stopf4 and tags stopf5 to
	/// stopf8 set these same four fields, which each of those stops resets after opening its doors.
	/// </summary>
	public bool FLeft_border1;
	public bool FRight_border2;
	public bool RLeft3;
	public bool RRight4;
	public Rigidbody bus;
	public Rigidbody freezeman;
	public bool closedoor;
	public GameObject man ;
	public GameObject man1 ;
	public GameObject man2 ;
	public GameObject man3 ;
	public GameObject man4 ;
	public GameObject man5 ;
	public GameObject mann ;
	public GameObject mann1 ;
	public GameObject mann2 ;
	public GameObject mann3 ;
	public GameObject mann4 ;
	public GameObject mann5 ;
	public GameObject mann6 ;
	public GameObject mann7 ;
	public bool click;
	public bool over;
	public Texture clear;
	public bool levelclear;
	public Texture failed;
	public bool levelfailed;
	public bool pauseclick;
	public bool levelpause;
	public Texture pause;
	public AudioSource doorr;
	public AudioSource doorclose;
	public Text timer;
	public float startime ;
	/// <summary>
	/// One-shot guards, because OnGUI runs several times per frame; they make the Intestritial
	/// preference be written only once per failure or clear.
	/// </summary>
	public bool overAd = true;
	public bool ClearAd = true;
	public bool pauseAd = true;
	/// <summary>
	/// Guards the leveldone increment in OnGUI so it happens at most once per scene load.
	/// </summary>
	public bool lockedone = true;
	/// <summary>
	/// Corner flags shared by the second stop (tags stopf to stopi) and the fifth stop (tags stop9
	/// to stop12).
	/// </summary>
	public bool stopff;
	public bool stopgg;
	public bool stophh;
	public bool stopii;
	public GameObject textpanel;
	public GameObject panel;
	public GameObject startmesage;
	/// <summary>
	/// Update shows startmesage while this is false; Start sets it false for the first five
	/// seconds.
	/// </summary>
	public bool hidethestartmessage = true ;
	/// <summary>
	/// Only one group of park triggers is active at a time; each stop sequence disables its own
	/// group and enables the next, so the stops are reached in this order.
	/// </summary>
	public GameObject park_triggers;
	public GameObject park_triggers2;
	public GameObject park_triggers3;
	public GameObject park_triggers4;
	public GameObject park_triggers5;
	public GameObject dooropena;
	public GameObject doorclosea;

	/// <summary>
	/// Unity runs an IEnumerator Start as a coroutine, so the setup below happens at once and the
	/// start message is hidden again five seconds later.
	/// </summary>
	IEnumerator Start()
	{

		// Time scale and listener volume are global and carry across scene loads; OnGUI lowers
		// them on clear, fail and pause, so a reloaded or next level restores them here.
		Time.timeScale = 1;
		AudioListener.volume = 1;
		FLeft_border = false;
		FRight_border = false;
		RLeft = false;
		RRight = false;
		opendoor = false;
		closedoor = false;

		// Animators 6 to 11 keep whatever state the scene gave them.
		character [0].enabled = false;
		character [1].enabled = false;
		character [2].enabled = false;
		character [3].enabled = false;
		character [4].enabled = false;
		character [5].enabled = false;

		character [12].enabled = false;
		character [13].enabled = false;
		cam [0].enabled = true;
		cam [1].enabled = false;
		cam [2].enabled = false;
		cam [3].enabled = false;
		cam [4].enabled = false;
		cam [5].enabled = false;
		doorr.Stop ();
		doorclose.Stop ();
		hidecanvas.SetActive(true);

		mann.SetActive (false);
		mann1.SetActive (false);
		mann2.SetActive (false);
		mann3.SetActive (false);
		mann4.SetActive (false);
		mann5.SetActive (false);
		mann6.SetActive (false);
		mann7.SetActive (false);
		click = false;
		park_triggers.SetActive (true);
		lockedone = true;
		textpanel.SetActive (false);
		panel.SetActive (false);
		doorclosea.SetActive (true);
		dooropena.SetActive (false);
		pauseclick = true;

		// Only the first trigger group starts active.
		park_triggers.SetActive (true);
		park_triggers2.SetActive (false);
		park_triggers3.SetActive (false);
		park_triggers4.SetActive (false);
		park_triggers5.SetActive (false);

		hidethestartmessage = false;
		yield return new WaitForSeconds (5);
		hidethestartmessage = true;
	}

	void Update()
	{
		if (hidethestartmessage == false) {
			startmesage.SetActive (true);
		} 
		else 
		{
			startmesage.SetActive (false);
		}
		// The countdown stops once it drops below zero, so it can end a little negative, and it
		// stops when the level is cleared, so a clear never turns into a failure. For
		// example, 125.5 seconds shows as "2:5.50": the whole minutes come from an integer cast
		// and the seconds are not zero-padded.
		if (startime >= 0 && levelclear == false) {
			startime -= Time.deltaTime;
		}
		string minutes = ((int)startime / 60).ToString ();
		string seconds = (startime % 60).ToString ("f2");
		timer.text = minutes + ":" + seconds;
		// Failure is set on every frame once time is at or below zero, and OnGUI then draws the
		// failed panel.
		if (startime <= 0)
		{
			levelfailed = true;
		}

	}

	/// <summary>
	/// Because it returns IEnumerator, Unity runs each trigger entry as its own coroutine; the five
	/// stop blocks are tested in order within one call, and any sequence that fires is waited out
	/// before the next block is checked.
	/// </summary>
	IEnumerator OnTriggerEnter(Collider stop)
	{

			if (stop.gameObject.tag == "stopFL") {

				FLeft_border = true;
			} 
			if (stop.gameObject.tag == "stopFR") {

				FRight_border = true;
			}
			if (stop.gameObject.tag == "stopRL") {

				RLeft = true;
			}
			if (stop.gameObject.tag == "stopRR") {

				RRight = true;
			}

			// First stop: fires only while all four corner triggers are entered. Freezing position
			// and switching to cam 1 hide the driving canvas for the three second wait before the
			// doors open.
			if (FLeft_border == true && FRight_border == true && RLeft == true && RRight == true) {
				bus.constraints = RigidbodyConstraints.FreezePosition;
				cam [0].enabled = false;
				cam [1].enabled = true;
				hidecanvas.SetActive(false);
			
				yield return new WaitForSeconds (3f);
			
			
				character [4].enabled = true;
				character [5].enabled = true;
			
			
				park_triggers.SetActive (false);
				park_triggers2.SetActive (true);
				dooropena.SetActive (true);
				doorclosea.SetActive (false);
				pauseclick = false;
				doorr.Play ();
				textpanel.SetActive(true);
			park_triggers.SetActive (false);
				pauseclick = true;
				// After the flags are cleared, no later trigger entry meets this condition again
				// until all four corners are entered anew.
				FLeft_border = false;
				FRight_border = false;
				RLeft = false;
				RRight = false;
				yield return new WaitForSeconds (6f);

				doorclose.Play ();
				dooropena.SetActive (false);
				doorclosea.SetActive (true);
				yield return new WaitForSeconds (1);



				// Releasing the constraints and restoring cam 0 and the canvas hands control back
				// to the driver, after 3 + 6 + 1 = 10 seconds parked.
				bus.constraints = RigidbodyConstraints.None;
				hidecanvas.SetActive (true);
				textpanel.SetActive(false);
			
				cam [0].enabled = true;
				cam [1].enabled = false;


			}


		
			if (stop.gameObject.tag == "stopf") {
				stopff = true;
			} 
			if (stop.gameObject.tag == "stopg") {
				stopgg = true;
			} 
			if (stop.gameObject.tag == "stoph") {
				stophh = true;
			} 
			if (stop.gameObject.tag == "stopi") {
				stopii = true;
			} 



			// Second stop, on cam 2: mann1, mann4 and mann5 are shown only while the doors are
			// open and are hidden again when the bus is released after 2 + 5 + 2 = 9 seconds.
			if (stopff == true && stopgg == true && stophh == true && stopii == true) {



				cam [0].enabled = false;
				cam [2].enabled = true;

			
			
				hidecanvas.SetActive(false);
				bus.constraints = RigidbodyConstraints.FreezePosition;
				yield return new WaitForSeconds (2);
			
			
				character [2].enabled = true;
				character [3].enabled = true;
			
			
				park_triggers2.SetActive (false);
				park_triggers3.SetActive (true);

				stopff = false;
				stopgg = false;
				stophh = false;
				stopii = false;
			
				mann4.SetActive (true);
				mann5.SetActive (true);
				mann1.SetActive (true);
				character [7].enabled = true;
				character [9].enabled = true;
				character [10].enabled = true;
				character [11].enabled = true;
				dooropena.SetActive (true);
				doorclosea.SetActive (false);
				pauseclick = false;


				doorr.Play ();
				yield return new WaitForSeconds (5);
				dooropena.SetActive (false);
				doorclosea.SetActive (true);
				doorclose.Play ();
				yield return new WaitForSeconds (2);
				bus.constraints = RigidbodyConstraints.None;
				cam [0].enabled = true;
				cam [2].enabled = false;
				mann4.SetActive (false);
				mann5.SetActive (false);
				mann1.SetActive (false);

				pauseclick = true;
				hidecanvas.SetActive(true);
			
			
			}

		
			if (stop.gameObject.tag == "stopf1") {
			
				FLeft_border1 = true;
			} 
			if (stop.gameObject.tag == "stopf2") {
			
				FRight_border2 = true;
			}
			if (stop.gameObject.tag == "stopf3") {
			
				RLeft3 = true;
			}
			if (stop.gameObject.tag == "stopf4") {
			
				RRight4 = true;
			}
		
			// Third stop, on cam 3: after the doors have been open six seconds, animator 9 is
			// stopped and freezeman is pinned in place before the doors close.
			if (FLeft_border1 == true && FRight_border2 == true && RLeft3 == true && RRight4 == true) {
				bus.constraints = RigidbodyConstraints.FreezePosition;

				cam [0].enabled = false;
				cam [3].enabled = true;
			
				hidecanvas.SetActive(false);
			
				yield return new WaitForSeconds (2f);

				park_triggers3.SetActive (false);
				park_triggers4.SetActive (true);
				mann3.SetActive (true);
				character [1].enabled = true;
				character [9].enabled = true;
				dooropena.SetActive (true);
				doorclosea.SetActive (false);
				pauseclick = false;
				doorr.Play ();
			textpanel.SetActive(true);
				FLeft_border1 = false;
				FRight_border2 = false;
				RLeft3 = false;
				RRight4 = false;
				yield return new WaitForSeconds (6f);
			character [9].enabled = false;
			freezeman.constraints = RigidbodyConstraints.FreezePosition;

				doorclose.Play ();
				dooropena.SetActive (false);
				doorclosea.SetActive (true);
				yield return new WaitForSeconds (1);
			
			
				bus.constraints = RigidbodyConstraints.None;
				hidecanvas.SetActive (true);
			textpanel.SetActive(false);
				mann3.SetActive (false);
				cam [0].enabled = true;
				cam [3].enabled = false;
				pauseclick = true;
			}

		
			if (stop.gameObject.tag == "stopf5") {
			
				FLeft_border1 = true;
			} 
			if (stop.gameObject.tag == "stopf6") {
			
				FRight_border2 = true;
			}
			if (stop.gameObject.tag == "stopf7") {
			
				RLeft3 = true;
			}
			if (stop.gameObject.tag == "stopf8") {
			
				RRight4 = true;
			}
		
			// Fourth stop reuses the third stop's flags with tags stopf5 to stopf8; since the
			// third stop reset them, all four must be entered again. It enables the last trigger
			// group.
			if (FLeft_border1 == true && FRight_border2 == true && RLeft3 == true && RRight4 == true) {
				bus.constraints = RigidbodyConstraints.FreezePosition;

				cam [0].enabled = false;
				cam [4].enabled = true;
			
			
				hidecanvas.SetActive(false);
			
				yield return new WaitForSeconds (2f);
			
				mann.SetActive (true);
				mann2.SetActive (true);
				mann3.SetActive (true);
				character [0].enabled = true;
				character [6].enabled = true;
				character [8].enabled = true;
			dooropena.SetActive (true);
			doorclosea.SetActive (false);
			pauseclick = false;
				doorr.Play ();
			textpanel.SetActive (true);
			pauseclick = true;
				FLeft_border1 = false;
				FRight_border2 = false;
				RLeft3 = false;
				RRight4 = false;
			park_triggers4.SetActive (false);
			park_triggers5.SetActive (true);


				yield return new WaitForSeconds (6f);
			
			character [9].enabled = false;
			freezeman.constraints = RigidbodyConstraints.FreezePosition;

				doorclose.Play ();
				dooropena.SetActive (false);
				doorclosea.SetActive (true);
				yield return new WaitForSeconds (1);
			
			
				bus.constraints = RigidbodyConstraints.None;
				hidecanvas.SetActive (true);
			textpanel.SetActive(false);
				mann.SetActive (false);
				mann2.SetActive (false);
				mann3.SetActive (false);
				cam [0].enabled = true;
				cam [4].enabled = false;
			}

		
			if (stop.gameObject.tag == "stop9") {
			
				stopff = true;
			} 
			if (stop.gameObject.tag == "stop10") {
			
				stopgg = true;
			} 
			if (stop.gameObject.tag == "stop11") {
			
				stophh = true;
			} 
			if (stop.gameObject.tag == "stop12") {
			
				stopii = true;
			} 
		
			// Final stop: after the doors close it sets levelclear, which stops the countdown in
			// Update and makes OnGUI show the clear panel and keep the canvas hidden.
			if (stopff == true && stopgg == true && stophh == true && stopii == true) {

				cam [0].enabled = false;
				cam [5].enabled = true;
			

				hidecanvas.SetActive(false);
				bus.constraints = RigidbodyConstraints.FreezePosition;
				yield return new WaitForSeconds (2);
			
				stopff = false;
				stopgg = false;
				stophh = false;
				stopii = false;
			
				mann6.SetActive (true);
				mann7.SetActive (true);
				character [12].enabled = true;
				character [13].enabled = true;
			dooropena.SetActive (true);
			doorclosea.SetActive (false);
			pauseclick = false;
				doorr.Play ();
				yield return new WaitForSeconds (5);
			dooropena.SetActive (false);
			doorclosea.SetActive (true);
				doorclose.Play ();
				yield return new WaitForSeconds (1);
				levelclear = true;
				bus.constraints = RigidbodyConstraints.None;
			
				cam [0].enabled = true;
				cam [5].enabled = false;
			
			}
	}

	/// <summary>
	/// Clears the first stop's corner flags as the bus leaves them. The release check runs on every
	/// trigger exit and removes the bus constraints whenever any of the four first-stop flags is
	/// false.
	/// </summary>
	void OnTriggerExit(Collider col)
	{
		if (col.gameObject.tag == "stopFL") {

			FLeft_border = false;
		}
		if (col.gameObject.tag == "stopFR") {

			FRight_border = false;
		}
		if (col.gameObject.tag == "stopRL") {

			RLeft = false;
		}
		if (col.gameObject.tag == "stopRR") {

			RRight = false;
		}
		if (FLeft_border == false || FRight_border == false || RLeft == false || RRight == false) {


			bus.constraints = RigidbodyConstraints.None;
			opendoor = false;

		}
	}

	IEnumerator delay()
	{
		yield return new WaitForSeconds (7);
	} 
	/// <summary>
	/// Immediate-mode GUI called several times per frame; the four blocks are independent ifs, so
	/// more than one of them can act in the same pass.
	/// </summary>
	void OnGUI()
	{
		GUI.skin = gameskine;

		if(levelclear)
		{
			if (ClearAd == true) {
				PlayerPrefs.SetInt ("Intestritial", 1);
				ClearAd = false;
			}
			// leveldone advances by one only while it is below the current build index. For
			// example, clearing build index 3 with leveldone at 2 stores 3, while replaying an
			// earlier level leaves it unchanged.
			if (PlayerPrefs.GetInt ("leveldone") < Application.loadedLevel) {
				if (lockedone == true) {
					PlayerPrefs.SetInt ("leveldone", PlayerPrefs.GetInt ("leveldone") + 1);
					lockedone = false;
				}
				PlayerPrefs.Save ();
			}
			AudioListener.volume = 0;
			pauseclick = false;
			hidecanvas.SetActive(false);
			AudioListener.volume = 0;
			// While the panel is up, game time runs at 1% of normal rather than stopping, and the
			// audio listener is muted.
			Time.timeScale = 0.01f;
			panel.SetActive(false);
			GUI.DrawTexture(new Rect(Screen.width*0.3f, Screen.height*0.2f, Screen.width*0.45f, Screen.height*0.4f), clear);
			// The three buttons use the skin's custom styles 18, 19 and 20: load the next build
			// index (current + 1), reload the current level, and load build index 0.
			if(GUI.Button(new Rect(Screen.width*0.33f, Screen.height*0.5f, Screen.width*0.1f, Screen.height*0.05f), string.Empty, gameskine.customStyles[18]))
			{
				Application.LoadLevel(Application.loadedLevel+1);

			}
			if(GUI.Button(new Rect(Screen.width*0.47f, Screen.height*0.5f, Screen.width*0.1f, Screen.height*0.05f), string.Empty, gameskine.customStyles[19]))
			{
				Application.LoadLevel(Application.loadedLevel);

			}
			if(GUI.Button(new Rect(Screen.width*0.6f, Screen.height*0.5f, Screen.width*0.1f, Screen.height*0.05f), string.Empty, gameskine.customStyles[20]))
			{
				Application.LoadLevel(0);
			}
		}
		if (levelfailed) {
			if (overAd == true) {
				PlayerPrefs.SetInt ("Intestritial", 1);
				overAd = false;
			}
			pauseclick = false;
			hidecanvas.SetActive(false);
			AudioListener.volume = 0;
			Time.timeScale = 0.01f;
			panel.SetActive(false);
			GUI.DrawTexture(new Rect(Screen.width*0.33f, Screen.height*0.18f, Screen.width*0.4f, Screen.height*0.65f), failed);
			if(GUI.Button(new Rect(Screen.width*0.43f, Screen.height*0.4f, Screen.width*0.17f, Screen.height*0.1f), string.Empty, gameskine.customStyles[19]))
			{
				Application.LoadLevel(Application.loadedLevel);

			}
			if(GUI.Button(new Rect(Screen.width*0.43f, Screen.height*0.6f, Screen.width*0.17f, Screen.height*0.1f), string.Empty, gameskine.customStyles[20]))
			{
				Application.LoadLevel(0);
			}

		}
		// The pause button is drawn only while pauseclick is true; the stop sequences switch it,
		// and the clear and fail panels set it false.
		if(pauseclick)
		{
			if(GUI.Button(new Rect(Screen.width*0.03f, Screen.height*0.5f, Screen.width*0.06f, Screen.height*0.07f), string.Empty, gameskine.customStyles[17]))
			{
				levelpause = true;
				Time.timeScale = 0.01f;
				pauseclick = false;
				AudioListener.volume = 0;
				hidecanvas.SetActive(false);
				panel.SetActive(false);
				// A Unity Ads advertisement is shown on pause only when one is ready.
				if (Advertisement.IsReady ()) {
					Advertisement.Show ();
				}	

			}
		}
		// Resume restores normal time scale and volume and shows the pause button again; the other
		// two buttons reload the level or load build index 0.
		if(levelpause)
		{
			pauseclick = false;
			GUI.DrawTexture(new Rect(Screen.width*0.3f, Screen.height*0.1f, Screen.width*0.4f, Screen.height*0.8f), pause);
			if(GUI.Button(new Rect(Screen.width*0.43f, Screen.height*0.33f, Screen.width*0.17f, Screen.height*0.1f), string.Empty, gameskine.customStyles[21]))
			{
				pauseclick = true;
				Time.timeScale = 1;
				levelpause = false;
				hidecanvas.SetActive(true);
				AudioListener.volume = 1;
				pauseAd = true;
				panel.SetActive(true);
			}
			if(GUI.Button(new Rect(Screen.width*0.43f, Screen.height*0.53f, Screen.width*0.17f, Screen.height*0.1f), string.Empty, gameskine.customStyles[19])) 
			{
				Application.LoadLevel(Application.loadedLevel);

			}
			if(GUI.Button(new Rect(Screen.width*0.43f, Screen.height*0.73f, Screen.width*0.17f, Screen.height*0.1f), string.Empty, gameskine.customStyles[20]))
			{
				Application.LoadLevel(0);
			}
		}

	}


}
