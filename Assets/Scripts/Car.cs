/*
 * Drives the car each frame from the Engine's pedal, gear and steering state, and gathers drift
 * and airtime points. Speed moves towards top speed times the gear while race or break is on, and
 * towards 0 otherwise, by at most acceleration or deceleration per second, and the hand brake then
 * slows it further. Points add up while drifting or not colliding, and they reach the Engine in
 * one call when that ends. Update uses the Engine and CrashController found in Start.
 */
using UnityEngine;

public class Car : MonoBehaviour {

	public float topSpeed = 30.0f;
	public float acceleration = 10.0f;
	public float deceleration = 5.0f;
	public float handBreakDeceleration = 20.0f;
	// Degrees per second at top speed.
	public float turnSpeed = 90.0f;
	public float DriftPointsPerSecond = 100.0f;
	public float InAirPointsPerSecond = 500.0f;
	public float speed;

	float driftPoints;
	float inAirPoints;
	Engine engine;
	CrashController crashController;

	void Start () {
		engine = GameObject.Find ("CarControls").GetComponent<Engine> ();
		crashController = GetComponent<CrashController> ();
	}

	void Update () {
		if (engine.raceOn || engine.breakOn)
			speed = Mathf.MoveTowards (speed, topSpeed * engine.currentAutomaticGear, acceleration * Time.deltaTime);
		else
			speed = Mathf.MoveTowards (speed, 0, deceleration * Time.deltaTime);
		if (engine.handBreakOn)
			speed = Mathf.MoveTowards (speed, 0, handBreakDeceleration * Time.deltaTime);

		float steering = engine.GetSteeringValue ();
		// A stopped car cannot turn: full steering at half top speed turns 45 degrees a second.
		transform.Rotate (0, steering * turnSpeed * Time.deltaTime * speed / topSpeed, 0);
		transform.position = transform.position + transform.forward * speed * Time.deltaTime;

		// Points gather while drifting or in the air, and are handed on when that ends.
		if (engine.handBreakOn && steering != 0 && speed != 0) {
			driftPoints += DriftPointsPerSecond * Time.deltaTime;
		} else if (driftPoints > 0) {
			engine.AddDriftPoints (driftPoints);
			driftPoints = 0;
		}
		if (!crashController.IsColliding) {
			inAirPoints += InAirPointsPerSecond * Time.deltaTime;
		} else if (inAirPoints > 0) {
			engine.AddInAirPoints (inAirPoints);
			inAirPoints = 0;
		}
	}

	// Sets the car upright, keeping its heading.
	public void FlipCar () {
		transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);
	}
}
