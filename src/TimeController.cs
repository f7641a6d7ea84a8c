using UnityEngine;

public class TimeController : MonoBehaviour {

    public GameObject waterfall;
    public static bool waterAnim = false;

	// Update is called once per frame
	void Update () {
        // Copied each frame, so waterAnim follows the stream's active flag.
        waterAnim = waterfall.activeSelf;
	}
}
