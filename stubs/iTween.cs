// Stand-in for iTween, the third-party tween library that no registry serves: each tween lands on its end state at once.
using System;
using System.Collections;
using UnityEngine;

public class iTween {
	public enum EaseType { easeInBack, easeInQuart, easeOutQuart }
	/// <summary>Pairs the arguments in order as keys and values, as given.</summary>
	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}
	public static void MoveTo(GameObject target, Hashtable args)
	{
		var p = target.transform.position;
		target.transform.position = new Vector3(Convert.ToSingle(args["x"]), p.y, p.z);
	}
	public static void FadeTo(GameObject target, Hashtable args) { target.GetComponent<GUITexture>().color.a = Convert.ToSingle(args["alpha"]); }
	/// <summary>A punch ends at the scale it started from.</summary>
	public static void PunchScale(GameObject target, Hashtable args) { }
}
