/*
 * Calling shad only saves the PlayerPrefs key "Intestritial" as 1; no ad is shown here.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class Showad : MonoBehaviour {

    void Start() {
    }

    void Update() {
    }

    public void shad() {

        PlayerPrefs.SetInt("Intestritial", 1);
            }

}
