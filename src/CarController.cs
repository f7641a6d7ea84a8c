/*
 * Each frame sets the shared apply_brakes flag to whether the left button is held with the pointer
 * over the object named brake.
 */
using UnityEngine;

public class CarController : MonoBehaviour {

    Ray ray;
    RaycastHit hit;
    public static bool apply_brakes = false;

	// Update is called once per frame
	void Update () {
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        apply_brakes = Input.GetMouseButton(0) && Physics.Raycast(ray, out hit) && hit.collider.name == "brake";
	}
}
