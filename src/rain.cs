/*
 * Loads the "Rainy" scene asynchronously on the first frame and fills loadImg with the load
 * progress until the operation finishes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class rain : MonoBehaviour
{
	bool  isActive ;
	public Image loadImg;
	void Update()
	{
		if (isActive == false)
		{
			isActive = true;
			loadImg.fillAmount = 0;
			StartCoroutine (LoadNow ());
		}
	}
  	IEnumerator LoadNow()
	{
		AsyncOperation operation = SceneManager.LoadSceneAsync ("Rainy");
		while(!operation.isDone)
		{
			loadImg.fillAmount = operation.progress;
			yield return null;
		}

	}
}
