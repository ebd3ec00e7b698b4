/*
 * Hides itself on Awake; show reactivates the most recently awoken instance.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {

	static LoadingScreen instance;

	void Awake () {
		instance = this;
		gameObject.SetActive (false);
	}

	public static void show () {
		instance.gameObject.SetActive (true);
	}
}
