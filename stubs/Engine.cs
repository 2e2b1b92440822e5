// Stand-in for the Unity engine's object model and frame loop: objects, components, scripts,
// coroutines and Invoke. Engine is the host's side: it steps one frame and begins a clean engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !a && !b;
		public static bool operator !=(Object a, Object b) => !(a == b);

		/// <summary>
		/// Destroy ends the object at once here, while Unity waits until the end of the current
		/// frame.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (o)
				o.End();
		}

		internal virtual void End() => destroyed = true;

		/// <summary>
		/// Instantiate here makes a new empty object with only the name and tag, unlike Unity,
		/// which copies every component and child.
		/// </summary>
		public static GameObject Instantiate(GameObject original) => new GameObject(original.name + "(Clone)") { tag = original.tag };

		public static T FindObjectOfType<T>() => Engine.Active().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.scene.Add(this);
		}

		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// SetActive only sets the flag here, while Unity also sends OnEnable or OnDisable to the
		/// object's scripts.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public bool CompareTag(string t) => tag == t;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Inactive children are searched here too, while Unity's GetComponentInChildren skips them
		/// by default.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			T c = GetComponent<T>();
			foreach (Transform t in transform)
				if (c == null)
					c = t.gameObject.GetComponentInChildren<T>();
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			if (c is RectTransform rt)
			{
				rt.Replace(transform);
				components[0] = transform = rt;
			}
			else
				components.Add(c);
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Any(r.type.IsInstanceOfType))
					AddComponent(r.type);
			return c;
		}

		/// <summary>Calls the method, private ones too, on every script here that has it.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
			{
				MethodInfo m = Engine.Method(b, methodName);
				if (m == null)
					continue;
				received = true;
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(g => g.tag == tag).ToArray();

		internal override void End()
		{
			base.End();
			foreach (Component c in components)
				c.destroyed = true;
			foreach (Transform t in transform)
				t.gameObject.End();
			transform.parent?.children.Remove(transform);
			Engine.scene.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public bool CompareTag(string t) => gameObject.CompareTag(t);
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

		internal override void End()
		{
			base.End();
			gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>
		/// StartCoroutine returns nothing here, where Unity returns a Coroutine handle.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Routine { owner = this, body = routine });
		public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Method(this, methodName).Invoke(this, null));
		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);
		public static void print(object message) => Debug.Log(message);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	/// <summary>The host's side of the engine.</summary>
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float due;
		}

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<GameObject> ending = new List<GameObject>();
		static int frame;

		internal static List<GameObject> Active() => scene.Where(g => g.activeInHierarchy).ToList();

		internal static MethodInfo Method(object target, string name) =>
			target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

		static void Send(MonoBehaviour b, string message) => Method(b, message)?.Invoke(b, null);

		static IEnumerable<MonoBehaviour> Scripts(Func<MonoBehaviour, bool> due) =>
			Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(due).ToList();

		internal static void Resume(Routine r)
		{
			r.frame = frame;
			if (!r.body.MoveNext())
				routines.Remove(r);
			else
			{
				r.due = Time.time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
				if (!routines.Contains(r))
					routines.Add(r);
			}
		}

		/// <summary>Runs one frame that lasts the given seconds, as the engine's player loop does.</summary>
		public static void Frame(float seconds)
		{
			foreach (GameObject g in ending)
				Object.Destroy(g);
			ending.Clear();
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Scripts(b => !b.awoken))
			{
				b.awoken = true;
				Send(b, "Awake");
				Send(b, "OnEnable");
			}
			foreach (MonoBehaviour b in Scripts(b => b.awoken && !b.started && b.enabled))
			{
				b.started = true;
				Send(b, "Start");
			}
			foreach (MonoBehaviour b in Scripts(b => b.started && b.enabled))
				if (b)
					Send(b, "Update");
			foreach (Routine r in routines.ToArray())
				if (!r.owner)
					routines.Remove(r);
				else if (r.frame < frame && r.due <= Time.time)
					Resume(r);
			foreach (var i in invokes.ToArray())
				if (i.due <= Time.time)
				{
					invokes.Remove(i);
					if (i.target)
						Send(i.target, i.method);
				}
			// OnGUI runs once a frame here, while Unity may call it several times a frame, once
			// for each GUI event.
			foreach (MonoBehaviour b in Scripts(b => b.started && b.enabled))
				Send(b, "OnGUI");
			Resources.Step();
			Input.keysDown.Clear();
			Input.keysUp.Clear();
			if (SceneManager.loading)
				ending.AddRange(scene);
			SceneManager.loading = false;
		}

		/// <summary>Begins a clean engine: no objects, no saved prefs, time and input at rest.</summary>
		public static void Reset()
		{
			foreach (GameObject g in scene.ToArray())
				Object.Destroy(g);
			routines.Clear();
			invokes.Clear();
			ending.Clear();
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			Input.keysDown.Clear();
			Input.keysUp.Clear();
			Input.axes.Clear();
			Input.touches.Clear();
			Input.mouseHeld = false;
			Input.mousePosition = Vector3.zero;
			PlayerPrefs.prefs.Clear();
			Application.platform = default;
			Application.systemLanguage = default;
			Application.quitRequested = false;
			SceneManager.loadedScene = null;
			SceneManager.loading = false;
			Resources.loading.Clear();
			RemoteSettings.Reset();
			StartApp.StartAppWrapper.Reset();
		}
	}
}
