/*
 * Runs the HUD for the player's car. Each frame, Update casts every touch through HudCamera and
 * routes the collider hit to the move, end and begin handlers. These handlers set the raceOn,
 * breakOn and handBreakOn flags and animate the buttons with iTween, and Update turns the flags
 * into currentAutomaticGear. The ReBorn button sends FlipCar to the Player, then stays locked
 * until ReBornTimer passes RebornWait. The score, lap, time and coin setters write PlayerPrefs or
 * TextMesh children. The PlayerPrefs keys "Paused", "ReBorn" and "SelectedControl" are the state
 * this class shares with other components.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Engine : MonoBehaviour
{
    public GameObject raceButton;
    public GameObject breakButton;
    public GameObject gearButton;
    public Camera HudCamera;
    public GameObject fuelMeter;
    public GameObject hornButton;
    public GameObject text;
    public GameObject handBreak;
    public GameObject ReBornButton;
    public GameObject healthIndicator;
    public GameObject pauseButton;
    public GameObject time;
    public GameObject points;
    public GameObject coin;
    public GameObject laps;
    /// <summary>
    /// SetPoints overwrites this with its argument, so it always holds the last displayed score.
    /// </summary>
    public int totalPoints = 0;
    public int totalInAirPoints = 0;
    public int totalDriftPoints = 0;
    private AudioSource mAudioSource;

    /// <summary>
    /// Update sets this to 1 while race is held and to -1 while brake is held; brake is checked
    /// second, so it wins when both are on; otherwise the last value stays.
    /// </summary>
    public int currentAutomaticGear = 0;
    public bool raceOn = false;
    public bool breakOn = false;
    public bool handBreakOn = false;
    public bool hornOn = false;
    /// <summary>
    /// Captured in Start as the y scale of fuelMeter's first child.
    /// </summary>
    float fuelMeterInitialScale;
    int MaxHealth = 100;
    int selectedCamera;
    int camerasCount = 3;
    public int SelectedControl;
    public GameObject mainCamera;
    public GameObject innerCamera;
    public GameObject controller;
    int TotalLaps = 100;
    /// <summary>
    /// -1 means the ReBorn button is ready; 0 up to RebornWait means a flip was just triggered and
    /// the button is locked.
    /// </summary>
    public float ReBornTimer = -1;
    float RebornWait = 2.0f;

    public void Start()
    {
        // Clears any "ReBorn" flag left in PlayerPrefs from an earlier run.
        PlayerPrefs.SetInt("ReBorn", 0);
        ReBornButton = GameObject.Find("ReBornButton");
        ReBornTimer = -1;
        // These enable calls do not decide the input source; GetSteeringValue chooses by the
        // "SelectedControl" pref instead.
        gameObject.GetComponent<ArrowControls>().SetEnabled(true);
		gameObject.GetComponent<Steering>().SetEnabled(false);
        currentAutomaticGear = 1;
        controller = GameObject.FindGameObjectWithTag("GamePlayController");
        mainCamera = GameObject.FindGameObjectWithTag("CarReerCamera");
        GameObject mesh = fuelMeter.transform.GetChild(0).gameObject;
        fuelMeterInitialScale = mesh.transform.localScale.y;
    }

    public float GetSteeringValue()
    {
		// Read on every call, so a change to the pref takes effect at once; a missing key reads as
		// 0, which selects Steering, and any value other than 0 or 1 gives no steering.
		SelectedControl = PlayerPrefs.GetInt("SelectedControl");
		switch( SelectedControl)
		{
		case 0:
			return gameObject.GetComponent<Steering>().GetValue();
		case 1:
			return gameObject.GetComponent<ArrowControls>().GetValue();
		}
		return 0;

    }

    public void Update()
    {
        Touch touch;
        Ray ray;
        GameObject obj = GameObject.FindGameObjectWithTag("Player");
        Car carCS = obj.GetComponent<Car>();
        if( raceOn )
            currentAutomaticGear = 1;
        if( breakOn )
            currentAutomaticGear = -1;



        // With 0.016s frames the timer passes 2.0 after about 125 frames; then it returns to -1,
        // clears the pref and fades the button back to full alpha.
        if( ReBornTimer >= 0 && ReBornTimer <= RebornWait )
            ReBornTimer += Time.deltaTime;
        if( ReBornTimer > RebornWait )
        {
            ReBornTimer = -1;
            PlayerPrefs.SetInt("ReBorn", 0);
            iTween.FadeTo(ReBornButton, new Hashtable
            {
                {"alpha", 1.0f},
                {"time", 0.3f}
            });

        }


        RaycastHit hit;
        // What the fingers still down are on, so a finger lifted off its button releases it below.
        ArrayList held = new ArrayList();
        // Set only while unpaused, so a paused lift never releases held buttons.
        bool touchEnded = false;
        for ( int i = 0; i < Input.touchCount; i++ )
        {
            touch = Input.GetTouch(i);
            ray = HudCamera.ScreenPointToRay(touch.position);
            hit = new RaycastHit();
            if (touch.phase == TouchPhase.Ended && PlayerPrefs.GetInt("Paused") == 0)
                touchEnded = true;
            if (Physics.Raycast(ray, out hit))
            {
                // An ending touch is left out, so a button counts as held only by a finger still
                // on it.
                if (touch.phase != TouchPhase.Ended)
                    held.Add(hit.collider.gameObject);
                int isPaused = PlayerPrefs.GetInt("Paused");
                if (isPaused == 0)
                {
                    if (touch.phase == TouchPhase.Began)
                        touchBegainFunctions(hit);
                    if (touch.phase == TouchPhase.Ended)
                        touchEndFunctions(hit);
                    if (touch.phase == TouchPhase.Moved ||
                        touch.phase == TouchPhase.Stationary)
                        continousTouchFunctions(hit);
                }
            }
        }
        // Covers a finger that slid off its button and lifted elsewhere, where touchEndFunctions
        // never sees that button. A finger resting off the button keeps its flag on until some
        // touch ends.
        if (touchEnded)
        {
            if (raceOn && !held.Contains(raceButton))
                EndRance();
            if (handBreakOn && !held.Contains(handBreak))
                EndHandBreak();
            if (breakOn && !held.Contains(breakButton))
                EndBreak();
        }

        Ray mouseRay = HudCamera.ScreenPointToRay(Input.mousePosition);
        // The mouse path only reacts on release of the left button, and its handler has no body.
        if (Physics.Raycast(mouseRay, out hit))
        {
            if (Input.GetMouseButtonUp(0))
                BtnFunctions(hit);
        }

    }

    public void touchBegainFunctions(RaycastHit hit)
    {
    }

    /// <summary>
    /// Buttons engage on Moved or Stationary phases, not on Began, so a press shows effect from the
    /// second frame of contact; the flag checks keep the tween from restarting each frame.
    /// </summary>
    public void continousTouchFunctions(RaycastHit hit)
    {
        bool onBreakButton = false;
        bool onHandBreakButton = false;
        bool onRaceButton = false;

        if (hit.collider.gameObject == raceButton)
            onRaceButton = true;
        if (hit.collider.gameObject == handBreak)
            onHandBreakButton = true;
        if (hit.collider.gameObject == breakButton)
            onBreakButton = true;

        if (onRaceButton && !raceOn)
        {
            iTween.ScaleTo(raceButton, new Hashtable
            {
                {"x", 0.85f},
                {"y", 0.85f},
                {"time", 0.1f}
            });
            raceOn = true;
        }
        if (onHandBreakButton && !handBreakOn)
        {
            Debug.Log("Hand Break");
            handBreakOn = true;
            GameObject endObject = handBreak.transform.GetChild(0).gameObject;
            // Rotates the lever child to -20.37 degrees in z over half a second; EndHandBreakAnim
            // turns it back to -4.55 over two seconds.
            iTween.RotateTo(endObject, new Hashtable
            {
			    {"z", -20.37f},
			    {"time",0.5f}
		    });
        }
        if (onBreakButton && !breakOn)
        {
            iTween.ScaleTo(breakButton, new Hashtable
            {
                {"x", 0.85f},
                {"y", 0.85f},
                {"time", 0.1f}
            });
            breakOn = true;
        }
    }

    public void EndHornAnim()
    {
    }

    public void EndBreakAnim()
    {
        // Restores the 0.9 scale only if the brake was really released, so a stale call while held
        // does not shrink-then-grow the button.
        if (!breakOn)
        {
            iTween.ScaleTo(breakButton, new Hashtable
            {
                {"x", 0.9f},
                {"y", 0.9f},
                {"time", 0.1f}
            });
        }
    }

    public void EndHandBreakAnim()
    {
        if (!handBreakOn)
        {
            GameObject endObject = handBreak.transform.GetChild(0).gameObject;
            iTween.RotateTo(endObject, new Hashtable
            {
                {"z", -4.55f},
                {"time",2}
            });
        }
    }

    public void EndRanceAnim()
    {
        if (!raceOn)
        {
            iTween.ScaleTo(raceButton, new Hashtable
            {
                {"x", 0.9f},
                {"y", 0.9f},
                {"time", 0.1f}
            });
        }
    }

    public void EndHorn()
    {
    }

    public void EndBreak()
    {
        breakOn = false;
        EndBreakAnim();
    }

    public void EndHandBreak()
    {
        handBreakOn = false;
        EndHandBreakAnim();
    }

    public void EndRance()
    {
        raceOn = false;
        EndRanceAnim();
    }
    /// <summary>
    /// Handles a finger lifted over a HUD collider: pause forwards ShowPause to the controller,
    /// ReBorn flips the car, and race, brake or hand brake are released.
    /// </summary>
    public void touchEndFunctions(RaycastHit hit)
    {
        bool onBreakButton = false;
        bool onHandBreakButton = false;
        bool onRaceButton = false;
        if (hit.collider.gameObject == pauseButton)
            controller.SendMessage("ShowPause");
        if (hit.collider.gameObject == raceButton)
            onRaceButton = true;
        if (hit.collider.gameObject == handBreak)
            onHandBreakButton = true;
        if (hit.collider.gameObject == breakButton)
            onBreakButton = true;
        // Only allowed while the timer is -1, so a second tap during the lock falls into the
        // release branch, which does nothing for this collider.
        if (hit.collider.gameObject == ReBornButton && ReBornTimer == -1)
        {
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            player.SendMessage("FlipCar");

            Debug.Log("Debug Debug Debug");
            ReBornTimer = 0;
            iTween.FadeTo(ReBornButton, new Hashtable
            {
                {"alpha", 0.2f},
                {"time", 0.3f}
            });
            // Tells other components through PlayerPrefs that a flip is in progress until Update
            // clears it.
            PlayerPrefs.SetInt("ReBorn", 1);
        }
        else
        {
            if (onRaceButton)
                EndRance();
            if (onHandBreakButton)
                EndHandBreak();
            if (onBreakButton)
                EndBreak();

        }
    }

    /// <summary>
    /// The argument becomes the bar's x scale directly, so 1 is full and 0.5 half; values are not
    /// clamped.
    /// </summary>
    public void ApplyDamagePercentage(float percentage)
    {
        GameObject mesh = healthIndicator.transform.GetChild(0).gameObject;
        mesh.transform.localScale = new Vector3(percentage, mesh.transform.localScale.y, mesh.transform.localScale.z);
    }

    public void SetLap(int lapsComplete)
    {
        GameObject textObject = laps.transform.GetChild(0).gameObject;
        var tm = textObject.GetComponent<TextMesh>();
        // With the default TotalLaps of 100 and three laps done this reads "Laps:3/100", until
        // SetTotalLaps changes the limit.
        tm.text = "Laps:" + lapsComplete + "/" + TotalLaps;
    }

    public void SetTotalLaps(int laps)
    {
        TotalLaps = laps;
    }

    public void AddInAirPoints(float p)
    {
        // The cast truncates the sum, so 10 + 2.7 gives 12; adding 0.5 to an even total repeatedly
        // never raises it.
        totalInAirPoints = (int)(totalInAirPoints + p);
        PlayerPrefs.SetInt("totalInAirPoints", totalInAirPoints);
        // Passes the original float, so the main score truncates separately and can differ from
        // the sum of the category totals.
        IncrementTotalScoreBy(p);
    }

    public void AddDriftPoints(float p)
    {
        totalDriftPoints = (int)(totalDriftPoints + p);
        PlayerPrefs.SetInt("totalDriftPoints", totalDriftPoints);
        IncrementTotalScoreBy(p);
    }

    public void IncrementTotalScoreBy(float p)
    {
        // Saves the new total before SetPoints stores it again and redraws the counter.
        totalPoints = (int)(totalPoints + p);
        PlayerPrefs.SetInt("TotalPoints", totalPoints);
        SetPoints(totalPoints);
    }

    public void SetPoints(float p)
    {
        totalPoints = (int)p;
        GameObject textObject = points.transform.GetChild(0).gameObject;
        var tm = textObject.GetComponent<TextMesh>();
        tm.text = string.Empty + totalPoints;
    }

    public void SetTime(float t)
    {
        GameObject textObject = time.transform.GetChild(0).gameObject;
        var tm = textObject.GetComponent<TextMesh>();
        // Shows the raw float, so 12.5 prints as "12.5" with no rounding or minutes format.
        tm.text = string.Empty + t;
    }

    public void SetCoinsString(string t)
    {
        Debug.Log("SetCoinsString() " + t);
        GameObject textObject = coin.transform.GetChild(0).gameObject;
        var tm = textObject.GetComponent<TextMesh>();
        tm.text = t;
    }

    public void DisableTime()
    {
        // Hides the whole time object, so later SetTime calls still write text that is not shown.
        time.SetActive(false);
    }

    public void BtnFunctions(RaycastHit hit)
    {
    }
}
