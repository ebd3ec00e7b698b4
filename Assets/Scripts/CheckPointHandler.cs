using UnityEngine;

public class CheckPointHandler : MonoBehaviour {

	public bool triggeredToTest = false;
	public int passCount = 0;
	public bool isStart = false;
	public bool isFinish = false;

	// Use this for initialization
	void Start () {}
	
	// Anytime you enter a trigger you will get this info!
	void OnTriggerEnter(Collider other){
		// Any collider entering counts as a pass, but only while triggeredToTest is true.
		if(triggeredToTest){
			passCount++;
			// Requires an object tagged HUDCamera in the scene.
			GameObject hudCamera = GameObject.FindGameObjectWithTag ("HUDCamera");
			hudCamera.SendMessage("DoneWithCurrentCheckPoint");
		}

	}
	// Update is called once per frame
	void Update () {

	}
}
