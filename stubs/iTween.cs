// Stand-in for iTween, from the Asset Store, which no package registry serves. A tween is placed at
// its end at once: time and easing are not played.
using System;
using System.Collections;
using UnityEngine;

public class iTween {

	public enum EaseType { easeOutCirc, easeOutBack, easeOutExpo }

	public static Hashtable Hash (params object[] args)
	{
		Hashtable hash = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2)
			hash [args [i]] = args [i + 1];
		return hash;
	}

	/// <summary>
	/// Places the object at the target local x or y.
	/// </summary>
	public static void MoveTo (GameObject target, Hashtable args)
	{
		Vector3 p = target.transform.localPosition;
		if (args.ContainsKey ("x"))
			p.x = Convert.ToSingle (args ["x"]);
		if (args.ContainsKey ("y"))
			p.y = Convert.ToSingle (args ["y"]);
		target.transform.localPosition = p;
	}

	/// <summary>
	/// A shake ends where it began: the object is left as it was.
	/// </summary>
	public static void ShakeRotation (GameObject target, Hashtable args)
	{
	}
}
