/*
 * Plays level scenes through press, release, wait, trigger, crash and send commands, then reads
 * the car's Engine, its transform and the HUD to check timing, laps, points, damage, pausing and
 * respawning. The three properties look their objects up again on each use, so they follow
 * whichever scene the last Start loaded.
 */
using UnityEngine;
using Xunit;

public class RaceTests : Play
{
	static Engine Engine { get { return Object("CarControls").GetComponent<Engine>(); } }
	static Transform Car { get { return GameObject.FindWithTag("Player").transform; } }
	static float Health { get { return Object("healthIndicatorChild").transform.localScale.x; } }

	[Fact]
	public void RaceStartsWithStoredMusicTheSelectedCarAndTheObjective ()
	{
		// Music 1 means off, so the HUD music stays silent; SelectedCar 2 is zero-based and
		// activates only Car3.
		PlayerPrefs.SetInt("music", 1);
		PlayerPrefs.SetInt("SelectedCar", 2);
		Start("LEVEL 3");
		Assert.False(Object("Hud Camera").audio.isPlaying);
		Assert.Equal(new[] { false, false, true, false, false }, new[] { Active("Car1"), Active("Car2"), Active("Car3"), Active("Car4"), Active("Car5") });
		Assert.Equal("Complete 2 Laps In 120 seconds And Achieve 5000 Points", Text("ObjectiveText"));
		Assert.Equal("120", Text("time"));
		Assert.Equal("Laps:1/2", Text("laps"));
		Assert.Equal(Object("StartCheckPoint").transform.position, Object("DirectionalArrowCheckPoint").transform.position);
	}

	[Fact]
	public void TimerCountsDownToGameOver ()
	{
		// The timer starts at 120: after 5 s it shows 115, at 118.9 s the race still runs, and by
		// 119.1 s it shows 1, ends with Time Is Up and freezes time with timeScale 0.
		Start("LEVEL 1", "wait 5");
		Assert.Equal("115", Text("time"));
		Do("wait 113.9");
		Assert.False(Active("GameOverPanel"));
		Do("wait 0.2");
		Assert.Equal("1", Text("time"));
		Assert.True(Active("GameOverPanel"));
		Assert.Equal("Time Is Up", Text("GameOverText"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void NoMaxTimeHidesTheTime ()
	{
		Start("LEVEL 1");
		// A MaxTime of -1 means no limit, and the time label hides on the next update.
		Object("Hud Camera").GetComponent<GamePlayLevelInfo>().selectedLevelInfo.MaxTime = -1;
		Do("wait 1");
		Assert.False(Active("time"));
	}

	[Fact]
	public void CheckPointsCountInOrderAndTheLastLapFinishes ()
	{
		// After these triggers, which include an early CheckPoint1 and a repeated StartCheckPoint,
		// the lap stays 1/2 and the arrow points back at StartCheckPoint; only the next
		// StartCheckPoint shows lap 2/2.
		Start("LEVEL 1", "trigger CheckPoint1", "trigger StartCheckPoint", "trigger StartCheckPoint", "trigger CheckPoint1", "trigger FinishCheckPoint");
		Assert.Equal("Laps:1/2", Text("laps"));
		Assert.Equal(Object("StartCheckPoint").transform.position, Object("DirectionalArrowCheckPoint").transform.position);
		Do("trigger StartCheckPoint");
		Assert.Equal("Laps:2/2", Text("laps"));
		// 5000 points meets the objective exactly, so finishing the last lap completes the race.
		PlayerPrefs.SetInt("TotalPoints", 5000);
		Do("trigger CheckPoint1", "trigger FinishCheckPoint");
		Assert.True(Active("GameCompletePanel"));
		Assert.False(Active("GameOverPanel"));
	}

	[Fact]
	public void FinishingWithTooFewPointsIsGameOver ()
	{
		Start("LEVEL 1", "trigger StartCheckPoint", "trigger CheckPoint1", "trigger FinishCheckPoint", "trigger StartCheckPoint", "trigger CheckPoint1");
		// One point short at the last finish gives game over with Not Enough Points.
		PlayerPrefs.SetInt("TotalPoints", 4999);
		Do("trigger FinishCheckPoint");
		Assert.True(Active("GameOverPanel"));
		Assert.Equal("Not Enough Points", Text("GameOverText"));
		Assert.False(Active("GameCompletePanel"));
	}

	[Fact]
	public void HudButtonsPressAndRelease ()
	{
		// raceOn stays false until a short wait follows the press; pressed buttons shrink to 0.85
		// and return to 0.9 on release.
		Start("LEVEL 1", "press raceButton");
		Assert.False(Engine.raceOn);
		Do("wait 0.1");
		Assert.True(Engine.raceOn);
		Assert.Equal(0.85f, Object("raceButton").transform.localScale.x);
		Do("press breakButton", "press handBreak", "wait 0.1");
		// Braking while the race button is held selects gear -1, and the hand brake turns its
		// lever to -20.37 degrees, back to -4.55 on release.
		Assert.Equal(-1, Engine.currentAutomaticGear);
		Assert.Equal(new[] { true, true }, new[] { Engine.breakOn, Engine.handBreakOn });
		Assert.Equal(-20.37f, Object("handBreakLever").transform.eulerAngles.z);
		Do("release raceButton", "release breakButton", "release handBreak");
		Assert.Equal(new[] { false, false, false }, new[] { Engine.raceOn, Engine.breakOn, Engine.handBreakOn });
		Assert.Equal(0.9f, Object("breakButton").transform.localScale.x);
		Assert.Equal(-4.55f, Object("handBreakLever").transform.eulerAngles.z);
		// Pressing and releasing another button leaves the held race button on; after the slide
		// command and a release, raceOn ends.
		Do("press raceButton", "press LeftArrow", "wait 0.1", "release LeftArrow");
		Assert.True(Engine.raceOn);
		Do("slide raceButton points", "release raceButton");
		Assert.False(Engine.raceOn);
		Assert.Equal(0.9f, Object("raceButton").transform.localScale.x);
	}

	[Fact]
	public void PauseResumeAndMenu ()
	{
		// A press during pause has no effect: the panel shows, Paused is stored as 1 and raceOn
		// stays false even after 0.5 s.
		Start("LEVEL 1", "press pauseButton", "release pauseButton", "press raceButton", "wait 0.5");
		Assert.True(Active("PausePanel"));
		Assert.Equal(1, PlayerPrefs.GetInt("Paused"));
		Assert.False(Engine.raceOn);
		Do("tap ResumeButton");
		Assert.False(Active("PausePanel"));
		// Resume clears Paused and restores timeScale 1; the race button, still held, takes effect
		// after the next wait.
		Assert.Equal(new[] { 0, 1 }, new[] { PlayerPrefs.GetInt("Paused"), (int)Time.timeScale });
		Do("wait 0.1");
		Assert.True(Engine.raceOn);
		Assert.Contains("LoadLevel MainMenu", Do("press pauseButton", "release pauseButton", "tap PauseMenuButton"));
	}

	[Fact]
	public void CarDrivesTurnsAndEarnsDriftAndAirPoints ()
	{
		// Two seconds of throttle move the car more than 10 units along z with no turn; a second
		// of RightArrow turns it past 30 degrees.
		Start("LEVEL 1", "press raceButton", "wait 2");
		Assert.True(Car.position.z > 10);
		Assert.Equal(0, Car.eulerAngles.y);
		Do("press RightArrow", "wait 1", "release RightArrow");
		Assert.True(Car.eulerAngles.y > 30);
		// Hand brake with steering for 3 s earns drift points; leave, a 1 s wait and a crash of 1
		// earn 500 to 520 air points, and TotalPoints and the points label hold the sum.
		Do("press handBreak", "press LeftArrow", "wait 3", "release handBreak", "release LeftArrow", "release raceButton");
		Assert.True(Engine.totalDriftPoints > 50);
		Do("leave", "wait 1", "crash 1");
		Assert.InRange(Engine.totalInAirPoints, 500, 520);
		Assert.Equal(Engine.totalDriftPoints + Engine.totalInAirPoints, PlayerPrefs.GetInt("TotalPoints"));
		Assert.Equal(PlayerPrefs.GetInt("TotalPoints").ToString(), Text("points"));
	}

	[Fact]
	public void ReBornFlipsTheCarThenWaitsTwoSeconds ()
	{
		Start("LEVEL 1");
		// A car rolled to 170 degrees is set upright with pitch and roll 0 and its heading of 30
		// kept, and the button fades to alpha 0.2.
		Car.eulerAngles = new Vector3(10, 30, 170);
		Do("press ReBornButton", "release ReBornButton");
		Assert.Equal(new Vector3(0, 30, 0), Car.eulerAngles);
		Assert.Equal(0.2f, Object("ReBornButton").GetComponent<SpriteRenderer>().color.a);
		// A press 1.8 s later does nothing; after 2.1 s the button is opaque again and a press
		// rights the car.
		Car.eulerAngles = new Vector3(0, 30, 170);
		Do("press ReBornButton", "release ReBornButton", "wait 1.8");
		Assert.Equal(170, Car.eulerAngles.z);
		Do("wait 0.3");
		Assert.Equal(1, Object("ReBornButton").GetComponent<SpriteRenderer>().color.a);
		Do("press ReBornButton", "release ReBornButton");
		Assert.Equal(0, Car.eulerAngles.z);
	}

	[Fact]
	public void CrashSoundsSparksAndDamageFollowItsIntensity ()
	{
		// A crash of 10 plays at volume 0.9, emits one spark burst and leaves 0.91 health; a crash
		// of 2 plays at 0.58, emits no further sparks and takes health to 0.852.
		Start("LEVEL 1", "crash 10");
		Assert.Equal(new[] { 0.9f, 1, 0.91f }, new[] { Car.audio.volume, Object("ElectricSparksB").GetComponent<ParticleEmitter>().emitted, Health });
		Do("crash 2");
		Assert.Equal(0.58f, Car.audio.volume, 4);
		Assert.Equal(1, Object("ElectricSparksB").GetComponent<ParticleEmitter>().emitted);
		Assert.Equal(0.852f, Health, 4);
		output.GetStringBuilder().Clear();
		// The loader renames the spark object so the car finds none, and starting must log No
		// Spark Effect Found without any exception.
		Scene.Loader = name => { Scenes.Build(name); Object("ElectricSparksB").name = "OtherSparks"; };
		Scene.Start("LEVEL 1");
		Assert.Contains("No Spark Effect Found", output.ToString());
		Assert.DoesNotContain("Exception", output.ToString());
	}

	[Fact]
	public void CrashesAreSilentWithSoundOffAndEndTheRaceBelowMinimumHealth ()
	{
		// Sound 1 means off, so crashes play nothing; eight crashes of 20 bring health to 0.2
		// without ending the race, and the ninth ends it.
		PlayerPrefs.SetInt("sound", 1);
		Start("LEVEL 1", "crash 20", "crash 20", "crash 20", "crash 20", "crash 20", "crash 20", "crash 20", "crash 20");
		Assert.False(Car.audio.isPlaying);
		Assert.Equal(0.2f, Health, 4);
		Assert.False(Active("GameOverPanel"));
		Do("crash 20");
		Assert.True(Active("GameOverPanel"));
	}

	[Fact]
	public void HudCallsShowTheirValuesAndPointsTruncateEachAddition ()
	{
		// Each addition is truncated before it is added: 10 and 2.7 give 12, and three additions
		// of 0.5 add nothing, with TotalPoints following.
		Start("LEVEL 1", "send CarControls AddInAirPoints 10", "send CarControls AddInAirPoints 2.7");
		for (int i = 0; i < 3; i++)
			Do("send CarControls AddInAirPoints 0.5");
		Assert.Equal(new[] { 12, 12 }, new[] { Engine.totalInAirPoints, PlayerPrefs.GetInt("TotalPoints") });
		// SetPoints 9.9 shows 9, and ApplyDamagePercentage 0.5 leaves the health bar at 0.5.
		Do("send CarControls SetTotalLaps 5", "send CarControls SetLap 3", "send CarControls SetCoinsString 77", "send CarControls SetPoints 9.9", "send CarControls ApplyDamagePercentage 0.5");
		Assert.Equal(new[] { "Laps:3/5", "77", "9" }, new[] { Text("laps"), Text("coin"), Text("points") });
		Assert.Equal(0.5f, Health);
		// SetTime shows its value as given, and DisableTime then hides the label.
		Do("send CarControls SetTime 42");
		Assert.Equal("42", Text("time"));
		Do("send CarControls DisableTime");
		Assert.False(Active("time"));
	}
}
