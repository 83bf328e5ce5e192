// Stand-in for the game engine's player (not the engine): the Host API (stand-in-only calls) and the per-frame player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class GuiItem
	{
		public string Kind;
		public string Text;
		public Rect Rect;
		public bool Disabled;
		public override string ToString() => Kind + " \"" + Text + "\" " + Rect + (Disabled ? " disabled" : "");
	}

	public static class Host
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static readonly Dictionary<long, (Collider, Collider)> touching = new Dictionary<long, (Collider, Collider)>();
		static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static int pendingScene = -1, frame;
		internal static bool held, lastHeld;
		internal static Vector2 pressPoint;
		static List<GuiItem> lastGui = new List<GuiItem>();

		public static Vector2 Pointer;
		public static bool PointerHeld;
		public static TextWriter Out = Console.Out;
		public static bool QuitRequested { get; internal set; }
		public static List<GuiItem> LastGui => lastGui;

		public static void Reset(string persistentDataPath)
		{
			foreach (GameObject go in all) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			all.Clear(); pendingDestroy.Clear(); coroutines.Clear(); scenes.Clear(); touching.Clear();
			pendingKeys.Clear(); keysDown.Clear();
			pendingScene = -1; frame = 0; held = lastHeld = false; Pointer = Vector2.zero; PointerHeld = false;
			lastGui = new List<GuiItem>();
			Time.now = 0; Time.timeScale = 1; Screen.width = 1280; Screen.height = 720;
			QualitySettings.SetQualityLevel(0); RenderSettings.skybox = null;
			Application.persistentDataPath = persistentDataPath;
			PlayerPrefs.Load();
			QuitRequested = false;
			SceneManager.active = 0;
		}

		public static void RegisterScene(int buildIndex, Action build) => scenes[buildIndex] = build;
		public static void LoadFirstScene(int buildIndex) { SceneManager.active = buildIndex; scenes[buildIndex](); }
		public static GameObject MakePrefab(string name) => new GameObject(name) { isPrefab = true };
		public static void PressKey(KeyCode key) => pendingKeys.Add(key);
		public static IEnumerable<GameObject> SceneObjects() => Live().ToList();

		internal static IEnumerable<GameObject> Live()
		{
			foreach (GameObject go in all.ToArray()) if (!go.destroyed && !go.InPrefab) yield return go;
		}
		static IEnumerable<MonoBehaviour> Behaviours()
		{
			foreach (GameObject go in Live())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb) yield return mb;
		}
		static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.awoken && b.gameObject.activeInHierarchy;

		public static void RunFrame()
		{
			// input
			lastHeld = held;
			held = PointerHeld;
			if (held && !lastHeld) pressPoint = Pointer;
			keysDown.Clear();
			keysDown.UnionWith(pendingKeys);
			pendingKeys.Clear();
			Input.mousePosition = new Vector3(Pointer.x, Screen.height - Pointer.y, 0);

			// Start (also for behaviours made by another Start this frame)
			for (int pass = 0; pass < 10; pass++)
			{
				var todo = Behaviours().Where(b => Runs(b) && !b.started).ToList();
				if (todo.Count == 0) break;
				foreach (MonoBehaviour b in todo)
				{
					if (!Runs(b) || b.started) continue;
					b.started = true;
					MethodInfo m = FindMethod(b.GetType(), "Start", 0);
					if (m != null && Call(b, m, null) is IEnumerator e && typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) StartCoroutine(b, e);
				}
			}
			Message("Update");
			StepCoroutines();
			Message("LateUpdate");
			// Trigger messages go out here, after Update and LateUpdate; Unity sends them in its
			// physics step, before Update.
			Triggers();

			GUI.BeginFrame();
			// Each behaviour's OnGUI runs once per frame here; Unity calls it once per GUI event,
			// several times a frame.
			foreach (MonoBehaviour b in Behaviours().ToList())
			{
				MethodInfo m = FindMethod(b.GetType(), "OnGUI", 0);
				if (m == null || !Runs(b) || !b.started) continue;
				GUI.ResetState();
				Call(b, m, null);
			}
			lastGui = GUI.items;

			// Time moves a fixed 1/30 second, times timeScale, per frame in this stub, where Unity
			// uses the measured frame time.
			Time.now += 1.0 / 30 * Time.timeScale;
			frame++;
			foreach (Object o in pendingDestroy.ToList()) DestroyNow(o);
			pendingDestroy.Clear();
			if (pendingScene >= 0)
			{
				int n = pendingScene;
				pendingScene = -1;
				foreach (GameObject go in Live().ToList())
					if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
				SceneManager.active = n;
				if (scenes.TryGetValue(n, out Action build)) build();
				else Debug.LogError("Scene " + n + " is not registered");
			}
		}

		static void Message(string name)
		{
			foreach (MonoBehaviour b in Behaviours().ToList())
			{
				MethodInfo m = FindMethod(b.GetType(), name, 0);
				if (m != null && Runs(b) && b.started) Call(b, m, null);
			}
		}

		internal static void Awake(MonoBehaviour b)
		{
			if (b.awoken) return;
			b.awoken = true;
			MethodInfo m = FindMethod(b.GetType(), "Awake", 0);
			if (m != null) Call(b, m, null);
		}

		internal static void WakeTree(GameObject go)
		{
			if (Cloner.depth > 0 || !go.activeInHierarchy || go.InPrefab || go.destroyed) return;
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb) Awake(mb);
			foreach (Transform ch in go.transform.children.ToArray()) WakeTree(ch.gameObject);
		}

		internal static MethodInfo FindMethod(Type type, string name, int paramCount)
		{
			var key = (type, name, paramCount);
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == paramCount && !m.IsGenericMethodDefinition);
			return methods[key] = found;
		}

		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
			catch (Exception e) { Report(e); }
			return null;
		}

		internal static void Report(Exception e)
		{
			string top = (e.StackTrace ?? "").Split('\n').Select(s => s.Trim()).FirstOrDefault(s => s.Length > 0) ?? "";
			Out.WriteLine("ERROR: " + e.GetType().Name + ": " + e.Message + (top.Length > 0 ? " " + top : ""));
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner };
			if (routine == null) { c.done = true; return c; }
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void StepCoroutines()
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				if (c.waitFor != null ? !c.waitFor.done : frame < c.readyFrame || Time.now < c.readyTime - 1e-5) continue;
				Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// Runs the coroutine to its next yield and notes what it waits for.
		static void Step(Coroutine c)
		{
			c.waitFor = null;
			while (c.stack.Count > 0)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e); c.done = true; return; }
				if (!more) { c.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				// Any yielded value other than WaitForSeconds or an unfinished Coroutine resumes
				// next frame here, while Unity resumes WaitForEndOfFrame at the end of the same
				// frame.
				c.readyFrame = frame + 1;
				c.readyTime = 0;
				if (y is WaitForSeconds w) c.readyTime = Time.now + w.seconds;
				else if (y is Coroutine other && !other.done) c.waitFor = other;
				return;
			}
			c.done = true;
		}

		static void Triggers()
		{
			var cols = new List<BoxCollider>();
			foreach (GameObject go in Live())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is BoxCollider b && b.enabled) cols.Add(b);
			var now = new Dictionary<long, (Collider, Collider)>();
			// Any two overlapping enabled box colliders under different roots fire here, with no
			// check of isTrigger or Rigidbody; Unity sends trigger messages only when one collider
			// is a trigger and one of the two has a Rigidbody.
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					BoxCollider a = cols[i], b = cols[j];
					if (a.transform.root == b.transform.root || !a.Overlaps(b)) continue;
					Collider lo = a.id < b.id ? a : b, hi = a.id < b.id ? b : a;
					now[((long)lo.id << 32) | (uint)hi.id] = (lo, hi);
				}
			foreach (var p in now)
				if (!touching.ContainsKey(p.Key)) { Trigger(p.Value.Item1, p.Value.Item2, "OnTriggerEnter"); Trigger(p.Value.Item2, p.Value.Item1, "OnTriggerEnter"); }
			foreach (var p in touching)
				if (!now.ContainsKey(p.Key)) { Trigger(p.Value.Item1, p.Value.Item2, "OnTriggerExit"); Trigger(p.Value.Item2, p.Value.Item1, "OnTriggerExit"); }
			touching.Clear();
			foreach (var p in now) touching[p.Key] = p.Value;
		}

		static void Trigger(Collider self, Collider other, string name)
		{
			if (self.destroyed || !self.gameObject.activeInHierarchy) return;
			foreach (Component c in self.gameObject.components.ToArray())
			{
				// Disabled behaviours get no trigger message in this stub; Unity sends trigger
				// messages to disabled MonoBehaviours too.
				if (!(c is MonoBehaviour mb) || !mb.enabled || !mb.awoken || mb.destroyed) continue;
				MethodInfo m = FindMethod(mb.GetType(), name, 1);
				if (m != null && m.GetParameters()[0].ParameterType.IsAssignableFrom(other.GetType())) Call(mb, m, new object[] { other });
			}
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				foreach (Transform ch in go.transform.children.ToArray()) DestroyNow(ch.gameObject);
				go.transform.SetParentRaw(null);
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
				all.Remove(go);
			}
			else if (o is Component c)
			{
				if (c is Transform) return;
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else o.destroyed = true;
		}
	}
}
