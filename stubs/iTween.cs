// Replacement for the iTween animation library: each tween sets its end values at once.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Sets the target's local scale, Euler angles or sprite alpha at once from the x, y, z or alpha
/// entries, keeping the current value for any missing key; unlike iTween, the time, delay,
/// easetype, oncomplete and whole-vector scale or rotation arguments are ignored.
/// </summary>
public class iTween
{
	public static void ScaleTo (GameObject target, Hashtable args)
	{
		Vector3 s = target.transform.localScale;
		target.transform.localScale = new Vector3(Value(args, "x", s.x), Value(args, "y", s.y), Value(args, "z", s.z));
	}

	public static void RotateTo (GameObject target, Hashtable args)
	{
		Vector3 e = target.transform.eulerAngles;
		target.transform.eulerAngles = new Vector3(Value(args, "x", e.x), Value(args, "y", e.y), Value(args, "z", e.z));
	}

	public static void FadeTo (GameObject target, Hashtable args)
	{
		SpriteRenderer r = target.GetComponent<SpriteRenderer>();
		Color c = r.color;
		c.a = Value(args, "alpha", c.a);
		r.color = c;
	}

	static float Value (Hashtable args, string key, float current)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : current;
	}
}
