// Stand-in for the Unity engine's player loop and scene loading, headless. The host side (Register,
// Reset, Prefab, Frame, keys, touches) is what the example program uses to play the engine's part.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static List<Scene> scenes = new List<Scene>();
		internal static Scene active, kept, building;
		static int loading;
		static List<GameObject> toAwake = new List<GameObject>();
		static List<(MonoBehaviour b, string name, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		static List<(Object o, float due)> destroys = new List<(Object, float)>();
		static List<(string name, LoadSceneMode mode)> loads = new List<(string, LoadSceneMode)>();
		static List<Action> later = new List<Action>();
		static float fixedTime;

		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static readonly List<Touch> touches = new List<Touch>();
		public static bool quit;

		internal static Scene Target => building ?? active;

		public static void Register(string scene, Action build) => builders[scene] = build;

		/// <summary>Empties the world and clears time and input; registered scenes stay.</summary>
		public static void Reset()
		{
			kept = new Scene { name = "DontDestroyOnLoad" };
			scenes = new List<Scene> { kept };
			active = building = null;
			invokes.Clear(); destroys.Clear(); loads.Clear(); later.Clear(); toAwake.Clear();
			keys.Clear(); touches.Clear();
			Physics.contacts.Clear();
			quit = AudioListener.pause = false;
			Time.time = Time.deltaTime = fixedTime = 0;
			Time.timeScale = 1;
		}

		/// <summary>An object kept out of the world, for Instantiate to copy.</summary>
		public static GameObject Prefab(string name) => new GameObject(name, null);

		/// <summary>Runs an action at the end of a later frame.</summary>
		public static void Later(Action action) => later.Add(action);

		/// <summary>Every active object of the loaded scenes, parents before children.</summary>
		public static List<GameObject> Objects()
		{
			var all = new List<GameObject>();
			void Walk(GameObject o)
			{
				if (!o.activeSelf || o.destroyed) return;
				all.Add(o);
				foreach (Transform c in o.transform.children.ToList()) Walk(c.gameObject);
			}
			foreach (Scene s in scenes.ToList())
				foreach (GameObject o in s.roots.ToList()) Walk(o);
			return all;
		}

		static List<MonoBehaviour> Behaviours() =>
			Objects().SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

		public static void Frame(float dt)
		{
			float scaled = dt * Time.timeScale;
			Time.time += scaled;
			Time.deltaTime = scaled;
			Time.smoothDeltaTime = Time.smoothDeltaTime * 0.8f + scaled * 0.2f;
			Starts();
			fixedTime += scaled;
			// Catch-up has no limit here: a long frame runs as many FixedUpdate and physics steps
			// as fit, whereas Unity caps catch-up with Time.maximumDeltaTime. The 1e-5 slack lets
			// a sum of frame times that float error leaves just under 0.02 still run its step.
			while (fixedTime >= Time.fixedDeltaTime - 1e-5f)
			{
				fixedTime -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Send("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}
			Time.deltaTime = scaled;
			Starts();
			Send("Update");
			foreach (var inv in invokes.Where(i => i.due <= Time.time).ToList())
			{
				invokes.Remove(inv);
				if (!inv.b.destroyed && !inv.b.gameObject.destroyed) Call(inv.b, inv.name, true);
			}
			Send("LateUpdate");
			foreach (var d in destroys.Where(d => d.due <= Time.time).ToList())
			{
				destroys.Remove(d);
				Remove(d.o);
			}
			foreach (var load in loads.ToList())
			{
				loads.Remove(load);
				Load(load.name, load.mode);
			}
			var due = later;
			later = new List<Action>();
			due.ForEach(a => a());
		}

		static void Starts()
		{
			foreach (MonoBehaviour b in Behaviours().Where(b => b.awoken && !b.started))
			{
				b.started = true;
				Call(b, "Start", false);
			}
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, message, false);
		}

		/// <summary>Calls a script's parameterless method by name; what it throws is logged.</summary>
		internal static void Call(Component c, string name, bool required, params object[] args)
		{
			var key = (c.GetType(), name);
			if (!methods.TryGetValue(key, out MethodInfo m))
				methods[key] = m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
			if (m == null)
			{
				if (required) Debug.LogError($"Trying to Invoke method: {c.GetType().Name}.{name} couldn't be called.");
				return;
			}
			try { m.Invoke(c, args); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); }
		}

		internal static void Message(GameObject o, string name, object arg)
		{
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList()) Call(b, name, false, arg);
		}

		internal static void Invoke(MonoBehaviour b, string name, float time) => invokes.Add((b, name, Time.time + time));
		internal static void CancelInvoke(MonoBehaviour b, string name) => invokes.RemoveAll(i => i.b == b && i.name == name);

		/// <summary>Awake for every component of the object's active subtree that has not had it yet.</summary>
		internal static void AwakeAll(GameObject o)
		{
			if (loading > 0) { toAwake.Add(o); return; }
			if (!o.inWorld || !o.activeInHierarchy) return;
			foreach (Component c in o.components.ToList())
			{
				if (c.awoken) continue;
				c.awoken = true;
				if (c is MonoBehaviour) Call(c, "Awake", false);
			}
			foreach (Transform child in o.transform.children.ToList())
				if (child.gameObject.activeSelf) AwakeAll(child.gameObject);
		}

		static void EndLoading()
		{
			if (--loading > 0) return;
			var pending = toAwake;
			toAwake = new List<GameObject>();
			pending.ForEach(AwakeAll);
		}

		internal static void Destroy(Object o, float t) => destroys.Add((o, Time.time + t));

		static void Remove(Object o)
		{
			if (o is Component c)
			{
				c.gameObject.components.Remove(c);
				c.destroyed = true;
				return;
			}
			var g = (GameObject)o;
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			else g.scene?.roots.Remove(g);
			MarkDestroyed(g);
		}

		static void MarkDestroyed(GameObject g)
		{
			g.destroyed = true;
			g.components.ForEach(c => c.destroyed = true);
			g.transform.children.ForEach(c => MarkDestroyed(c.gameObject));
		}

		internal static void KeepOnLoad(GameObject root)
		{
			root.scene?.roots.Remove(root);
			root.scene = kept;
			kept.roots.Add(root);
		}

		internal static void LoadScene(string name, LoadSceneMode mode) => loads.Add((name, mode));

		static void Load(string name, LoadSceneMode mode)
		{
			if (!builders.TryGetValue(name, out Action build))
			{
				Debug.LogError($"Scene '{name}' couldn't be loaded: it was not registered.");
				return;
			}
			if (mode == LoadSceneMode.Single)
			{
				foreach (Scene s in scenes.Where(s => s != kept)) s.roots.ForEach(MarkDestroyed);
				scenes = new List<Scene> { kept };
			}
			var scene = new Scene { name = name };
			scenes.Add(scene);
			if (mode == LoadSceneMode.Single || active == null) active = scene;
			building = scene;
			loading++;
			build();
			building = null;
			EndLoading();
		}

		/// <summary>
		/// Deep-copies a hierarchy into the active scene. Fields of every component are copied, and
		/// references that lead inside the copied hierarchy are pointed at their copies.
		/// </summary>
		internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			loading++;
			var map = new Dictionary<Object, Object>();
			GameObject copy = Clone(original, null, map);
			copy.name = original.name + "(Clone)";
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			// Every instance field is copied through reflection, private ones too, for each class
			// up to Component; Unity's Instantiate copies only serialized fields.
			foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
				for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			EndLoading();
			AwakeAll(copy);
			return copy;
		}

		static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.name, parent == null ? Target : null);
			if (!src.activeSelf) g.SetActive(false);
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			if (parent != null)
			{
				g.transform.parent = parent;
				parent.children.Add(g.transform);
			}
			foreach (Component c in src.components.Skip(1))
			{
				var copy = (Component)Activator.CreateInstance(c.GetType());
				g.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.children) Clone(child.gameObject, g.transform, map);
			return g;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			return value;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float smoothDeltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
		public static float fixedDeltaTime { get; set; } = 0.02f;
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public class Scene
	{
		public string name;
		internal readonly List<GameObject> roots = new List<GameObject>();
	}

	public static class SceneManager
	{
		/// <summary>The scene is built through its registered builder at the end of the frame.</summary>
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Host.LoadScene(sceneName, mode);
		/// <summary>
		/// An unknown name gives null here; in Unity, Scene is a struct and the call returns an
		/// invalid scene instead.
		/// </summary>
		public static Scene GetSceneByName(string name) => Host.scenes.Find(s => s.name == name);
		public static int sceneCount => Host.scenes.Count;
		public static Scene GetSceneAt(int index) => Host.scenes[index];
		public static bool SetActiveScene(Scene scene)
		{
			// This stub makes any scene active, even one that is not loaded, and returns true for
			// every non-null scene. Unity returns false for a scene that is not loaded and keeps
			// the current active scene.
			Host.active = scene;
			return scene != null;
		}
	}
}
