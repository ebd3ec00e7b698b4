// The scenes, built in code as the engine would load them from the project: each object named,
// tagged and fitted with the components and fields that the scripts look up.
using System;
using UnityEngine;

public static class Scenes
{
	public static void Build (string name)
	{
		switch (name)
		{
		case "CoRoutineTest": Make("CoRoutineTest").AddComponent<CoRoutineTest>(); break;
		default: Console.WriteLine("no scene " + name); break;
		}
	}

	static GameObject Make (string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		if (parent) o.transform.parent = parent.transform;
		return o;
	}
}
