using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the example does: its scenes, its commands. Each test starts with GameData as
/// the game starts, no saved settings, and the ad stand-in as the proxy; what the game prints is kept.
/// </summary>
public abstract class GameTest : IDisposable
{
	static readonly FieldInfo[] state = typeof(GameData).GetFields(BindingFlags.Public | BindingFlags.Static);

	static readonly object[] initial = state.Select(f => f.GetValue(null)).ToArray();

	static readonly TextWriter console = Console.Out;

	protected readonly StringWriter output = new StringWriter();

	static GameTest()
	{
		Scenes.Register();
		int port = ((IPEndPoint)AdServer.Program.Start(0).LocalEndpoint).Port;
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
	}

	protected GameTest()
	{
		for (int i = 0; i < state.Length; i++)
			state[i].SetValue(null, initial[i]);
		PlayerPrefs.Open(null);
		Input.axes.Clear();
		Application.platform = RuntimePlatform.LinuxPlayer;
		Engine.quitting = false;
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}

	protected static void Run(params string[] commands)
	{
		foreach (string command in commands)
			Program.Run(command);
	}

	protected static T Get<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static Vector3 Scale(string name)
	{
		return GameObject.Find(name).transform.localScale;
	}

	/// <summary>Starts level N as the choose-level screen does, a frame in.</summary>
	protected static void Play(int level)
	{
		GameData.currentLevel = level;
		Run("load Level" + level, "wait 0.034");
	}

	/// <summary>Puts Cargo1 in the unload area and grades the win with that much time left.</summary>
	protected static void Deliver(float timeLeft)
	{
		Run("move Cargo1 4 0.57 8", "wait 0.034");
		GameData.gameTime = timeLeft;
		Run("wait 0.1");
	}
}
