using UnityEngine;

public class on : MonoBehaviour {

	public GameObject cube;

	// Use this for initialization
	void Start () {
		// Hides the assigned cube as soon as this component starts.
		cube.SetActive(false);


	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
