/*
 * Loads the Main scene, runs two seconds of frames, and prints one snapshot line for every object,
 * every public component field and every PlayerPref. Each command-line argument is then applied
 * and one frame is run. After that, only the snapshot lines that differ from the previous snapshot
 * are printed. Because the invariant culture is set first, float.Parse and the printed floats use
 * a dot whatever the machine's locale is.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

// Does the engine's part: loads the scene, runs its frames and presses the buttons named on the command line.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scene.Register();
Application.LoadLevel("Main");
Time.Run(2);
var state = State();
state.ForEach(Console.WriteLine);
foreach (var arg in args)
{
	Console.WriteLine("> " + arg);
	string[] pair = arg.Split('=');
	switch (pair[0])
	{
		case "Horizontal":
		case "Vertical":
			Input.axes[pair[0]] = float.Parse(pair[1]);
			break;
		case "touch":
			Input.touches.Clear();
			if (pair[1] == "1")
				Input.touches.Add(new Touch { phase = TouchPhase.Stationary });
			break;
		case "head":
			GameObject.Find("CardboardHead").transform.localEulerAngles = new Vector3(0, float.Parse(pair[1]), 0);
			break;
		case "platform":
			Application.platform = Enum.Parse<RuntimePlatform>(pair[1]);
			break;
		case "wait":
			Time.Run(float.Parse(pair[1]));
			break;
		default:
			// Any other argument is called as a method name on every component of every object,
			// inactive ones included. The scene is copied first because a call may add objects to
			// it.
			GameObject.scene.ToList().ForEach(g => g.Call(arg));
			break;
	}
	Time.Frame();
	var next = State();
	// Remove consumes one matching old line at a time. Lines that vanished are therefore never
	// printed, and a line that now appears more often than before is printed once for each extra
	// copy.
	foreach (string line in next)
		if (!state.Remove(line))
			Console.WriteLine(line);
	state = next;
}

static List<string> State()
{
	var lines = new List<string>();
	foreach (var g in GameObject.scene)
	{
		var t = g.transform;
		lines.Add(g.name + " active " + g.activeSelf + " position " + t.localPosition + " rotation " + t.localEulerAngles + " scale " + t.localScale);
		foreach (var component in g.components.Where(c => !(c is Transform)))
			foreach (var field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				lines.Add(g.name + "." + component.GetType().Name + "." + field.Name + " = " + Show(field.GetValue(component)));
	}
	lines.AddRange(PlayerPrefs.Values.Select(p => "PlayerPrefs " + p.Key + " = " + p.Value));
	return lines;
}

static string Show(object value)
{
	return value is UnityEngine.Object o ? o.name : value is Array a ? "[" + string.Join(", ", a.Cast<object>().Select(Show)) + "]" : value?.ToString() ?? "None";
}
