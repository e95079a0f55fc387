// Stand-in for the Unity engine (not Unity's code): the frame loop and the host's controls.
// Engine exists only in this stand-in: the host builds scenes, gives input and runs frames through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<float, Object>> destroys = new List<KeyValuePair<float, Object>>();
		internal static string levelToLoad;
		static bool loading;

		/// <summary>The objects of the scene, for the host to look at.</summary>
		public static GameObject[] Objects { get { return objects.Where(o => !o.destroyed).ToArray(); } }
		/// <summary>Builders of the scenes the code may load, by name; the host fills them.</summary>
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		/// <summary>Stands for the animator controller: a bool parameter and the state it leads to, first true one wins.</summary>
		public static List<KeyValuePair<string, string>> AnimatorStates = new List<KeyValuePair<string, string>>();
		/// <summary>Every text the GUI drew in the last frame, with its rect on screen (GUI coordinates).</summary>
		public static List<KeyValuePair<string, Rect>> GuiTexts = new List<KeyValuePair<string, Rect>>();
		/// <summary>Every line logged through Debug.</summary>
		public static List<string> Logs = new List<string>();

		// Input given by the host.
		internal static Vector3 mouse;
		internal static bool mouseHeld, mouseDown, mouseUp;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		public static List<Touch> Touches = new List<Touch>();
		public static Vector3 Acceleration;
		public static DeviceOrientation Orientation = DeviceOrientation.Portrait;
		public static float ScreenWidth = 480, ScreenHeight = 800, ScreenDpi = 160;
		public static ScreenOrientation ScreenOrientation = ScreenOrientation.Portrait;
		/// <summary>The device cameras WebCamTexture.devices lists.</summary>
		public static List<string> WebCams = new List<string>();
		/// <summary>Where PlayerPrefs.Save writes and where the prefs are read back at first use.</summary>
		public static string PrefsFile = System.IO.Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");

		public static void MoveMouse(float x, float y) { mouse = new Vector3(x, y, 0); }
		public static void PressMouse(float x, float y) { MoveMouse(x, y); mouseHeld = true; mouseDown = true; }
		public static void ReleaseMouse() { mouseHeld = false; mouseUp = true; }
		public static void PressKey(KeyCode k) { keys.Add(k); keysDown.Add(k); }
		public static void ReleaseKey(KeyCode k) { keys.Remove(k); keysUp.Add(k); }
		/// <summary>Feeds samples to the microphone, as if the device had just recorded them.</summary>
		public static void Speak(float[] samples) { Microphone.Write(samples); }

		/// <summary>A prefab: an object kept out of the scene, whose copies (Instantiate) are in it.</summary>
		public static GameObject Prefab(string name) { return new GameObject(name) { asset = true }; }

		/// <summary>An empty scene, time at 0, no input, no logs and empty PlayerPrefs in memory.</summary>
		public static void Reset()
		{
			Vacia();
			Scenes.Clear(); AnimatorStates.Clear(); GuiTexts.Clear(); Logs.Clear(); Touches.Clear(); WebCams.Clear();
			keys.Clear(); keysDown.Clear(); keysUp.Clear(); mouseHeld = mouseDown = mouseUp = false; mouse = Acceleration = Vector3.zero;
			Orientation = DeviceOrientation.Portrait;
			Time.time = Time.levelStart = 0;
			Application.loadedLevelName = "";
			PlayerPrefs.DeleteAll();
			Microphone.Clear();
		}

		/// <summary>Runs frames for the given game time.</summary>
		public static void Run(float seconds) { int n = (int)Math.Round(seconds / Time.deltaTime); for (int i = 0; i < n; i++) Frame(); }

		/// <summary>One frame: Start, FixedUpdate, OnMouseDown, Update, coroutines, OnPostRender (a camera's scripts), OnGUI, destroys, a level load.</summary>
		public static void Frame()
		{
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Live()) if (!b.started && b.enabledNow && !b.destroyed) { b.started = true; Invoke(b, "Start", null); }
			Call("FixedUpdate");
			if (mouseDown) MouseDownTarget();
			Call("Update");
			foreach (Coroutine c in coroutines.ToArray()) if (coroutines.Contains(c) && (c.waiting == null || c.waiting())) Step(c);
			foreach (MonoBehaviour b in Live())
			{
				Camera cam = b.GetComponent<Camera>();
				if (b.started && cam != null && cam.enabled) Invoke(b, "OnPostRender", null);
			}
			GuiTexts.Clear();
			Event.current = new Event { type = EventType.Repaint };
			Call("OnGUI");
			foreach (var d in destroys.ToArray())
				if (d.Key <= Time.time) { destroys.Remove(d); Kill(d.Value); }
			mouseDown = mouseUp = false; keysDown.Clear(); keysUp.Clear();
			if (levelToLoad != null) Load(levelToLoad);
		}

		/// <summary>Replaces the scene with the one Scenes builds; as in a scene load, Awake and OnEnable run once it is all built.</summary>
		public static void Load(string level)
		{
			Vacia();
			Application.loadedLevelName = level;
			Time.levelStart = Time.time;
			Action build;
			loading = true;
			try { if (Scenes.TryGetValue(level, out build)) build(); }
			finally { loading = false; }
			foreach (GameObject o in objects.ToArray()) Refresh(o);
		}

		/// <summary>Destroys every object, with its coroutines, pending destroys and a pending level load.</summary>
		static void Vacia()
		{
			foreach (GameObject o in objects.ToArray()) Kill(o);
			objects.Clear(); coroutines.Clear(); destroys.Clear(); levelToLoad = null;
		}

		static void Call(string method)
		{
			foreach (MonoBehaviour b in Live())
				if (b.started && b.enabledNow && !b.destroyed)
				{
					if (method == "OnGUI") GUI.BeginFrame();
					Invoke(b, method, null);
				}
		}

		static List<MonoBehaviour> Live()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject o in objects.ToArray())
				if (!o.destroyed && o.activeNow)
					foreach (Component c in o.components.ToArray())
						if (c is MonoBehaviour && ((MonoBehaviour)c).enabledNow && !c.destroyed) list.Add((MonoBehaviour)c);
			return list;
		}

		static void MouseDownTarget()
		{
			foreach (GUITexture g in objects.ToArray().SelectMany(o => o.components.OfType<GUITexture>()))
				if (!g.destroyed && g.HitTest(mouse)) { g.gameObject.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver); return; }
			RaycastHit hit;
			if (Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(mouse), out hit, float.PositiveInfinity))
				hit.transform.gameObject.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>Brings Awake, OnEnable and OnDisable up to date after an activation change.</summary>
		internal static void Refresh(GameObject o)
		{
			if (o.destroyed || loading) return;
			bool active = o.activeInHierarchy;
			o.activeNow = active;
			foreach (Component c in o.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed) continue;
				if (active && !b.awoken) { b.awoken = true; Invoke(b, "Awake", null); }
				bool on = active && b.enabled;
				if (on != b.enabledNow)
				{
					b.enabledNow = on;
					if (!on) coroutines.RemoveAll(r => r.owner == b);
					Invoke(b, on ? "OnEnable" : "OnDisable", null);
				}
			}
			foreach (Transform t in o.transform.children.ToArray()) Refresh(t.gameObject);
		}

		internal static void Kill(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform t in go.transform.children.ToArray()) Kill(t.gameObject);
				go.SetActive(false);
				foreach (Component c in go.components) c.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
			}
			else if (obj is Component)
			{
				MonoBehaviour b = obj as MonoBehaviour;
				if (b != null && b.enabledNow) { b.enabledNow = false; Invoke(b, "OnDisable", null); }
				((Component)obj).gameObject.components.Remove((Component)obj);
			}
			coroutines.RemoveAll(r => r.owner == obj || (go != null && r.owner.gameObject == go));
			obj.destroyed = true;
		}

		/// <summary>Calls a method by name, private ones too; false when the script has none.</summary>
		internal static bool Invoke(Component c, string method, object arg)
		{
			MethodInfo m = null;
			for (Type t = c.GetType(); t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == method && x.GetParameters().Length <= 1)
					.OrderByDescending(x => x.GetParameters().Length == (arg == null ? 0 : 1)).FirstOrDefault();
			if (m == null) return false;
			object[] args = m.GetParameters().Length == 0 ? new object[0] : new object[] { arg };
			object result;
			try { result = m.Invoke(c, args); }
			catch (TargetInvocationException e)
			{
				LogError(e.InnerException, " in " + c.GetType().Name + "." + method);
				return true;
			}
			if (result is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)result);
			return true;
		}

		/// <summary>A script's exception goes to the console, as Unity prints it, and the frame goes on.</summary>
		static void LogError(Exception e, string where)
		{
			Debug.LogError(e.GetType().Name + ": " + e.Message + where + "\n" + e.StackTrace);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			c.waiting = null;
			while (c.stack.Count > 0)
			{
				IEnumerator e = c.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { LogError(ex, ""); more = false; c.stack.Clear(); }
				if (!more) { if (c.stack.Count > 0) c.stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				if (y is WaitForSeconds) { float until = Time.time + ((WaitForSeconds)y).seconds; c.waiting = () => Time.time >= until; }
				else if (y is WWW) { WWW w = (WWW)y; c.waiting = () => w.isDone; }
				else if (y is Coroutine) { Coroutine other = (Coroutine)y; c.waiting = () => !coroutines.Contains(other); }
				return;
			}
			coroutines.Remove(c);
		}

		/// <summary>Copies an object with its components and children; references inside the copy point into the copy.</summary>
		internal static Object Clone(Object original)
		{
			GameObject source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, map);
			foreach (var pair in map.ToArray())
				if (pair.Value is Component && !(pair.Value is Transform))
					for (Type t = pair.Value.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						{
							Object v = f.GetValue(pair.Value) as Object;
							Object mapped;
							if (!ReferenceEquals(v, null) && map.TryGetValue(v, out mapped)) f.SetValue(pair.Value, mapped);
						}
			copy.name = source.name + "(Clone)";
			Refresh(copy);
			return original is GameObject ? (Object)copy : map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag };
			copy.activeSelfFlag = false;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			MethodInfo clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component n = (Component)clone.Invoke(c, null);
				n.gameObject = copy;
				MonoBehaviour b = n as MonoBehaviour;
				if (b != null) { b.awoken = b.started = b.enabledNow = false; }
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject cc = CopyTree(child.gameObject, map);
				cc.transform.parent = copy.transform;
				cc.transform.localPosition = child.localPosition;
				cc.transform.localRotation = child.localRotation;
				cc.activeSelfFlag = child.gameObject.activeSelfFlag;
			}
			copy.activeSelfFlag = source.activeSelfFlag;
			return copy;
		}
	}
}
