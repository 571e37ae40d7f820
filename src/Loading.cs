/*
 * Starts an asynchronous load of the "day" scene on the first frame and fills an image with the
 * load's progress until it finishes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    private bool isActive = false;
    public Image loadImg;

    // Update is called once per frame
    void Update()
    {
        if (isActive == false)
        {
            // Set first so later frames never start a second load.
            isActive = true;
            loadImg.fillAmount = 0;
            StartCoroutine(LoadNow());
        }
    }

    IEnumerator LoadNow()
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync("day");

        while (!operation.isDone)
        {
             loadImg.fillAmount=operation.progress;
            yield return null;
        }
    }

  
}
