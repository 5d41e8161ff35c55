// Host side of the engine stand-in, not Unity API: what Unity itself would do for a scene. Tests and the
// example use it to reset the engine, register assets, feed the device's input and run frames.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>The build's scene list, for Application.LoadLevel(int) and loadedLevel.</summary>
		public static string[] levels = new string[0];
		/// <summary>Called after a level load has cleared the old scene: the host builds the new one here.</summary>
		public static Action<string> OnLevelLoad;
		/// <summary>Length of one frame in seconds, before Time.timeScale.</summary>
		public static float frameTime = 1f / 60f;

		public static void Reset()
		{
			foreach (GameObject g in Engine.objects.ToArray()) g.destroyed = true;
			Engine.Reset();
			Time.Reset(); Application.Reset(); Input.Reset(); Screen.Reset();
			PlayerPrefs.DeleteAll();
			Random.seed = 0;
			Resources.assets.Clear();
			Debug.log.Clear(); Debug.errors.Clear();
			Physics.Reset();
			RenderingState.Reset();
			AudioListener.Reset();
			levels = new string[0]; OnLevelLoad = null; frameTime = 1f / 60f;
			ResetGameStatics();
		}

		// Unity starts each play with the game's statics fresh (it reloads the scripting domain); so does the host:
		// the static fields of the game's assembly (Assembly-CSharp) get back the values they had at the first reset.
		static List<KeyValuePair<FieldInfo, object>> statics;
		static void ResetGameStatics()
		{
			if (statics == null)
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					if (a.GetName().Name != "Assembly-CSharp") continue;
					statics = new List<KeyValuePair<FieldInfo, object>>();
					foreach (Type t in a.GetTypes())
					{
						if (t.ContainsGenericParameters) continue;
						RuntimeHelpers.RunClassConstructor(t.TypeHandle);
						foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (!f.IsLiteral && !f.IsInitOnly) statics.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
					}
				}
			if (statics != null) foreach (KeyValuePair<FieldInfo, object> s in statics) s.Key.SetValue(null, Copy(s.Value));
		}
		static object Copy(object value) { Array array = value as Array; return array != null ? array.Clone() : value; }

		public static void Frame() { Engine.Frame(frameTime); }
		public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }
		/// <summary>Runs frames until this many seconds of unscaled frame time have passed.</summary>
		public static void Run(float seconds) { Frames(Mathf.Max(1, Mathf.RoundToInt(seconds / frameTime))); }

		/// <summary>A prefab: an asset object outside the scene, registered with Resources under its path.
		/// Parent children to it before adding their components, as an asset gets no lifecycle calls.</summary>
		public static GameObject Prefab(string path)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			GameObject go = new GameObject(name);
			go.isAsset = true;
			Register(path, go);
			return go;
		}
		public static void Register(string path, Object asset) { Resources.assets[path] = asset; }

		public static void MouseMove(Vector2 position) { Input.mousePositionValue = position; }
		public static void MouseButton(int button, bool down) { Input.mouseNow[button] = down; }
		/// <summary>A click at a screen position: the button held for a tenth of a second, then released.</summary>
		public static void Click(Vector2 position)
		{
			MouseMove(position);
			MouseButton(0, true); Run(0.1f);
			MouseButton(0, false); Frame();
		}
		public static void Touches(params Touch[] touches) { Input.touchesValue = touches; }
		public static void Axis(string name, float value) { Input.axes[name] = value; }
		public static void Button(string name, bool down) { if (down) Input.buttons.Add(name); else Input.buttons.Remove(name); }
		public static void Key(KeyCode key, bool down) { if (down) Input.keys.Add(key); else Input.keys.Remove(key); }
		public static void Acceleration(Vector3 a) { Input.accelerationValue = a; }
	}
}
