using UnityEngine;

public class tyrerotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (!CarController.apply_brakes)
        {
            // Spins 4 degrees per frame, so the speed follows the frame rate.
            transform.Rotate(4, 0, 0);
        }
	}
}
