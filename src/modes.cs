/*
 * Mode-select screen: an immediate-mode back button plays a click and loads scene 1, while btn1,
 * btn2 and btn3 load scenes 3, 4 and 5.
 */
using UnityEngine;

public class modes : MonoBehaviour
{
    public AudioSource click;
    public GUISkin controll_skin;
    void OnGUI()
    {
        if (GUI.Button(new Rect(Screen.width * 0.30f, Screen.height * 0.56f, Screen.width * 0.1f, Screen.height * 0.06f), string.Empty, controll_skin.customStyles[3]))
        {
            click.Play();
            Application.LoadLevel(1);

        }
    }
    public void btn1()
    {

        Application.LoadLevel(3);
    }

    public void btn2()
    {
        Application.LoadLevel(4);
    }

    public void btn3()
    {

        Application.LoadLevel(5);
    }
}
