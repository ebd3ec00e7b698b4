// The engine player's part: builds a scene, runs frames and turns the player's commands, one a line
// on standard input, into taps, touches, keys, triggers, collisions and messages.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Touches held by press, keyed by the pressed object's name. Touch is a class, so slide and
	/// release change the same instance that Input.touches holds.
	/// </summary>
	static readonly Dictionary<string, Touch> fingers = new Dictionary<string, Touch>();

	public static void Main (string[] args)
	{
		// Invariant culture, so numbers in commands and printed vectors use a dot whatever the
		// machine's settings.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Start(args.Length > 0 ? args[0] : "MainMenu");
		string line;
		while ((line = Console.ReadLine()) != null)
			Do(line);
		// End of input quits the scene, which also writes PlayerPrefs to its file.
		Scene.Quit();
	}

	public static void Start (string scene)
	{
		Scene.Loader = Scenes.Build;
		fingers.Clear();
		Scene.Start(scene);
	}

	// Runs one command, then one frame. Names with spaces go in double quotes.
	public static void Do (string line)
	{
		// Splits on whitespace but keeps a quoted run as one word without its quotes: send "Hud
		// Camera" Foo gives send, Hud Camera, Foo.
		string[] w = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
		try
		{
			switch (w.Length == 0 ? "" : w[0])
			{
			case "tap": Find(w[1]).SendMessage("OnMouseDown"); break;
			case "press":
				fingers[w[1]] = new Touch { position = Find(w[1]).transform.position, phase = TouchPhase.Began };
				Input.touches.Add(fingers[w[1]]);
				break;
			case "slide": fingers[w[1]].position = Find(w[2]).transform.position; fingers[w[1]].phase = TouchPhase.Moved; break;
			// The finger leaves the map at once but stays in Input.touches as Ended for this
			// frame, so scripts still see it end.
			case "release": fingers[w[1]].phase = TouchPhase.Ended; fingers.Remove(w[1]); break;
			case "back": Input.keysUp.Add(KeyCode.Escape); break;
			case "wait":
				// Seconds become frames at 30 a second, one short because Do runs a frame after
				// every command: wait 1 rounds to 30, loops 29 times, and the final frame makes
				// 30.
				for (int i = 1; i < Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) * 30); i++)
					Scene.Frame();
				break;
			// The named object's scripts receive the car's collider, as if the car had entered
			// that trigger.
			case "trigger": Find(w[1]).SendMessage("OnTriggerEnter", Car().GetComponent<Collider>()); break;
			case "crash":
				GameObject car = Car();
				Vector3 ahead = car.transform.forward;
				// crash 10 gives a relative velocity of 10 back against the heading and one
				// contact a unit ahead, with its normal facing the car.
				Collision hit = new Collision {
					relativeVelocity = ahead * -float.Parse(w[1], CultureInfo.InvariantCulture),
					contacts = new[] { new ContactPoint { point = car.transform.position + ahead, normal = ahead * -1 } }
				};
				car.SendMessage("OnCollisionEnter", hit);
				car.SendMessage("OnCollisionStay", hit);
				break;
			case "leave": Car().SendMessage("OnCollisionExit", new Collision()); break;
			case "send": Find(w[1]).SendMessage(w[2], w.Length > 3 ? w[3] : null); break;
			case "show": Show(w[1]); break;
			default: Console.WriteLine("unknown command: " + line); break;
			}
		}
		catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is KeyNotFoundException || e is FormatException)
		{
			Console.WriteLine(e.Message);
		}
		// The frame runs even after an error, so each line advances time by at least one frame.
		Scene.Frame();
	}

	static GameObject Find (string name)
	{
		return GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);
	}

	static GameObject Car ()
	{
		return GameObject.FindWithTag("Player") ?? throw new ArgumentException("no car");
	}

	static void Show (string name)
	{
		// Unlike Find, this also reaches inactive objects.
		GameObject o = Scene.objects.FirstOrDefault(x => x.name == name) ?? throw new ArgumentException("no object " + name);
		Transform t = o.transform;
		string state = name + ": active " + o.activeInHierarchy + ", position " + t.position + ", rotation " + t.eulerAngles + ", scale " + t.localScale;
		TextMesh text = (TextMesh)o.GetComponentInChildren(typeof(TextMesh));
		if (text) state += ", text \"" + text.text + "\"";
		SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
		if (sprite) state += ", sprite " + (sprite.sprite ? sprite.sprite.name : "none") + ", alpha " + sprite.color.a;
		if (o.audio) state += ", audio " + (o.audio.isPlaying ? "playing" : "stopped") + " at volume " + o.audio.volume;
		ParticleEmitter emitter = o.GetComponent<ParticleEmitter>();
		if (emitter) state += ", emitted " + emitter.emitted;
		Console.WriteLine(state);
	}
}
