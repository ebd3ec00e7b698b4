/*
 * Steering is device tilt along x, clamped to -1..1, or 0 when disabled.
 */
using UnityEngine;

// Tilt steering.
public class Steering : MonoBehaviour {

	public void SetEnabled (bool on) {
		enabled = on;
	}

	public float GetValue () {
		if (!enabled)
			return 0;
		return Mathf.Clamp (Input.acceleration.x, -1, 1);
	}
}
