// Stand-in for the Unity engine (UnityEngine): its player loop. Stand-in extras, for the host: scenes and prefabs are registered and frames run here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<string> sceneNames = new List<string>();

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();

		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static readonly List<Object> destroyQueue = new List<Object>();

		/// <summary>While a builder runs no message is sent; while a prefab is built its objects stay out of the scene.</summary>
		internal static bool building, buildingPrefab;

		internal static string sceneName;

		internal static double clock;

		static int frame;

		static string pendingScene;

		static AsyncOperation pendingOperation;

		/// <summary>Set by Application.Quit.</summary>
		public static bool quitting;

		/// <summary>Registers a scene in build order; the builder makes its objects and sets their fields.</summary>
		public static void AddScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name))
				sceneNames.Add(name);
			scenes[name] = build;
		}

		public static void AddPrefab(string path, Func<GameObject> build) { prefabBuilders[path] = build; }

		/// <summary>The prefab registered under the path, built once; it is never updated nor found.</summary>
		public static GameObject Prefab(string path)
		{
			GameObject prefab;
			Func<GameObject> build;
			if (!prefabs.TryGetValue(path, out prefab) && prefabBuilders.TryGetValue(path, out build)) {
				bool wasBuilding = building, wasBuildingPrefab = buildingPrefab;
				building = buildingPrefab = true;
				prefab = build();
				prefab.builder = build;
				prefabs[path] = prefab;
				building = wasBuilding;
				buildingPrefab = wasBuildingPrefab;
			}
			return prefab;
		}

		/// <summary>The live objects of the scene.</summary>
		public static GameObject[] SceneObjects() { return GameObject.all.ToArray(); }

		/// <summary>Switches to the scene at once, as the host's load does.</summary>
		public static void Load(string name)
		{
			if (RequestLoad(name) != null)
				Switch();
		}

		internal static AsyncOperation RequestLoad(string name)
		{
			if (!scenes.ContainsKey(name)) {
				Console.WriteLine("Error: no scene named '" + name + "' is registered; nothing is loaded.");
				return null;
			}
			pendingScene = name;
			return pendingOperation = new AsyncOperation();
		}

		static void Switch()
		{
			string name = pendingScene;
			AsyncOperation operation = pendingOperation;
			pendingScene = null;
			foreach (GameObject root in GameObject.all.Where(g => g.transform.parent == null).ToArray())
				Kill(root);
			destroyQueue.Clear();
			sceneName = name;
			Console.WriteLine("Loaded scene " + name);
			building = true;
			scenes[name]();
			building = false;
			foreach (GameObject root in GameObject.all.Where(g => g.transform.parent == null).ToArray())
				Wake(root);
			operation.progress = 1;
			operation.isDone = true;
		}

		internal static Object Instantiate(Object original)
		{
			// Only an object made by a registered prefab builder can be copied here, and the copy
			// is built afresh, so later changes to the prefab are not carried over. Unity's
			// Instantiate clones any object in its current state.
			GameObject prefab = original as GameObject ?? ((Component)original).gameObject;
			if (prefab.builder == null)
				throw new NotSupportedException("the engine stand-in instantiates prefabs only");
			bool wasBuilding = building, wasBuildingPrefab = buildingPrefab;
			building = true;
			buildingPrefab = false;
			GameObject copy = prefab.builder();
			building = wasBuilding;
			buildingPrefab = wasBuildingPrefab;
			copy.name = prefab.name + "(Clone)";
			if (!building)
				Wake(copy);
			return copy;
		}

		/// <summary>Awake, then OnEnable, for each script of the active objects under root.</summary>
		internal static void Wake(GameObject root)
		{
			foreach (GameObject g in root.Tree().Where(g => g.activeInHierarchy))
				foreach (MonoBehaviour behaviour in g.components.OfType<MonoBehaviour>().ToArray())
					Wake(behaviour);
		}

		internal static void Wake(MonoBehaviour behaviour)
		{
			if (!behaviour.awoken) {
				behaviour.awoken = true;
				Call(behaviour, "Awake");
			}
			if (behaviour.enabled)
				Call(behaviour, "OnEnable");
		}

		internal static void Activated(GameObject g, bool active)
		{
			if (building)
				return;
			foreach (MonoBehaviour behaviour in g.components.OfType<MonoBehaviour>().ToArray()) {
				if (active) {
					Wake(behaviour);
				} else if (behaviour.awoken) {
					if (behaviour.enabled)
						Call(behaviour, "OnDisable");
					behaviour.routines.Clear();
				}
			}
		}

		/// <summary>Calls a message by name, public or private; missing parameters get their defaults. An exception is printed and the frame goes on.</summary>
		internal static void Call(MonoBehaviour behaviour, string message, object argument = null)
		{
			MethodInfo method = Method(behaviour.GetType(), message);
			if (method == null)
				return;
			ParameterInfo[] parameters = method.GetParameters();
			object[] arguments = new object[parameters.Length];
			for (int i = 0; i < parameters.Length; i++)
				arguments[i] = i == 0 && argument != null ? argument : parameters[i].HasDefaultValue ? parameters[i].DefaultValue : null;
			try {
				method.Invoke(behaviour, arguments);
			} catch (TargetInvocationException e) {
				Report(e.InnerException);
			}
		}

		static MethodInfo Method(Type type, string name)
		{
			MethodInfo method;
			string key = type.FullName + "." + name;
			if (!methods.TryGetValue(key, out method)) {
				for (Type step = type; method == null && step != typeof(MonoBehaviour); step = step.BaseType)
					method = step.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name);
				methods[key] = method;
			}
			return method;
		}

		/// <summary>Prints an exception as Unity's console would.</summary>
		public static void Report(Exception e)
		{
			string where = (e.StackTrace ?? "").Split('\n')[0].Trim();
			Console.WriteLine(e.GetType().Name + ": " + e.Message + (where.Length > 0 ? "\n  " + where : ""));
		}

		internal static void Advance(Coroutine coroutine)
		{
			coroutine.frame = frame;
			try {
				if (!coroutine.routine.MoveNext()) {
					coroutine.done = true;
					return;
				}
			} catch (Exception e) {
				coroutine.done = true;
				Report(e);
				return;
			}
			coroutine.waiting = coroutine.routine.Current;
			WaitForSeconds wait = coroutine.waiting as WaitForSeconds;
			if (wait != null)
				coroutine.resumeAt = clock + wait.seconds - 1e-4;
		}

		static bool Ready(Coroutine coroutine)
		{
			if (coroutine.waiting is WaitForSeconds)
				return clock >= coroutine.resumeAt;
			if (coroutine.waiting is Coroutine)
				return ((Coroutine)coroutine.waiting).done;
			if (coroutine.waiting is AsyncOperation)
				return ((AsyncOperation)coroutine.waiting).isDone;
			return true;
		}

		static bool Runs(MonoBehaviour behaviour)
		{
			return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}

		/// <summary>One frame: Start where due, Update, coroutines, LateUpdate, then pending Destroy and scene load.</summary>
		public static void Frame()
		{
			// No FixedUpdate is called and no physics is stepped in this frame, unlike Unity's
			// loop.
			frame++;
			clock += Time.deltaTime;
			MonoBehaviour[] behaviours = GameObject.all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour behaviour in behaviours)
				if (Runs(behaviour) && !behaviour.started) {
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			foreach (MonoBehaviour behaviour in behaviours)
				if (Runs(behaviour))
					Call(behaviour, "Update");
			foreach (MonoBehaviour behaviour in behaviours) {
				foreach (Coroutine coroutine in behaviour.routines.ToArray())
					if (!behaviour.destroyed && behaviour.gameObject.activeInHierarchy && !coroutine.done && coroutine.frame < frame && Ready(coroutine))
						Advance(coroutine);
				behaviour.routines.RemoveAll(c => c.done);
			}
			foreach (MonoBehaviour behaviour in behaviours)
				if (Runs(behaviour))
					Call(behaviour, "LateUpdate");
			foreach (Object gone in destroyQueue.ToArray())
				Kill(gone);
			destroyQueue.Clear();
			Input.EndFrame();
			if (pendingScene != null)
				Switch();
		}

		static void Kill(Object gone)
		{
			if (gone.destroyed)
				return;
			GameObject g = gone as GameObject;
			Component[] parts = g == null ? new[] { (Component)gone } : g.components.ToArray();
			if (g != null)
				foreach (Transform child in g.transform.children.ToArray())
					Kill(child.gameObject);
			bool active = parts[0].gameObject.activeInHierarchy;
			foreach (MonoBehaviour behaviour in parts.OfType<MonoBehaviour>().Where(b => b.awoken)) {
				if (active && behaviour.enabled)
					Call(behaviour, "OnDisable");
				Call(behaviour, "OnDestroy");
				behaviour.routines.Clear();
			}
			foreach (Component part in parts) {
				part.destroyed = true;
				part.gameObject.components.Remove(part);
			}
			if (g == null)
				return;
			g.destroyed = true;
			GameObject.all.Remove(g);
			if (g.transform.parent != null)
				g.transform.parent.children.Remove(g.transform);
		}
	}
}
