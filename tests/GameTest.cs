using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Heyzap;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example as the program does, from an empty world and empty PlayerPrefs,
/// and fails when a script logs an error.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly List<string> log = new List<string>();
	readonly List<string> errors = new List<string>();

	protected GameTest()
	{
		Application.logMessageReceived += Record;
		PlayerPrefs.Load(Path.Combine(Path.GetTempPath(), "bola-tests", "prefs.txt"));
		PlayerPrefs.DeleteAll();
		HeyzapAds.fill = true;
		UnityEngine.Random.InitState(1);
		Program.Start();
	}

	public void Dispose() => Application.logMessageReceived -= Record;

	void Record(string message, string stack, LogType type)
	{
		log.Add(message);
		if (type == LogType.Error) errors.Add(message);
	}

	protected void Do(string command)
	{
		Program.Do(command);
		Assert.True(errors.Count == 0, string.Join("\n", errors));
	}

	protected void Until(Func<bool> done, float seconds = 10)
	{
		for (float t = 0; !done(); t += 1 / 60f)
		{
			Assert.True(t < seconds, "timed out");
			Do("wait 0.0167");
		}
	}

	protected static GameObject Obj(string name) => GameObject.Find(name);
	protected static Bola Ball => Obj("Bola").GetComponent<Bola>();
	protected static Vector3 BallAt => Obj("Bola").transform.position;
	protected static string Text(string name) => Obj(name).GetComponent<Text>().text;
	protected int Count(string line) => log.Count(l => l == line);

	/// <summary>The object of that name in the section that starts at z0.</summary>
	protected static GameObject Part(float z0, string name) => Host.Objects()
		.FirstOrDefault(o => o.name == name && Math.Abs(o.transform.root.position.z - z0) < 0.01f);

	/// <summary>Opens scene1 and presses Play.</summary>
	protected void Play()
	{
		Do("click Canvas LoadGame");
		Do("wait 0.1");
		Do("click Bola StartGame");
	}

	/// <summary>Makes the next section level i (through buildMode) and returns its z once spawned.</summary>
	protected float Level(int i)
	{
		Ball.buildMode = true;
		Ball.buildLevel = Ball.prefabsNiveles[i];
		float next = Ball.nextScenePos;
		Until(() => Ball.nextScenePos != next);
		return Ball.nextScenePos - 1;
	}

	protected void UntilZ(float z) => Until(() => BallAt.z >= z);

	/// <summary>Steers off the floor and waits for the game-over panel.</summary>
	protected void FallOff()
	{
		Do("key RightArrow 0.6");
		Until(() => Obj("ReloadPanel") != null);
	}
}
