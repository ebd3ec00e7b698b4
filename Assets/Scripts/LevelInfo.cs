/*
 * Serializable per-level settings: health floor, starting health and time limit.
 */
using UnityEngine;


[System.Serializable]
public class LevelInfo {
	

	
	public float MinimumHealth;
	

	
	
	public float InitialHealth = 100f;
	
	public float MaxTime = 10f;

	void Start () {

	
	}
	
	
	void Update () {
	}
	
	
	
}
