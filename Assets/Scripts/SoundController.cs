using System.Collections;
using UnityEngine;

public class SoundController : MonoBehaviour {

	public AudioClip crashSound;

	// Plays the crash on the car's AudioSource, as loud as the hit; "sound" 1 means sound off.
	public IEnumerator Crash (float intensity) {
		if (PlayerPrefs.GetInt ("sound") == 0) {
			AudioSource source = gameObject.audio;
			source.clip = crashSound;
			source.volume = intensity;
			source.Play ();
		}
		yield break;
	}
}
