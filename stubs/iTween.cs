// Replacement for the iTween plugin: moves and scales over time, with the calls and keys src/ uses.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// Each tween is a component on its target: after its delay it moves the world position or the
/// local scale there over its time (linear), then sends its oncomplete message to the target.
/// With no position given a tween is a timer.
/// </summary>
public class iTween : MonoBehaviour
{
	string tweenName, oncomplete;

	bool scales, running, stopped;

	float time = 1, delay, elapsed;

	Hashtable arguments;

	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>Nothing to prepare: a tween costs nothing to start.</summary>
	public static void Init(GameObject target)
	{
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		Launch(target, false, Hash("position", position, "time", time));
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, false, args);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, true, args);
	}

	/// <summary>Jumps to the position and moves back to where the object was.</summary>
	public static void MoveFrom(GameObject target, Vector3 position, float time)
	{
		Vector3 back = target.transform.position;
		target.transform.position = position;
		MoveTo(target, back, time);
	}

	public static void ScaleFrom(GameObject target, Vector3 scale, float time)
	{
		Vector3 back = target.transform.localScale;
		target.transform.localScale = scale;
		Launch(target, true, Hash("scale", back, "time", time));
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.components.OfType<iTween>().ToArray())
			tween.Halt();
	}

	public static void StopByName(string name)
	{
		foreach (iTween tween in GameObject.all.SelectMany(g => g.components.OfType<iTween>()).ToArray().Where(t => t.tweenName == name))
			tween.Halt();
	}

	static void Launch(GameObject target, bool scales, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.scales = scales;
		tween.arguments = args;
		tween.tweenName = args["name"] as string;
		tween.oncomplete = args["oncomplete"] as string;
		tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
		tween.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0;
	}

	void Halt()
	{
		stopped = true;
		Destroy(this);
	}

	Vector3 Current
	{
		get { return scales ? transform.localScale : transform.position; }
		set {
			if (scales)
				transform.localScale = value;
			else
				transform.position = value;
		}
	}

	void Update()
	{
		if (stopped)
			return;
		elapsed += Time.deltaTime;
		if (elapsed < delay - 1e-4f)
			return;
		if (!running) {
			running = true;
			from = to = Current;
			object given = arguments[scales ? "scale" : "position"];
			if (given != null)
				to = (Vector3)given;
			if (arguments.ContainsKey("x"))
				to.x = Convert.ToSingle(arguments["x"]);
			if (arguments.ContainsKey("y"))
				to.y = Convert.ToSingle(arguments["y"]);
		}
		float done = time > 0 ? Math.Min(1, (elapsed - delay) / time) : 1;
		Current = from + (to - from) * done;
		if (done < 1 - 1e-4f)
			return;
		Halt();
		if (oncomplete != null)
			gameObject.SendMessage(oncomplete);
	}
}
