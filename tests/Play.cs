using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a scene through the host, as a player would, with empty PlayerPrefs, on Android,
// and reads what the game printed.
public abstract class Play
{
	protected readonly StringWriter output = new StringWriter();

	protected Play ()
	{
		PlayerPrefs.DeleteAll();
		Application.platform = RuntimePlatform.Android;
		InAppPurchases.Paid = false;
		Console.SetOut(output);
	}

	// Starts the scene, runs the commands and returns what they printed, the scene's start included.
	protected string Start (string scene, params string[] commands)
	{
		output.GetStringBuilder().Clear();
		Program.Start(scene);
		foreach (string command in commands)
			Program.Do(command);
		return output.ToString();
	}

	// Runs the commands and returns what they printed.
	protected string Do (params string[] commands)
	{
		output.GetStringBuilder().Clear();
		foreach (string command in commands)
			Program.Do(command);
		return output.ToString();
	}

	protected static GameObject Object (string name) { return Scene.objects.Find(o => o.name == name); }
	protected static bool Active (string name) { return Object(name).activeInHierarchy; }
	protected static string Text (string name) { return ((TextMesh)Object(name).GetComponentInChildren(typeof(TextMesh))).text; }
}
