// Stand-in for the iTween library: MoveTo, ScaleTo and RotateTo as tweens run by the engine stand-in's frames.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	string kind;
	Hashtable args;
	float elapsed;
	bool running;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Add(target, "move", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Add(target, "scale", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Add(target, "rotate", args); }

	static void Add(GameObject target, string kind, Hashtable args)
	{
		// A new tween of the same kind takes over from the one running on that object.
		foreach (var tween in target.GetComponents<iTween>())
			if (tween.kind == kind)
				Destroy(tween);
		var added = target.AddComponent<iTween>();
		added.kind = kind;
		added.args = args;
	}

	float Number(string key, float otherwise)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	bool isLocal { get { return args.Contains("islocal") && (bool)args["islocal"]; } }

	Vector3 value
	{
		get { return kind == "scale" ? transform.localScale : kind == "move" ? (isLocal ? transform.localPosition : transform.position) : (isLocal ? transform.localEulerAngles : transform.eulerAngles); }
		set
		{
			if (kind == "scale")
				transform.localScale = value;
			else if (kind == "move" && isLocal)
				transform.localPosition = value;
			else if (kind == "move")
				transform.position = value;
			else if (isLocal)
				transform.localEulerAngles = value;
			else
				transform.eulerAngles = value;
		}
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float delay = Number("delay", 0);
		if (elapsed < delay)
			return;
		if (!running)
		{
			running = true;
			from = value;
			// Move reads only the position key, while iTween's MoveTo also takes x, y and z.
			to = kind == "move" ? (Vector3)args["position"] : new Vector3(Number("x", from.x), Number("y", from.y), Number("z", from.z));
		}
		float time = Number("time", 1);
		float t = time > 0 ? Math.Min(1, (elapsed - delay) / time) : 1;
		string ease = args["easeType"] as string;
		// Only easeInQuad and easeOutQuad bend the curve here; any other or missing easeType moves
		// linearly, whereas iTween defaults to easeOutExpo.
		value = from + (to - from) * (ease == "easeInQuad" ? t * t : ease == "easeOutQuad" ? t * (2 - t) : t);
		if (t < 1)
			return;
		Destroy(this);
		if (args.Contains("oncomplete"))
			(args["oncompletetarget"] as GameObject ?? gameObject).SendMessage((string)args["oncomplete"]);
	}
}
