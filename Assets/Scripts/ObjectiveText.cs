/*
 * Writes the given objective into this object's TextMesh.
 */
using UnityEngine;

public class ObjectiveText : MonoBehaviour {

	public void SetObjectiveText (string objective) {
		GetComponent<TextMesh> ().text = objective;
	}
}
