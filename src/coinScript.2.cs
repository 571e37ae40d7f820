/*
 * When this object's trigger meets an object tagged "coine1", it adds 100 to the saved "coine"
 * total, shows it, activates the sound object and destroys the coin.
 */
using UnityEngine;
using UnityEngine.UI;
public class coinScript : MonoBehaviour {

    public Text coine;
    public GameObject sound;
    int coinValue=100;
	// Use this for initialization
	void Start () {

        this.sound.SetActive(false);
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "coine1")
        {
            this.sound.SetActive(true);
           coine.text = coinValue + string.Empty;
            
            PlayerPrefs.SetInt("coine", PlayerPrefs.GetInt("coine") + coinValue);
            coine.text = PlayerPrefs.GetInt("coine").ToString();
            
            Destroy(col.gameObject);
            print(PlayerPrefs.GetInt("coine"));

            // Refreshes the first PointShow found so its display matches the new saved total.
            FindObjectOfType<PointShow>().UpdatePointDisplay();
        }

    }
}
