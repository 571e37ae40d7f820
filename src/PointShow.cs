/*
 * Shows the saved "coine" total from PlayerPrefs in the Text on the same object, at start and
 * whenever asked.
 */
using UnityEngine;
using UnityEngine.UI;

public class PointShow : MonoBehaviour
{
    private Text pointShow;

    // Use this for initialization
    void Start()
    {
        pointShow = GetComponent<Text>();
        UpdatePointDisplay();
    }

    public void UpdatePointDisplay()
    {
        pointShow.text = PlayerPrefs.GetInt("coine").ToString();
    }
}
