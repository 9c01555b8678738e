// Stand-in for the Unity engine (not Unity itself): Object, GameObject, Component, Behaviour,
// MonoBehaviour, ScriptableObject and the inspector attributes, with only what the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Host")]
[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ob ? this == ob : (o == null && !this); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		// Copies a GameObject with its children and its components' fields; the copy is live.
		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be copied in this stub: any other Object, such as a component,
			// fails the cast. Unity's Instantiate also clones a component, together with its whole
			// GameObject.
			return Engine.Clone((GameObject)original);
		}

		// Acts at the end of the frame.
		public static void Destroy(Object obj)
		{
			if (obj) Engine.destroyQueue.Add(obj);
		}
	}

	public class ScriptableObject : Object { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type t) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public class Header : Attribute { public Header(string header) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public class Space : Attribute { public Space(float height) { } }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";
		public int layer;
		internal bool inScene;

		/// <summary>
		/// The constructor is internal here, while Unity's GameObject(string) is public. The host
		/// and test assemblies reach it through InternalsVisibleTo.
		/// </summary>
		internal GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			inScene = true;
			Engine.objects.Add(this);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			if (!inScene || Engine.building) { active = value; return; }
			MonoBehaviour[] scripts = transform.GetComponentsInChildren<MonoBehaviour>();
			bool[] wasActive = scripts.Select(m => m.gameObject.activeInHierarchy).ToArray();
			active = value;
			Engine.ActiveChanged(scripts, wasActive);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components) if (c is T t && c) return t;
			return null;
		}

		public T GetComponentInChildren<T>() where T : class { return transform.GetComponentInChildren<T>(); }

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(string className)
		{
			Type t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(x => x != null);
			return AddComponent(t);
		}

		Component AddComponent(Type t)
		{
			Component c = (Component)Activator.CreateInstance(t);
			Attach(c);
			if (c is MonoBehaviour mb && inScene && activeInHierarchy && !Engine.building) Engine.Wake(mb);
			return c;
		}

		// Calls the method by name on every script of this object (0 or 1 argument).
		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && mb) received |= Engine.Call(mb, methodName, value);
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
		}

		// Active scene objects only; a path with '/' walks down from a root-level name.
		public static GameObject Find(string name)
		{
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (!go || !go.activeInHierarchy || go.name != parts[0]) continue;
				if (parts.Length == 1) return go;
				Transform t = go.transform.Find(string.Join("/", parts.Skip(1)));
				if (t && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

		/// <summary>
		/// This stub searches inactive children too, and so does GetComponentsInChildren below;
		/// only destroyed components are left out. Unity's versions without an includeInactive
		/// argument skip inactive objects.
		/// </summary>
		public T GetComponentInChildren<T>() where T : class
		{
			T own = GetComponent<T>();
			if (own != null) return own;
			foreach (Transform child in transform.children)
			{
				T found = child.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> all = new List<T>();
			Collect(transform, all);
			return all.ToArray();
		}

		static void Collect<T>(Transform t, List<T> all) where T : class
		{
			foreach (Component c in t.gameObject.components) if (c is T x && c) all.Add(x);
			foreach (Transform child in t.children) Collect(child, all);
		}

		public T GetComponentInParent<T>() where T : class
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.GetComponent<T>();
				if (found != null) return found;
			}
			return null;
		}

		public void SendMessage(string methodName) { gameObject.SendMessage(methodName, null); }

		public AudioSource audio { get { return gameObject.audio; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (this is MonoBehaviour mb && gameObject != null && gameObject.inScene && gameObject.activeInHierarchy && mb.awoken)
					Engine.Call(mb, value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		// Uses scaled time: timeScale 0 holds it.
		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, at = Time.time + time });
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartRoutine(this, routine);
		}
	}
}
