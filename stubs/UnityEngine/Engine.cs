// Stand-in for Unity 4's player loop: the scene's objects, the lifecycle calls, messages by reflection,
// Invoke and coroutines, Instantiate and Destroy, and level loads. Not Unity's code; the engine is not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal bool done;
		internal float wakeTime;
		internal bool waitFixed;
		internal Coroutine waitFor;
		internal WWW waitWWW;
	}

	internal class Invocation { public MonoBehaviour owner; public string method; public float time; public float repeat; }

	internal static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();
		internal static string pendingLevel;
		internal static float fixedAccumulator;

		internal static void Reset()
		{
			objects.Clear(); invokes.Clear(); coroutines.Clear(); doomed.Clear();
			pendingLevel = null; fixedAccumulator = 0f;
		}

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static List<GameObject> SceneObjects() { return objects.FindAll(g => g.inScene); }

		internal static void Collect(GameObject root, List<GameObject> into)
		{
			into.Add(root);
			foreach (Transform c in root.transform.children) Collect(c.gameObject, into);
		}

		internal static GameObject Find(string path)
		{
			if (path.Contains("/"))
			{
				string[] parts = path.TrimStart('/').Split('/');
				foreach (GameObject g in SceneObjects())
					if (g.transform.parent == null && g.name == parts[0] && g.activeInHierarchy)
					{
						Transform t = g.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				return null;
			}
			return SceneObjects().Find(g => g.name == path && g.activeInHierarchy);
		}

		// --- lifecycle

		internal static void Awaken(Component c, bool withEnable)
		{
			if (c.awoken) return;
			c.awoken = true;
			Call(c, "Awake");
			if (withEnable && c is Behaviour && ((Behaviour)c).enabled && !c.destroyed) Call(c, "OnEnable");
		}

		internal static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c.destroyed) continue;
				if (!c.awoken) Awaken(c, true);
				else if (c is Behaviour && ((Behaviour)c).enabled) Call(c, "OnEnable");
			}
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c.awoken && c is Behaviour && ((Behaviour)c).enabled) Call(c, "OnDisable");
			coroutines.ForEach(r => { if (r.owner != null && r.owner.go == go) r.done = true; });
		}

		static bool Live(Component c)
		{
			return !c.destroyed && c.go.inScene && c.go.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).enabled);
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in objects.ToArray())
				if (g.inScene && g.activeInHierarchy)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour && c.awoken && ((MonoBehaviour)c).enabled && !c.destroyed) list.Add((MonoBehaviour)c);
			return list;
		}

		internal static void RunStarts()
		{
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && Live(b))
				{
					b.started = true;
					object r = Call(b, "Start");
					if (r is IEnumerator) StartCoroutine(b, (IEnumerator)r, "Start");
				}
		}

		internal static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && Live(b)) Call(b, message);
		}

		// --- messages

		static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo[] found;
			if (methodCache.TryGetValue(key, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition())) list.Add(m);
			found = list.ToArray();
			methodCache[key] = found;
			return found;
		}

		internal static bool HasMethod(Component c, string name) { return Methods(c.GetType(), name).Length > 0; }

		// Calls a method by name as Unity's messages do; returns its result (an IEnumerator for coroutines).
		internal static object Call(Component c, string name) { return Invoke(c, name, null, false); }

		internal static object Invoke(Component c, string name, object value, bool hasValue)
		{
			MethodInfo[] ms = Methods(c.GetType(), name);
			if (ms.Length == 0) return null;
			MethodInfo m = Array.Find(ms, x => x.GetParameters().Length == 1 && value != null && x.GetParameters()[0].ParameterType.IsInstanceOfType(value))
				?? Array.Find(ms, x => x.GetParameters().Length == (hasValue ? 1 : 0))
				?? ms[0];
			object[] args = new object[0];
			if (m.GetParameters().Length == 1)
			{
				Type pt = m.GetParameters()[0].ParameterType;
				if (value == null) args = new object[] { pt.IsValueType ? Activator.CreateInstance(pt) : null };
				else if (pt.IsInstanceOfType(value)) args = new object[] { value };
				else
				{
					Debug.LogError("Failed to call function " + name + " of class " + c.GetType().Name + "\nCalling function " + name + " with no parameters but the function requires 1 of type " + pt.Name + " (got " + value.GetType().Name + ")");
					return null;
				}
			}
			try { return m.Invoke(c, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
		}

		internal static bool Deliver(GameObject go, string name, object value)
		{
			if (go.destroyed || !go.activeInHierarchy) return false;
			bool got = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed || !HasMethod(c, name)) continue;
				got = true;
				object r = Invoke(c, name, value, value != null);
				if (r is IEnumerator) StartCoroutine((MonoBehaviour)c, (IEnumerator)r, name);
			}
			return got;
		}

		internal static void Require(bool got, GameObject go, string name, SendMessageOptions options)
		{
			if (!got && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
		}

		// --- Invoke and coroutines

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
		{
			invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + delay, repeat = repeat });
		}

		internal static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (!invokes.Contains(i)) continue;
				if (!i.owner) { invokes.Remove(i); continue; }
				if (Time.time < i.time || !i.owner.go.activeInHierarchy) continue;
				if (i.repeat > 0f) i.time += i.repeat; else invokes.Remove(i);
				Call(i.owner, i.method);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, method = method };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more) { c.done = true; return; }
			object y = c.routine.Current;
			c.waitFixed = false; c.waitFor = null; c.waitWWW = null; c.wakeTime = 0f;
			// WaitForEndOfFrame, null and any other yielded value set no wait, so the routine
			// steps again at the next RunCoroutines(false): one started during Update resumes in
			// that same frame's pass. In Unity, null resumes on the next frame and
			// WaitForEndOfFrame after the frame is rendered.
			if (y is WaitForSeconds) c.wakeTime = Time.time + ((WaitForSeconds)y).seconds;
			else if (y is WaitForFixedUpdate) c.waitFixed = true;
			else if (y is Coroutine) c.waitFor = (Coroutine)y;
			else if (y is WWW) c.waitWWW = (WWW)y;
			else if (y is IEnumerator) c.waitFor = StartCoroutine(c.owner, (IEnumerator)y, null);
		}

		internal static void RunCoroutines(bool fixedStep)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || !c.owner || !c.owner.go.activeInHierarchy) { c.done = c.done || !c.owner; continue; }
				if (c.waitFixed != fixedStep) continue;
				if (c.waitFor != null && !c.waitFor.done) continue;
				if (c.waitWWW != null && !c.waitWWW.isDone) continue;
				if (Time.time < c.wakeTime) continue;
				Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// --- destroy

		internal static void ScheduleDestroy(Object obj, float t)
		{
			doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void RunDestroys()
		{
			foreach (KeyValuePair<Object, float> d in doomed.ToArray())
				if (Time.time >= d.Value) { doomed.Remove(d); DestroyNow(d.Key); }
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject)
			{
				GameObject go = (GameObject)obj;
				List<GameObject> all = new List<GameObject>();
				Collect(go, all);
				bool wasActive = go.inScene && go.activeInHierarchy;
				foreach (GameObject g in all)
				{
					if (wasActive && g.activeInHierarchy) Deactivate(g);
				}
				foreach (GameObject g in all)
				{
					foreach (Component c in g.components.ToArray())
						if (c.awoken && g.inScene) Call(c, "OnDestroy");
				}
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				go.transform.parentT = null;
				foreach (GameObject g in all)
				{
					g.destroyed = true;
					foreach (Component c in g.components) c.destroyed = true;
					objects.Remove(g);
				}
			}
			else if (obj is Component)
			{
				Component c = (Component)obj;
				// Destroying a Transform does nothing here and logs nothing; Unity refuses it with
				// an error that tells the caller to destroy the GameObject instead.
				if (c is Transform) return;
				if (c.awoken && c.go.inScene && c.go.activeInHierarchy && c is Behaviour && ((Behaviour)c).enabled) Call(c, "OnDisable");
				if (c.awoken && c.go.inScene) Call(c, "OnDestroy");
				c.destroyed = true;
				c.go.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		// --- Instantiate

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			// Instantiating anything that is neither a GameObject nor a Component, such as a
			// material or a ScriptableObject, gives back the same object here; Unity's Instantiate
			// returns a new copy of it.
			if (src == null) return original;
			Dictionary<object, object> map = new Dictionary<object, object>();
			List<GameObject> all = new List<GameObject>();
			Collect(src, all);
			foreach (GameObject g in all)
			{
				GameObject copy = new GameObject(g == src ? g.name + "(Clone)" : g.name);
				objects.Remove(copy);
				copy.activeSelfValue = g.activeSelfValue;
				copy.tag = g.tag; copy.layer = g.layer;
				copy.isAsset = true;
				map[g] = copy;
				map[g.transform] = copy.transform;
				foreach (Component c in g.components)
				{
					if (c is Transform || c.destroyed) continue;
					Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
					cc.go = copy;
					copy.components.Add(cc);
					map[c] = cc;
				}
			}
			foreach (GameObject g in all)
			{
				GameObject copy = (GameObject)map[g];
				if (g != src) copy.transform.SetParent(((GameObject)map[g.transform.parent.gameObject]).transform, false);
				copy.transform.localPositionValue = g.transform.localPositionValue;
				copy.transform.localRotationValue = g.transform.localRotationValue;
				copy.transform.localScaleValue = g.transform.localScaleValue;
				foreach (Component c in g.components)
					if (!(c is Transform) && !c.destroyed) CopyFields(c, (Component)map[c], map);
			}
			GameObject root = (GameObject)map[src];
			if (position.HasValue) { root.transform.position = position.Value; root.transform.rotation = rotation.Value; }
			else { root.transform.position = src.transform.position; root.transform.rotation = src.transform.rotation; }
			foreach (GameObject g in all) { GameObject copy = (GameObject)map[g]; copy.isAsset = false; objects.Add(copy); }
			foreach (GameObject g in all)
			{
				GameObject copy = (GameObject)map[g];
				if (copy.activeInHierarchy) Activate(copy);
			}
			return (Object)map[original];
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			if (from is Behaviour) ((Behaviour)to).enabledValue = ((Behaviour)from).enabledValue;
			bool engineType = from.GetType().Assembly == typeof(Object).Assembly;
			for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component) && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					// Each copied field gets the original's value whatever its type, so a public
					// Dictionary, or an object of a [Serializable] class, ends up shared by
					// original and clone; Unity's Instantiate copies through serialization, giving
					// the clone its own copy of the serializable class and leaving a Dictionary as
					// the clone's constructor made it.
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			object m;
			if (v is Object && map.TryGetValue(v, out m)) return m;
			if (v is Array)
			{
				Array a = (Array)((Array)v).Clone();
				if (v.GetType().GetElementType().IsSubclassOf(typeof(Object)) || v.GetType().GetElementType() == typeof(Object))
					for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
				return a;
			}
			if (v is IList && v.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (IList)v) copy.Add(Remap(e, map));
				return copy;
			}
			return v;
		}

		// --- level loads

		internal static void LoadPendingLevel()
		{
			if (pendingLevel == null) return;
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent == null && g.inScene && !g.keepOnLoad) DestroyNow(g);
			Application.loadedLevelName = level;
			Application.loadedLevel = Application.LevelIndex(level);
			invokes.RemoveAll(i => !i.owner);
			if (Host.OnLevelLoad != null) Host.OnLevelLoad(level);
			foreach (GameObject g in SceneObjects().ToArray())
				if (g.activeInHierarchy) Deliver(g, "OnLevelWasLoaded", Application.loadedLevel);
		}

		// --- one frame

		internal static void Frame(float dt)
		{
			RunStarts();
			fixedAccumulator += dt * Time.timeScale;
			// Unlike Unity, nothing caps a long frame as Time.maximumDeltaTime does: dt 1 s with
			// 0.02 s fixed steps runs 50 FixedUpdate passes before Update.
			while (Time.timeScale > 0f && fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				// Time.time is moved on only after the fixed steps, so during FixedUpdate it still
				// reads the previous frame's time; in Unity it reads Time.fixedTime there.
				Time.deltaTimeValue = Time.fixedDeltaTime;
				Broadcast("FixedUpdate");
				Physics.Simulate(Time.fixedDeltaTime);
				RunCoroutines(true);
			}
			Time.deltaTimeValue = dt * Time.timeScale;
			Time.timeValue += Time.deltaTimeValue;
			Broadcast("Update");
			RunInvokes();
			RunCoroutines(false);
			Broadcast("LateUpdate");
			GUI.labels.Clear();
			// OnGUI runs once a frame here; Unity calls it at least twice a frame, for layout and
			// for repaint, and again for each input event.
			Broadcast("OnGUI");
			RunDestroys();
			Input.EndFrame();
			LoadPendingLevel();
		}
	}
}
