/*
 * Tracks a car's health from physics collisions. Each new contact deals damage and plays a crash
 * sound scaled by an impact intensity, while sustained contact emits particles at the contact
 * points. SetHealth reports the health fraction to the "CarControls" object and asks the object
 * tagged "GamePlayController" to show game over once health falls below MinHealth.
 */
using UnityEngine;

[System.Serializable]
public class CrashController : MonoBehaviour {

	public SoundController sound;
	
	public float MaxDamagePerHit = 10.0f;
	public float MaxHealth = 100.0f;
	public float MinHealth = 100.0f;

	public float CurrentHealth = 100.0f;



	public ParticleEmitter skidSmoke;
	float skidSmokeMaxSize;
	public bool IsColliding = true;

private Car car;
	


	public virtual void  Start (){

		IsColliding = true;

	sound = GetComponent<SoundController>();
		if(sound == null) Debug.Log("Sound Controller is nukk");



		SetupHitSparks();
		// Runs after SetupHitSparks so the base size comes from the emitter found there.
		if(skidSmoke != null) skidSmokeMaxSize = skidSmoke.maxSize;

	}



	public virtual void  OnCollisionExit ( Collision collInfo  )  {



		IsColliding = false;
	}



	
	public virtual void  OnCollisionStay ( Collision collInfo  )  {
	


		IsColliding = true;


		Debug.Log("Collision Stay");


		float intensity;


		ContactPoint[] contacts = collInfo.contacts;
		int i=0;
		int  contactCount = contacts.Length;
		for (; i<contactCount; i++) {
			ContactPoint contact  = contacts[i];


			// Intensity always ends between 0.5 and 1, and only the first contact's normal is
			// used. For example, a speed of 5 gives 0.4, a head-on hit keeps the factor at 1, and
			// 0.4*0.5+0.5 gives 0.7.
			intensity  = Mathf.Clamp01( collInfo.relativeVelocity.magnitude*0.08f );
			intensity  *= Mathf.Clamp01( (0.3f+Mathf.Abs( Vector3.Dot( collInfo.relativeVelocity.normalized, collInfo.contacts[0].normal ) )) );
			intensity  = intensity  * 0.5f + 0.5f;


			float inMin  = 0;
			float inMax  = 1.0f;
			// With inMin 0 and inMax 1, this equals intensity.
			float scaledIntensity = (intensity -inMin)/(inMax-inMin);


			// Emits only when intensity is above 0.7, which means the pre-remap product is above
			// 0.4.
			if(!(scaledIntensity <= 0.7f) && skidSmoke != null){

				skidSmoke.transform.position = contact.point;

				skidSmoke.maxSize = skidSmokeMaxSize * scaledIntensity;
				skidSmoke.worldVelocity = collInfo.relativeVelocity;
				skidSmoke.Emit();
			}

	}



}

	

	public virtual void  OnCollisionEnter ( Collision collInfo  )  {


		IsColliding = true;


		if(enabled && collInfo.contacts.Length > 0) {


			float intensity  = Mathf.Clamp01( collInfo.relativeVelocity.magnitude*0.08f ); 
			intensity  *= Mathf.Clamp01( (0.3f+Mathf.Abs( Vector3.Dot( collInfo.relativeVelocity.normalized, collInfo.contacts[0].normal ) )) );
			intensity  = intensity  * 0.5f + 0.5f;


			if(sound != null)
				StartCoroutine(sound.Crash(intensity));
			else Debug.Log("Sound Crash null");

			// Damage runs from half to all of MaxDamagePerHit. For example, an intensity of 0.7
			// with the default 10 deals 7.
			SetHealth(CurrentHealth - MaxDamagePerHit * intensity);
		
		}



	}



	public virtual void  SetupHitSparks (){
		
		
		// Both named objects must exist. The emitter found here replaces any one assigned in the
		// inspector.
		if(GameObject.Find("Spark") && GameObject.Find("ElectricSparksB"))
		{
			var hitSparks  = GameObject.Find("ElectricSparksB");
			skidSmoke=(ParticleEmitter)hitSparks.GetComponentInChildren(typeof(ParticleEmitter));


		}
		else Debug.Log("No Spark Effect Found");

	}





	public virtual void  SetMinHealth ( float t  ) {
		MinHealth = t;

	}



	
	public virtual void  SetHealth ( float health  )  {

		CurrentHealth = health;


		if(CurrentHealth < MinHealth) //Death
		{
				var gamePlayController  = GameObject.FindWithTag("GamePlayController");
				gamePlayController.SendMessage("ShowGameOver");

		}





		GameObject carControl = GameObject.Find("CarControls");
		// Sends a fraction such as 70/100 = 0.7, and also runs after game over.
		carControl.SendMessage("ApplyDamagePercentage",CurrentHealth/MaxHealth);

	}



	public virtual void  Main () {
		
		
		
		car = GetComponent<Car>();
	}

}
