/*
 * Drives the game from standard input, without a screen: each line is one command that advances
 * game time in frames of 1/60 s, holds a key, drags a touch, calls a script method, moves a slider
 * or prints what is visible. Main loads the saved preferences and calls Start, which resets Host,
 * registers the scene builders and queues "ini". Do then parses each line and steers Host through
 * its keys, touches and Frame calls. All engine state lives in the static Host, so each command
 * acts on whatever the earlier ones left.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part for the scripts: registers the scenes, loads "ini", then runs frames of
/// 1/60 s of game time as typed commands ask (see README).
/// </summary>
public static class Program {

	const float Frame = 1 / 60f;

	public static void Main () {
		// Each log line is printed with the game clock, e.g. a message at 1.5 s prints as "   1.50
		// message"; errors gain an "ERROR " prefix.
		Application.logMessageReceived += (message, stack, type) =>
			Console.WriteLine ("{0,7:0.00}  {1}{2}", Time.time, type == LogType.Error ? "ERROR " : "", message);
		// Preferences are loaded before the first scene is queued, so scripts that read settings
		// when they wake already see the saved values.
		PlayerPrefs.Load (Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "bola", "prefs.txt"));
		Start ();
		string line;
		while (!Host.quit && (line = Console.ReadLine ()) != null && line.Trim () != "quit") {
			Do (line);
		}
	}

	/// <summary>An empty world with the scenes registered, "ini" loaded and the menu on top.</summary>
	public static void Start () {
		Host.Reset ();
		Scenes.Register ();
		SceneManager.LoadScene ("ini");
		// A frame of zero length: no game time passes, but the load queued just above is built at
		// its end. The wait then runs round(0.05 × 60) = 3 frames so the new scripts start and
		// update.
		Host.Frame (0);
		Wait (0.05f);
	}

	public static void Wait (float seconds) {
		// The seconds are rounded to whole frames, e.g. 0.5 s gives 30 frames and 0.01 s gives 1;
		// a quit stops the loop early.
		for (int i = 0; i < Math.Round (seconds / Frame) && !Host.quit; i++) {
			Host.Frame (Frame);
		}
	}

	static float Num (string s) {
		return float.Parse (s, CultureInfo.InvariantCulture);
	}

	/// <summary>Runs one typed command.</summary>
	public static void Do (string line) {
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) {
			return;
		}
		// Only click and slide name an object; a missing name becomes "" so the lookup runs
		// without an index error.
		GameObject target = w[0] == "click" || w[0] == "slide" ? GameObject.Find (w.ElementAtOrDefault (1) ?? "") : null;
		if (w[0] == "wait" && w.Length == 2) {
			Wait (Num (w[1]));
		} else if (w[0] == "key" && w.Length == 3 && Enum.TryParse (w[1], out KeyCode key)) {
			Host.keys.Add (key);
			Wait (Num (w[2]));
			Host.keys.Remove (key);
		} else if (w[0] == "drag" && w.Length == 4) {
			Drag (Num (w[1]), Num (w[2]), Num (w[3]));
		} else if ((w[0] == "click" || w[0] == "slide") && w.Length >= 3 && target == null) {
			Console.WriteLine ("no active object named " + w[1]);
		} else if (w[0] == "click" && w.Length >= 3) {
			Click (target, w[2], w.Skip (3).ToArray ());
			Host.Frame (Frame);
		} else if (w[0] == "slide" && w.Length == 3 && target.GetComponent<Slider> () != null) {
			target.GetComponent<Slider> ().value = Num (w[2]);
			Host.Frame (Frame);
		} else if (w[0] == "show") {
			Show ();
		} else {
			Console.WriteLine ("unknown command: " + line + " (wait, key, drag, click, slide, show, quit)");
		}
	}

	/// <summary>A one-finger drag across the screen, a third of the way up, then lifted.</summary>
	static void Drag (float x1, float x2, float seconds) {
		// At least two steps, so Began and Ended never fall on the same touch. E.g. "drag 0 1080
		// 0.5" gives 30 steps over 31 frames, x moving 36 px a frame at y = 1920 / 3 = 640.
		int frames = Math.Max (2, (int)Math.Round (seconds / Frame));
		for (int i = 0; i <= frames; i++) {
			TouchPhase phase = i == 0 ? TouchPhase.Began : i == frames ? TouchPhase.Ended : TouchPhase.Moved;
			Host.touches.Clear ();
			Host.touches.Add (new Touch { phase = phase, position = new Vector2 (x1 + (x2 - x1) * i / frames, Screen.height / 3f) });
			Host.Frame (Frame);
		}
		Host.touches.Clear ();
	}

	/// <summary>A button press, then the rest of its frame: the method on each script of the object; colours are typed r,g,b,a.</summary>
	static void Click (GameObject target, string method, string[] args) {
		bool found = false;
		foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour> ()) {
			// Each argument picks its parameter type: one with a comma is a Color, any other a
			// float, so "click X M 0.5 1,0,0" looks for M(float, Color) on each script.
			var m = script.GetType ().GetMethod (method, args.Select (a => a.Contains (',') ? typeof(Color) : typeof(float)).ToArray ());
			if (m == null) {
				continue;
			}
			found = true;
			object[] values = args.Select (a => a.Contains (',') ? (object)Colour (a) : Num (a)).ToArray ();
			try {
				// Every script of the object that has the method gets the call; an exception
				// thrown inside is logged as an error and the remaining scripts still run.
				m.Invoke (script, values);
			} catch (System.Reflection.TargetInvocationException e) {
				Debug.LogError (e.InnerException.ToString ());
			}
		}
		if (!found) {
			Console.WriteLine ("no script on " + target.name + " has " + method);
		}
	}

	static Color Colour (string s) {
		float[] c = s.Split (',').Select (Num).ToArray ();
		// Alpha defaults to 1: "1,0.5,0" gives (1, 0.5, 0, 1). Fewer than three parts throw an
		// index error.
		return new Color (c[0], c[1], c[2], c.Length > 3 ? c[3] : 1);
	}

	/// <summary>What a player would see.</summary>
	static void Show () {
		Console.WriteLine ("scenes: " + string.Join (", ", Enumerable.Range (0, SceneManager.sceneCount).Select (i => SceneManager.GetSceneAt (i).name)));
		var objects = Host.Objects ();
		// A panel is any object whose name ends in "Panel"; it is shown with the last trigger its
		// Animator got, if any.
		Console.WriteLine ("panels: " + string.Join (", ", objects.Where (o => o.name.EndsWith ("Panel"))
			.Select (o => o.name + (o.GetComponent<Animator> ()?.trigger is string t ? " (" + t + ")" : ""))));
		foreach (Text text in objects.Select (o => o.GetComponent<Text> ()).Where (t => t != null)) {
			Console.WriteLine ("text " + text.name + ": " + text.text);
		}
		GameObject ball = GameObject.Find ("Bola");
		if (ball != null) {
			Bola bola = ball.GetComponent<Bola> ();
			Console.WriteLine ("ball at {0}, speed {1}, power {2:0.0} of {3}, run {4}", ball.transform.position,
				ball.GetComponent<Rigidbody> ().velocity, bola.power, bola.activePower, bola.onGame ? "on" : "off");
		}
	}
}
