/*
 * Draws a control-settings screen with immediate-mode GUI on each OnGUI call: a back button to
 * scene 0 and three toggle buttons for tilt, steering wheel and arrow buttons. The saved
 * "Controls" value (1, 2 or 3) picks which steering inputs RCC_Settings uses. The static flags
 * decide which button styles are drawn and which value is written back. Choosing a scheme sets its
 * flag, clears the other two, saves and loads scene 2.
 */
using UnityEngine;

public class controlls : MonoBehaviour {

    /// <summary>
    /// Static, so the chosen scheme persists across the scene loads this screen triggers; the two
    /// flags without initializers start false.
    /// </summary>
    public static bool Tilt = false;
    public static bool steering;
    public static bool arrows;
    public GUISkin controll_skin;
    public Texture bg;
    public Texture controltexture;
    public AudioSource click;

	void OnGUI () {

        GUI.skin = controll_skin;
        GUI.DrawTexture(new Rect(Screen.width * 0.00f, Screen.height * 0.00f, Screen.width, Screen.height), bg);

        GUI.DrawTexture(new Rect(Screen.width * 0.27f, Screen.height * 0.23f, Screen.width * 0.43f, Screen.height * 0.4105309f), controltexture);

        if (GUI.Button(new Rect(Screen.width * 0.28f, Screen.height * 0.56f, Screen.width * 0.1f, Screen.height * 0.06f), string.Empty, controll_skin.customStyles[3]))
        {
            click.Play();
            Application.LoadLevel(0);
        }
        // Runs on each GUI pass; any other value, such as the 0 GetInt returns when the key is
        // missing, leaves the settings unchanged.
        if (PlayerPrefs.GetInt("Controls") == 1)     //TILT
        {
            RCC_Settings.Instance.useSteeringWheelForSteering = false;
            RCC_Settings.Instance.useAccelerometerForSteering = true;



        }
        if (PlayerPrefs.GetInt("Controls") == 2)    //steeringwheel
        {

            RCC_Settings.Instance.useSteeringWheelForSteering = true;
            RCC_Settings.Instance.useAccelerometerForSteering = false;

        }
        if (PlayerPrefs.GetInt("Controls") == 3)       //arrowbuttons
        {

            RCC_Settings.Instance.useSteeringWheelForSteering = false;
            RCC_Settings.Instance.useAccelerometerForSteering = false;

        }


        // While tilt is chosen, its selected-style button is drawn; clicking it clears the flag,
        // so the unselected button below is also drawn in the same pass.
        if (Tilt == true)
        {
            PlayerPrefs.SetInt("Controls", 1);
            if (GUI.Button(new Rect(Screen.width * 0.29f, Screen.height * 0.38f, Screen.width * 0.12f, Screen.height * 0.12f), string.Empty, controll_skin.customStyles[22]))
            {

                Tilt = false;


                PlayerPrefs.Save();
            }
        }
        // Without braces this if guards only the button statement; a click clears the other two
        // flags so only one scheme stays selected, then loads scene 2.
        if (Tilt == false)


            if (GUI.Button(new Rect(Screen.width * 0.29f, Screen.height * 0.38f, Screen.width * 0.12f, Screen.height * 0.12f), string.Empty, controll_skin.customStyles[43]))
            {

                Tilt = true;
               
                steering = false;
                arrows = false;


                PlayerPrefs.Save();

                Application.LoadLevel(2);
            }

        // Same pattern as tilt, for the steering wheel, stored as 2.
        if (steering == true)
        {
            PlayerPrefs.SetInt("Controls", 2);
            if (GUI.Button(new Rect(Screen.width * 0.55f, Screen.height * 0.38f, Screen.width * 0.12f, Screen.height * 0.12f), string.Empty, controll_skin.customStyles[24]))
            {

                steering = false;


                PlayerPrefs.Save();
            }
        }
        if (steering == false)


            if (GUI.Button(new Rect(Screen.width * 0.55f, Screen.height * 0.38f, Screen.width * 0.12f, Screen.height * 0.12f), string.Empty, controll_skin.customStyles[25]))
            {


                steering = true;
                Tilt = false;
                arrows = false;


                PlayerPrefs.Save();

                Application.LoadLevel(2);
            }
        // Same pattern for arrow buttons, stored as 3, placed between the other two buttons.
        if (arrows == true)
        {
            PlayerPrefs.SetInt("Controls", 3);
            if (GUI.Button(new Rect(Screen.width * 0.42f, Screen.height * 0.38f, Screen.width * 0.12f, Screen.height * 0.12f), string.Empty, controll_skin.customStyles[26]))
            {
                arrows = false;


                PlayerPrefs.Save();
            }
        }
        if (arrows == false)


            if (GUI.Button(new Rect(Screen.width * 0.42f, Screen.height * 0.38f, Screen.width * 0.12f, Screen.height * 0.12f), string.Empty, controll_skin.customStyles[27]))
            {


                Tilt = false;

                steering = false;
                arrows = true;

                PlayerPrefs.Save();

                Application.LoadLevel(2);
            }
    }
}
