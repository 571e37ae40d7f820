/*
 * Spins the coin every frame and, on touching a collider tagged "khan", adds pointInc to the saved
 * "XPs" total, refreshes the point display and destroys itself.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour {
    public int totalXps;
    public int speed;
    public int pointInc = 10;
    void Start () {
        totalXps = PlayerPrefs.GetInt("XPs");
    }
	
	void Update () {
        transform.Rotate(Vector3.forward, speed * Time.deltaTime);
	}
    private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "khan")
        {
            // Reads the stored total afresh, so totalXps keeps its Start value.
            PlayerPrefs.SetInt("XPs", PlayerPrefs.GetInt("XPs") + pointInc);
            FindObjectOfType<PointShow>().UpdatePointDisplay();

            Destroy(gameObject);
        }
    }
}
