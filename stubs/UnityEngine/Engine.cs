// The stand-in's own entry (not part of Unity's API): the frame loop that the host drives. It holds
// the scene's objects and runs Awake, OnEnable, Start, Update, LateUpdate, OnGUI, Invoke,
// coroutines, end-of-frame Destroy and scene loads as the Unity player does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation { public MonoBehaviour target; public string method; public float at; }
		class Routine { public MonoBehaviour owner; public IEnumerator body; public object waiting; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Invocation> invokes = new List<Invocation>();
		static List<Routine> routines = new List<Routine>();
		internal static bool building;
		internal static string pendingLevel;
		internal static string dataPath = "save";
		internal static SystemLanguage language = SystemLanguage.English;

		// Builds the named scene's objects; set by the host.
		public static Action<string> sceneBuilder;
		// Every printed line; Output prints it too.
		public static List<string> log = new List<string>();
		public static Action<string> Output = Console.WriteLine;
		// Exceptions thrown by scripts, logged and passed over as Unity does.
		public static List<string> errors = new List<string>();
		// URL prefixes the fetches are pointed at instead (a setting).
		public static Dictionary<string, string> urlMap = new Dictionary<string, string>();
		public static bool quitting;

		// Starts a fresh player: PlayerPrefs are read from dataPath.
		public static void Start(string persistentDataPath, SystemLanguage systemLanguage)
		{
			Unload();
			dataPath = persistentDataPath;
			language = systemLanguage;
			PlayerPrefs.Load();
			Time.time = 0; Time.frameCount = 0; Time.timeScale = 1f;
			Input.button = Input.wasButton = Input.keyUp = false;
			quitting = false;
			pendingLevel = null;
		}

		internal static void Print(string line)
		{
			log.Add(line);
			Output(line);
		}

		internal static string MapUrl(string url)
		{
			foreach (KeyValuePair<string, string> m in urlMap)
				if (url.StartsWith(m.Key)) return m.Value + url.Substring(m.Key.Length);
			return url;
		}

		public static GameObject[] Objects { get { return objects.Where(o => o).ToArray(); } }

		// Takes an object and its children out of the scene: not found, not updated.
		public static void MakePrefab(GameObject go)
		{
			go.inScene = false;
			objects.Remove(go);
			foreach (Transform t in go.transform.children) MakePrefab(t.gameObject);
		}

		static void Unload()
		{
			List<MonoBehaviour> all = Behaviours().Where(mb => mb.awoken).ToList();
			foreach (MonoBehaviour mb in all) if (Live(mb)) Call(mb, "OnDisable", null);
			foreach (MonoBehaviour mb in all) Call(mb, "OnDestroy", null);
			foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			objects.Clear();
			invokes.Clear();
			routines.Clear();
			destroyQueue.Clear();
		}

		// Tears the scene down (OnDisable, OnDestroy) and builds the named one: Awake on all, then
		// OnEnable, then Start before the first Update.
		public static void LoadScene(string name)
		{
			Unload();
			Application.loadedLevelName = name;
			Print("== scene " + name + " ==");
			building = true;
			try { sceneBuilder(name); }
			finally { building = false; }
			List<MonoBehaviour> live = Behaviours().ToList();
			foreach (MonoBehaviour mb in live) if (!mb.awoken && mb.gameObject.activeInHierarchy) { mb.awoken = true; Call(mb, "Awake", null); }
			foreach (MonoBehaviour mb in live) if (mb && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable", null);
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb && mb) yield return mb;
		}

		static bool Live(MonoBehaviour mb) { return mb && mb.enabled && mb.gameObject && mb.gameObject.activeInHierarchy; }

		internal static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake", null); }
			if (Live(mb)) Call(mb, "OnEnable", null);
		}

		// Scripts whose object came into the active hierarchy wake; those that left it are disabled.
		internal static void ActiveChanged(MonoBehaviour[] scripts, bool[] wasActive)
		{
			for (int i = 0; i < scripts.Length; i++)
			{
				bool now = scripts[i].gameObject.activeInHierarchy;
				if (now && !wasActive[i]) Wake(scripts[i]);
				else if (!now && wasActive[i] && scripts[i].enabled && scripts[i].awoken) Call(scripts[i], "OnDisable", null);
			}
		}

		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(original, null, map);
			foreach (Object o in map.Values)
			{
				if (!(o is Component c) || c is Transform) continue;
				foreach (FieldInfo f in Fields(c.GetType()))
				{
					object v = f.GetValue(c);
					if (v is Object ov && map.TryGetValue(ov, out Object mapped)) f.SetValue(c, mapped);
				}
			}
			if (!building)
				foreach (MonoBehaviour mb in copy.transform.GetComponentsInChildren<MonoBehaviour>())
					if (mb.gameObject.activeInHierarchy) Wake(mb);
			return copy;
		}

		static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.components)
			{
				if (!c || c is Transform) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType());
				// Every instance field is copied here, private and non-serialized ones included,
				// and lists and other reference values stay shared with the original; Unity's
				// Instantiate copies only serialized fields, gives the copy its own lists, and
				// leaves the other fields as a new object has them.
				foreach (FieldInfo f in Fields(c.GetType())) f.SetValue(nc, f.GetValue(c));
				if (c is Renderer r) ((Renderer)nc).material = new Material { mainTexture = r.material.mainTexture, name = r.material.name };
				if (c is Animator a) ((Animator)nc).parameters = new Dictionary<string, object>(a.parameters);
				if (c is Behaviour b) ((Behaviour)nc).enabled = b.enabled;
				go.Attach(nc);
				map[c] = nc;
			}
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			go.transform.SetParentLocal(parent);
			go.SetActive(src.activeSelf);
			foreach (Transform child in src.transform.children.ToArray()) Copy(child.gameObject, go.transform, map);
			return go;
		}

		static IEnumerable<FieldInfo> Fields(Type t)
		{
			for (; t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.Name != "awoken" && f.Name != "started" && f.Name != "isEnabled" && !f.Name.Contains("k__BackingField")) yield return f;
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		static MethodInfo Method(Type t, string name)
		{
			if (methods.TryGetValue((t, name), out MethodInfo m)) return m;
			for (Type x = t; x != null && m == null; x = x.BaseType)
				m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length <= 1);
			methods[(t, name)] = m;
			return m;
		}

		// Calls a script's method by name (0 or 1 argument); an IEnumerator result runs as a coroutine.
		internal static bool Call(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = Method(mb.GetType(), name);
			if (m == null) return false;
			try
			{
				object[] args = m.GetParameters().Length == 1 ? new[] { arg } : null;
				object result = m.Invoke(mb, args);
				if (result is IEnumerator routine) StartRoutine(mb, routine);
			}
			catch (TargetInvocationException e)
			{
				Exception inner = e.InnerException;
				string line = inner.GetType().Name + ": " + inner.Message + " (" + mb.GetType().Name + "." + name + ")\n" + inner.StackTrace;
				errors.Add(line);
				Print(line);
			}
			return true;
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			try
			{
				if (r.body.MoveNext()) r.waiting = r.body.Current;
				else routines.Remove(r);
			}
			catch (Exception e)
			{
				routines.Remove(r);
				errors.Add(e.ToString());
				Print(e.ToString());
			}
		}

		static void RunRoutines(bool endOfFrame)
		{
			foreach (Routine r in routines.ToArray())
			{
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
				// Any other yielded object resumes on the next frame, so a script waiting on
				// something else does not wait here the way it would in Unity.
				if ((r.waiting is WaitForEndOfFrame) != endOfFrame) continue;
				if (r.waiting is WWW w && !w.isDone) continue;
				Step(r);
			}
		}

		// The host's input for the next frame.
		public static void SetPointer(bool pressed, Vector3 screenPosition)
		{
			Input.button = pressed;
			Input.mousePosition = screenPosition;
		}
		public static void ReleaseKey() { Input.keyUp = true; }
		public static void ClickGui(string label) { GUI.clicked = label; }
		public static string[] GuiButtons { get { return GUI.drawn.ToArray(); } }

		public static void Frame()
		{
			// Each frame advances game time by exactly 1/60 s times timeScale, however long the
			// frame takes to run, whereas Unity measures the real time between frames.
			const float step = 1f / 60f;
			Time.frameCount++;
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			GUI.drawn.Clear();

			foreach (MonoBehaviour mb in Behaviours().ToArray())
				if (!mb.started && Live(mb)) { mb.started = true; Call(mb, "Start", null); }
			foreach (MonoBehaviour mb in Behaviours().ToArray())
				if (mb.started && Live(mb)) Call(mb, "Update", null);

			foreach (Invocation inv in invokes.OrderBy(i => i.at).ToArray())
			{
				if (!inv.target) { invokes.Remove(inv); continue; }
				if (inv.at > Time.time) continue;
				invokes.Remove(inv);
				Call(inv.target, inv.method, null);
			}
			RunRoutines(false);

			foreach (MonoBehaviour mb in Behaviours().ToArray())
				if (mb.started && Live(mb)) Call(mb, "LateUpdate", null);
			// OnGUI runs once per frame here, with no separate event passes; Unity calls it for
			// each GUI event, layout and repaint among them.
			foreach (MonoBehaviour mb in Behaviours().ToArray())
				if (Live(mb)) Call(mb, "OnGUI", null);
			RunRoutines(true);
			GUI.clicked = null;

			foreach (Object o in destroyQueue.ToArray()) Kill(o);
			destroyQueue.Clear();

			Input.wasButton = Input.button;
			Input.keyUp = false;

			if (pendingLevel != null && !quitting)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadScene(level);
			}
		}

		static void Kill(Object o)
		{
			if (!o) return;
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
				foreach (Component c in go.components.ToArray()) Kill(c);
				go.destroyed = true;
				go.transform.SetParentLocal(null);
				objects.Remove(go);
			}
			else if (o is Component c)
			{
				if (c is MonoBehaviour mb && mb.awoken)
				{
					if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable", null);
					Call(mb, "OnDestroy", null);
				}
				if (!(c is Transform)) c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else o.destroyed = true;
		}

		// OnApplicationPause on every script.
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in Behaviours().ToArray()) Call(mb, "OnApplicationPause", paused);
		}

		internal static void Quit()
		{
			if (quitting) return;
			foreach (MonoBehaviour mb in Behaviours().ToArray()) Call(mb, "OnApplicationQuit", null);
			Unload();
			quitting = true;
			Print("== quit ==");
		}
	}
}
