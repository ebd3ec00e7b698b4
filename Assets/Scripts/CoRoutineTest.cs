using UnityEngine;
using System.Collections;

public class CoRoutineTest : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		Debug.Log("About to StartCoroutine");
		// StartCoroutine returns at the first yield, so "Back from StartCoroutine" logs before
		// either wait finishes.
		StartCoroutine( TestCoroutine() );
		Debug.Log("Back from StartCoroutine");
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	/// <summary>
	/// The two later messages log about 10 and 30 seconds after starting.
	/// </summary>
	IEnumerator TestCoroutine()
	{
		Debug.Log("about to yield return WaitForSeconds(1)");
		// Wait ten seconds
		yield return new WaitForSeconds( 10 );
		// Print text
		Debug.Log("Just waited 10 second");
		// Wait twenty seconds
		yield return new WaitForSeconds( 20 );
		// Print text
		Debug.Log("Just waited another 20  second");
	}

}
