/*
 * Drives the game from text commands. Main sets the platform from an optional argument, opens the
 * prefs file, registers the scenes and loads StartSurface. It then passes each input line to Run
 * until quit, end of input or Engine.quitting. Run strips a # comment and splits the line into
 * words. The wait, load, show and drag commands manage frames themselves; the others change Input
 * or send a message and then run one Engine.Frame. An exception from any command is printed by
 * Engine.Report, and the loop goes on.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Starts the game at StartSurface and takes one command a line from standard input; an optional
/// first argument names the platform (Android).
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		if (args.Length > 0)
			Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[0], true);
		PlayerPrefs.Open("playerprefs.txt");
		Scenes.Register();
		Engine.Load("StartSurface");
		string line;
		while (!Engine.quitting && (line = Console.ReadLine()) != null) {
			// Input is echoed only when it is redirected, which keeps each scripted command next
			// to its output.
			if (Console.IsInputRedirected && line.Trim().Length > 0)
				Console.WriteLine("> " + line.Trim());
			if (!Run(line))
				break;
		}
	}

	/// <summary>Runs one command; false for quit. Input commands are seen by the frame they run.</summary>
	public static bool Run(string line)
	{
		// A null separator array splits on any white space, and empty entries are dropped, so "
		// click  b_play # go" gives click and b_play.
		string[] words = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return true;
		try {
			switch (words[0]) {
			case "quit":
				return false;
			// Seconds become frames at 30 per second, rounded to even: wait 1 runs 30 frames, wait
			// 0.25 gives 7.5 and runs 8, and wait 0.01 runs none.
			case "wait":
				for (int frames = (int)Math.Round(Number(words[1]) * 30); frames > 0; frames--)
					Engine.Frame();
				return true;
			// The scene switches at once with no frame after it, so the new scene's Start calls
			// wait for the next command that runs a frame.
			case "load":
				Engine.Load(words[1]);
				return true;
			case "show":
				Show(words.Length > 1 ? Find(words[1]) : null);
				return true;
			case "drag":
				Drag(Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4]), Number(words[5]));
				return true;
			// key and axis only change Input and break out, so the single Engine.Frame below is
			// the frame that sees them.
			case "key":
				Input.keysUp.Add((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
				break;
			case "axis":
				Input.axes[words[1]] = Number(words[2]);
				break;
			default:
				Act(words);
				break;
			}
			Engine.Frame();
		} catch (Exception e) {
			Engine.Report(e);
		}
		return true;
	}

	static void Act(string[] words)
	{
		// Every object command names its target in the second word, so an unknown or inactive name
		// throws before anything is done.
		GameObject target = Find(words[1]);
		tk2dUIItem item = target.GetComponent<tk2dUIItem>();
		tk2dButton button = target.GetComponent<tk2dButton>();
		switch (words[0]) {
		// click runs press and then release before one frame: a plain object gets OnClick, while a
		// tk2dUIItem or tk2dButton is pressed and released.
		case "click":
			if (item == null && button == null)
				target.SendMessage("OnClick");
			goto case "press";
		case "press":
			if (item != null)
				item.Press();
			if (button != null)
				button.Press();
			// A plain press stops here, leaving the control held until a later release.
			if (words[0] == "press")
				break;
			goto case "release";
		case "release":
			if (item != null)
				item.Release();
			if (button != null)
				button.Release();
			break;
		case "scroll":
			target.GetComponent<tk2dUIScrollbar>().Value = Number(words[2]);
			break;
		case "move":
			target.transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
			break;
		case "turn":
			target.transform.eulerAngles = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
			break;
		case "hit":
			GameObject other = Find(words[2]);
			// Both sides are told, each with a Collision naming the other's rigidbody object as
			// Body finds it.
			target.SendMessage("OnCollisionEnter", new Collision { gameObject = Body(other) });
			other.SendMessage("OnCollisionEnter", new Collision { gameObject = Body(target) });
			break;
		case "enter":
			target.SendMessage("OnTriggerEnter", Find(words[2]).GetComponent<Collider>());
			break;
		case "exit":
			target.SendMessage("OnTriggerExit", Find(words[2]).GetComponent<Collider>());
			break;
		case "send":
			target.SendMessage(words[2]);
			break;
		default:
			throw new ArgumentException("unknown command " + words[0]);
		}
	}

	static float Number(string word)
	{
		// InvariantCulture makes "1.5" parse the same whatever the machine's locale.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static GameObject Find(string name)
	{
		GameObject found = GameObject.Find(name);
		if (found == null)
			throw new ArgumentException("no active object " + name);
		return found;
	}

	/// <summary>The rigidbody's object above a collider, else the collider's own.</summary>
	static GameObject Body(GameObject part)
	{
		// The walk starts at the object itself: CarCollider gives Car, which has the Rigidbody,
		// and the wall, with none above it, gives itself.
		for (Transform step = part.transform; step != null; step = step.parent)
			if (step.GetComponent<Rigidbody>() != null)
				return step.gameObject;
		return part;
	}

	/// <summary>Mouse button 0 and touch 0 go down at the start, move, and go up at the end.</summary>
	static void Drag(float x1, float y1, float x2, float y2, float seconds)
	{
		// There are at least two frames, so down and up never fall on one frame: 0.5 seconds gives
		// 15 frames, and 0 seconds still gives 2.
		int frames = Math.Max(2, (int)Math.Round(seconds * 30));
		for (int i = 0; i < frames; i++) {
			// part runs from 0 to 1 inclusive; with 3 frames it is 0, 0.5 and 1.
			float part = (float)i / (frames - 1);
			Vector2 at = new Vector2(x1 + (x2 - x1) * part, y1 + (y2 - y1) * part);
			Input.mousePosition = at;
			Input.mouseDown = i == 0;
			Input.mouseUp = i == frames - 1;
			Input.touches = new[] { new Touch { position = at, fingerId = 0, phase = i == 0 ? TouchPhase.Began : i == frames - 1 ? TouchPhase.Ended : TouchPhase.Moved } };
			Engine.Frame();
		}
	}

	/// <summary>The scene's objects, or one object's transform and its components' public fields and properties.</summary>
	static void Show(GameObject target)
	{
		if (target == null) {
			Console.WriteLine("Scene " + Application.loadedLevelName);
			foreach (GameObject g in Engine.SceneObjects().Where(g => g.transform.parent == null))
				Tree(g.transform, "  ");
			return;
		}
		Transform at = target.transform;
		Console.WriteLine(target.name + (target.activeInHierarchy ? "" : " (inactive)") + " position " + at.position + " rotation " + at.eulerAngles + " scale " + at.localScale);
		foreach (Component component in target.GetComponents<Component>().Where(c => !(c is Transform))) {
			Console.WriteLine("  " + component.GetType().Name);
			foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				Console.WriteLine("    " + field.Name + " = " + Format(field.GetValue(component)));
			foreach (PropertyInfo property in component.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
				if (property.GetIndexParameters().Length == 0 && property.DeclaringType != typeof(Component) && property.DeclaringType != typeof(UnityEngine.Object))
					Console.WriteLine("    " + property.Name + " = " + Format(property.GetValue(component)));
		}
	}

	static void Tree(Transform at, string indent)
	{
		Console.WriteLine(indent + at.name + (at.gameObject.activeInHierarchy ? "" : " (inactive)"));
		foreach (Transform child in at)
			Tree(child, indent + "  ");
	}

	static string Format(object value)
	{
		// Unity objects print by name, and arrays print element by element, so three dots print as
		// [dot1, dot2, dot3].
		if (value is UnityEngine.Object)
			return value as UnityEngine.Object == null ? "null" : ((UnityEngine.Object)value).name;
		if (value is Array)
			return "[" + string.Join(", ", ((Array)value).Cast<object>().Select(Format)) + "]";
		return value == null ? "null" : value.ToString();
	}
}
