// Stand-in for the Unity engine (not Unity's code): the host side of the engine, used only by
// example/ and tests/. It holds the live objects, builds scenes, runs the frames (Start, FixedUpdate
// with physics, input, Update, coroutines, animation and sound, LateUpdate, destruction) and prints
// what a run does, with the game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		/// <summary>
		/// Every frame here lasts exactly 1/60 s of game time, unlike Unity, where frame length
		/// follows the real clock. FixedUpdate still steps by 0.02 s, so a 60-frame second runs 50
		/// fixed steps.
		/// </summary>
		const float FrameTime = 1f / 60f, FixedTime = 0.02f;

		static readonly List<GameObject> world = new List<GameObject>();
		static readonly List<Component> all = new List<Component>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int loading;
		static float fixedTime;
		static AsyncOperation pending;
		static string pendingScene;

		/// <summary>The scenes Application.LoadLevelAsync can load, each built by the host.</summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		/// <summary>The assets Resources.Load finds by path.</summary>
		public static readonly Dictionary<string, Object> Resources = new Dictionary<string, Object>();
		/// <summary>Every line the run printed.</summary>
		public static readonly List<string> Lines = new List<string>();
		/// <summary>The touches of the next frame.</summary>
		public static Touch[] Touches = new Touch[0];
		public static bool Quiet;
		public static string DataPath = System.IO.Path.Combine(
			Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "Planets");
		static int FrameCount;

		public static void Print(string text)
		{
			string line = string.Format("[{0,6:F2}] {1}", Time.time, text);
			Lines.Add(line);
			if (!Quiet) Console.WriteLine(line);
		}

		/// <summary>Forgets every object and starts the clock again.</summary>
		public static void Reset()
		{
			foreach (GameObject go in world.ToArray()) Kill(go);
			world.Clear(); all.Clear(); routines.Clear(); doomed.Clear();
			Scenes.Clear(); Resources.Clear(); Lines.Clear();
			Touches = new Touch[0];
			Input.Set(Touches);
			pending = null;
			Time.time = 0; fixedTime = 0; FrameCount = 0;
			RenderSettings.ambientLight = Color.white;
			Physics.Clear();
		}

		/// <summary>Marks a built object as an asset (a prefab): out of the scene, never sent messages.</summary>
		public static GameObject Asset(GameObject go)
		{
			foreach (GameObject g in Tree(go))
			{
				g.asset = true;
				world.Remove(g);
				foreach (Component c in g.components) all.Remove(c);
			}
			return go;
		}

		/// <summary>Builds a scene whole, as a scene load does: no Awake runs until all of it stands.</summary>
		public static void Load(Action build)
		{
			foreach (GameObject go in world.ToArray())
				if (go.transform.parent == null && !go.keep) Kill(go);
			Purge();
			loading++;
			try { build(); }
			finally { loading--; }
			foreach (GameObject go in world.ToArray()) if (go.activeInHierarchy) Wake(go);
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void Frame()
		{
			FrameCount++;
			float now = Time.time + FrameTime;
			Input.Set(Touches);
			Starts();
			while (fixedTime + FixedTime <= now + 1e-4f)
			{
				fixedTime += FixedTime;
				Time.time = fixedTime;
				Time.deltaTime = FixedTime;
				Send("FixedUpdate");
				Physics.Step(FixedTime);
			}
			Time.time = now;
			Time.deltaTime = FrameTime;
			MouseEvents();
			Starts();
			Send("Update");
			Resume();
			foreach (Component c in Active()) c.Tick(FrameTime);
			Send("LateUpdate");
			Sweep();
			if (pending != null) Advance();
		}

		// ---- objects ----

		internal static IEnumerable<GameObject> Live() { return world.FindAll(g => !g.destroyed); }

		internal static void Register(GameObject go) { world.Add(go); }

		internal static void Added(Component c)
		{
			all.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && loading == 0 && c.gameObject.activeInHierarchy) Wake(b);
		}

		static IEnumerable<Component> Active()
		{
			foreach (Component c in all.ToArray())
				if (!c.destroyed && c.gameObject.activeInHierarchy) yield return c;
		}

		static List<GameObject> Tree(GameObject go)
		{
			List<GameObject> list = new List<GameObject> { go };
			for (int i = 0; i < list.Count; i++)
				foreach (Transform t in list[i].transform.children) list.Add(t.gameObject);
			return list;
		}

		static void Wake(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.awoken && go.activeInHierarchy) Wake(b);
			}
		}

		static void Wake(MonoBehaviour b)
		{
			b.awoken = true;
			Call(b, "Awake");
			if (!b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
		}

		internal static List<GameObject> ActiveSet(GameObject go) { return Tree(go).FindAll(g => g.activeInHierarchy); }

		/// <summary>Sends OnEnable (Awake first, once) or OnDisable to what the change turned on or off.</summary>
		internal static void ActiveChanged(GameObject go, List<GameObject> before)
		{
			if (loading > 0 || go.asset) return;
			List<GameObject> after = ActiveSet(go);
			foreach (GameObject g in Tree(go))
			{
				bool on = after.Contains(g);
				if (on == before.Contains(g)) continue;
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || b.destroyed) continue;
					if (on)
					{
						if (!b.awoken) Wake(b);
						else Call(b, "OnEnable");
					}
					else
					{
						if (b.awoken) Call(b, "OnDisable");
						b.StopAllCoroutines();
					}
				}
			}
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<GameObject> made = new List<GameObject>();
			GameObject copy = Copy(source, null, map, made);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component) ((Component)pair.Value).Cloned((Component)pair.Key);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position ?? source.transform.position;
			copy.transform.localRotation = rotation ?? source.transform.rotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (GameObject go in made)
			{
				world.Add(go);
				all.AddRange(go.components);
			}
			if (loading == 0)
				foreach (GameObject go in made) if (go.activeInHierarchy) Wake(go);
			return original is GameObject ? copy : map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map, List<GameObject> made)
		{
			GameObject go = new GameObject(source.name, true);
			go.tag = source.tag;
			go.layer = source.layer;
			go.self = source.self;
			map[source] = go;
			made.Add(go);
			foreach (Component c in source.components)
			{
				if (c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = go;
				go.components.Add(n);
				map[c] = n;
			}
			if (parent != null) go.transform.Attach(parent);
			foreach (Transform child in source.transform.children.ToArray())
				if (!child.destroyed) Copy(child.gameObject, go.transform, map, made);
			return go;
		}

		// The engine's own components copy every field; a script copies what Unity serializes of
		// it here: its public fields.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				bool engine = t.Namespace == "UnityEngine";
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Unlike Unity's Instantiate, a private script field marked [SerializeField]
					// is skipped here. A List or plain-class field is also handed over as the same
					// reference, whereas in Unity the copy gets its own instance with its Object
					// references remapped. Only arrays are copied and remapped here.
					if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly) continue;
					if (!engine && !f.IsPublic) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if ((object)o != null) { Object n; return map.TryGetValue(o, out n) ? n : o; }
			Array a = value as Array;
			if (a == null) return value;
			Array copy = (Array)a.Clone();
			if (typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
			return copy;
		}

		internal static void Destroy(Object obj, float delay)
		{
			doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void Sweep()
		{
			foreach (KeyValuePair<Object, float> d in doomed.ToArray())
			{
				if (d.Value > Time.time + 1e-4f) continue;
				doomed.Remove(d);
				if (d.Key is GameObject) Kill((GameObject)d.Key);
				else if (!d.Key.destroyed) Kill((Component)d.Key);
			}
			Purge();
		}

		// Drops what has been destroyed or has ended from the live lists.
		static void Purge()
		{
			all.RemoveAll(c => c.destroyed);
			world.RemoveAll(g => g.destroyed);
			routines.RemoveAll(r => r.done);
		}

		static void Kill(GameObject go)
		{
			if (go.destroyed) return;
			List<GameObject> tree = Tree(go);
			foreach (GameObject g in tree)
				foreach (Component c in g.components.ToArray()) Kill(c);
			foreach (GameObject g in tree) g.destroyed = true;
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
		}

		static void Kill(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b.awoken && !c.destroyed)
			{
				if (c.gameObject.activeInHierarchy) Call(b, "OnDisable");
				Call(b, "OnDestroy");
				b.StopAllCoroutines();
			}
			c.destroyed = true;
		}

		// ---- messages ----

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (c.Name == name && c.GetParameters().Length <= 1) { m = c; break; }
			methods[key] = m;
			return m;
		}

		internal static void Call(MonoBehaviour b, string message, object arg = null)
		{
			MethodInfo m = FindMethod(b.GetType(), message);
			if (m == null) return;
			try
			{
				object r = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
				if (r is IEnumerator) b.StartCoroutine((IEnumerator)r);
			}
			catch (TargetInvocationException e)
			{
				Print("exception in " + b.GetType().Name + "." + message + ": " + e.InnerException);
			}
		}

		/// <summary>Sends a message to the scripts of one object, as Unity's physics and input do.</summary>
		internal static void SendTo(GameObject go, string message, object arg)
		{
			if (go.destroyed) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.awoken && !b.destroyed && go.activeInHierarchy) Call(b, message, arg);
			}
		}

		static void Send(string message)
		{
			foreach (Component c in Active())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.started && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, message);
			}
		}

		static void Starts()
		{
			foreach (Component c in Active())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.started || !b.awoken) continue;
				b.started = true;
				Call(b, "Start");
			}
		}

		/// <summary>
		/// Only OnMouseDown is sent, and only when the first touch of the frame is in its Began
		/// phase and a main camera exists. Unity also sends OnMouseUp, OnMouseDrag, OnMouseEnter
		/// and the rest.
		/// </summary>
		static void MouseEvents()
		{
			if (Input.touchCount == 0 || Input.GetTouch(0).phase != TouchPhase.Began || Camera.main == null) return;
			RaycastHit hit;
			if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.GetTouch(0).position), out hit))
				SendTo(hit.collider.gameObject, "OnMouseDown", null);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine(owner, routine);
			if (owner.destroyed || !owner.gameObject.activeInHierarchy)
			{
				Print("coroutine not started: " + owner.name + " is inactive");
				co.done = true;
				return co;
			}
			owner.routines.Add(co);
			routines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			co.frame = FrameCount;
			co.wakeAt = -1; co.op = null; co.other = null;
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Print("exception in coroutine of " + co.owner.GetType().Name + ": " + e);
					more = false;
					co.stack.Clear();
				}
				if (!more)
				{
					if (co.stack.Count > 0) co.stack.Pop();
					if (co.stack.Count == 0) { co.done = true; co.owner.routines.Remove(co); }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				if (y is WaitForSeconds) co.wakeAt = Time.time + ((WaitForSeconds)y).seconds;
				else if (y is AsyncOperation) co.op = (AsyncOperation)y;
				else if (y is Coroutine) co.other = (Coroutine)y;
				return;
			}
		}

		static void Resume()
		{
			foreach (Coroutine co in routines.ToArray())
			{
				if (co.done || co.frame == FrameCount) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
				if (co.wakeAt >= 0 && Time.time + 1e-4f < co.wakeAt) continue;
				if (co.op != null && !co.op.isDone) continue;
				if (co.other != null && !co.other.done) continue;
				Step(co);
			}
		}

		// ---- scene loading ----

		internal static AsyncOperation LoadLevelAsync(string scene)
		{
			AsyncOperation op = new AsyncOperation();
			if (!Scenes.ContainsKey(scene))
			{
				Print("scene '" + scene + "' couldn't be loaded: no such scene");
				return op;
			}
			pending = op;
			pendingScene = scene;
			return op;
		}

		/// <summary>
		/// Progress climbs 0.3 a frame, capped at 0.9, and the scene is built on the frame after it
		/// reaches 0.9. A call made during frame k therefore finishes at the end of frame k+3.
		/// Unity's timing instead depends on how long the load really takes.
		/// </summary>
		static void Advance()
		{
			if (pending.progress < 0.9f) { pending.progress = Math.Min(0.9f, pending.progress + 0.3f); return; }
			AsyncOperation op = pending;
			pending = null;
			Print("scene " + pendingScene);
			Load(Scenes[pendingScene]);
			op.progress = 1;
			op.isDone = true;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal int frame;
		internal float wakeAt = -1;
		internal AsyncOperation op;
		internal Coroutine other;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}
}
