// Stand-in for the Unity engine's object model: objects, components, hierarchy and behaviours.
// Headless; the frame loop, scenes and life cycle live in Host.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		public static void Destroy(Object obj, float t = 0f) => Host.Destroy(obj, t);
		/// <summary>
		/// Casts to GameObject, so passing a component throws here, whereas Unity clones the
		/// component's whole object and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
			Host.Instantiate((GameObject)original, position, rotation);
		/// <summary>
		/// Also casts, so passing a component throws here, while Unity accepts a component and
		/// keeps its object.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) => Host.KeepOnLoad(((GameObject)target).transform.root.gameObject);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
		internal bool awoken, started;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) => Host.Invoke(this, methodName, time);
		public void CancelInvoke(string methodName) => Host.CancelInvoke(this, methodName);
		public static void print(object message) => Debug.Log(message);
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Scene scene;
		bool active = true;

		public GameObject(string name) : this(name, Host.Target) { }

		internal GameObject(string name, Scene scene)
		{
			this.name = name;
			Attach(new Transform());
			this.scene = scene;
			scene?.roots.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool inWorld => !destroyed && transform.root.gameObject.scene != null;

		public void SetActive(bool value)
		{
			active = value;
			if (value) Host.AwakeAll(this);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T t) return t;
			return null;
		}

		public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();

		/// <summary>A RectTransform, added to an object without children, takes the place of its Transform.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			if (c is Transform t)
			{
				Transform old = transform;
				(t.parent, t.localPosition, t.localRotation) = (old.parent, old.localPosition, old.localRotation);
				if (old.parent != null) old.parent.children[old.parent.children.IndexOf(old)] = t;
				components[0] = t;
				t.gameObject = this;
				return c;
			}
			Attach(c);
			Host.AwakeAll(this);
			return c;
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject o in Host.Objects())
				if (o.name == name) return o;
			return null;
		}
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent { get; internal set; }
		public Transform root => parent == null ? this : parent.root;

		/// <summary>
		/// A null p throws here, unlike Unity, where null moves the transform to the scene root.
		/// </summary>
		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (parent != null) parent.children.Remove(this);
			else gameObject.scene?.roots.Remove(gameObject);
			parent = p;
			gameObject.scene = null;
			p.children.Add(this);
			if (worldPositionStays) { position = pos; rotation = rot; }
			Host.AwakeAll(gameObject);
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 right => rotation * Vector3.right;

		/// <summary>Finds a direct child by name, active or not.</summary>
		public Transform Find(string n) => children.Find(c => c.name == n);

		public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
			position += relativeTo == Space.Self ? rotation * translation : translation;

		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) =>
			rotation = relativeTo == Space.Self ? rotation * Quaternion.Euler(eulers) : Quaternion.Euler(eulers) * rotation;
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		/// <summary>
		/// Drops min and max, unlike Unity's attribute, which keeps them in fields.
		/// </summary>
		public RangeAttribute(float min, float max) { }
	}
}
