/*
 * Reads touches on two HUD arrows as a steering value, casting each touch through the HUD camera
 * of the Engine on the same object.
 */
using UnityEngine;

public class ArrowControls : MonoBehaviour {

	public GameObject leftArrow;
	public GameObject rightArrow;

	public void SetEnabled (bool on) {
		enabled = on;
		leftArrow.SetActive (on);
		rightArrow.SetActive (on);
	}

	// -1 while a finger is on the left arrow, 1 on the right one, else 0.
	public float GetValue () {
		Camera hudCamera = GetComponent<Engine> ().HudCamera;
		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch (i);
			RaycastHit hit;
			// Ended touches are skipped, and the first touch that hits an arrow decides.
			if (touch.phase != TouchPhase.Ended && Physics.Raycast (hudCamera.ScreenPointToRay (touch.position), out hit)) {
				if (hit.collider.gameObject == leftArrow)
					return -1;
				if (hit.collider.gameObject == rightArrow)
					return 1;
			}
		}
		return 0;
	}
}
