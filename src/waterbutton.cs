using UnityEngine;

public class waterbutton : MonoBehaviour {

    public GameObject water;
    public GameObject waterfall;

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnMouseDown()
    {
        // Only turns the stream on; nothing here turns it off.
        waterfall.SetActive(true);
    }
}
