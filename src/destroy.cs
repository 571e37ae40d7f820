using UnityEngine;

public class destroy : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter(Collider col)
    {
        // Removes this object when it enters a trigger tagged stopman.
        if (col.gameObject.tag == "stopman")
        {
          
            Destroy(gameObject);
        }

    }
}
