/*
 * Raises an event with its own object on each click or tap; with no handlers, nothing happens.
 */
using UnityEngine;

public class DialogButton : MonoBehaviour {

	public delegate void TouchDown_Click_Handler (GameObject sender);

	public event TouchDown_Click_Handler TouchDown_Click_Event;

	// The Store's offer number.
	public int Tagging;

	void OnMouseDown () {
		if (TouchDown_Click_Event != null)
			TouchDown_Click_Event(gameObject);
	}
}
