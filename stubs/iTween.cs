// Small replacement of iTween, not iTween itself: Hash and MoveTo ("x", "y", "islocal", "time"),
// moving the object there evenly over the time. A new MoveTo on an object replaces its last one.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from, to;
	bool local, moving;
	float began, time;

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		var t = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		t.local = args.Contains("islocal") && (bool)args["islocal"];
		t.from = t.local ? target.transform.localPosition : target.transform.position;
		t.to = t.from;
		if (args.Contains("x")) t.to.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) t.to.y = Convert.ToSingle(args["y"]);
		t.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		t.began = Time.time;
		t.moving = true;
	}

	void Update()
	{
		if (!moving) return;
		float f = time > 0 ? Math.Min(1f, (Time.time - began) / time) : 1f;
		Vector3 p = from + (to - from) * f;
		if (local) transform.localPosition = p;
		else transform.position = p;
		moving = f < 1f;
	}
}
