// Stand-in for Unity 4's immediate-mode GUI (GUI, GUILayout, GUIStyle, Event) and the touch keyboard: nothing is
// drawn and nothing is typed. Buttons return false unless the host pressed one (GUI.pressedButton); text
// fields return their text; a window's function runs once; the last label's text is kept (GUI.lastLabel),
// and the texts of the last GUI pass's labels (GUI.labels).
// Not Unity's code.
namespace UnityEngine
{
	public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }

	public class GUIStyleState { public Color textColor = Color.black; public Texture2D background; }

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
		public Font font;
		public FontStyle fontStyle;
	}

	public class GUISkin : Object { public Font font; }

	public sealed class GUILayoutOption { }

	public enum EventType { KeyDown = 4, Repaint = 7 }

	// The one OnGUI pass of a frame is a repaint; a host may set Event.current to another event (a key).
	public sealed class Event
	{
		public EventType type = EventType.Repaint;
		public char character;
		public static Event current = new Event();
	}

	public static class GUI
	{
		/// <summary>Host side, not Unity API: the text of the button the host pressed. The first GUI.Button
		/// with this text returns true and clears it, as one click does.</summary>
		public static string pressedButton;
		/// <summary>Host side, not Unity API: the text of the last label drawn, which a host may read.</summary>
		public static string lastLabel;
		/// <summary>Host side, not Unity API: the texts of the labels drawn in the last GUI pass, in order.</summary>
		public static readonly System.Collections.Generic.List<string> labels = new System.Collections.Generic.List<string>();

		public delegate void WindowFunction(int id);

		public static Color color = Color.white;
		static GUISkin skinValue = new GUISkin();
		static string focused = "";

		public static GUISkin skin { get { return skinValue; } set { skinValue = value ?? new GUISkin(); } }

		public static void Label(Rect position, string text) { lastLabel = text; labels.Add(text); }
		public static void Label(Rect position, string text, GUIStyle style) { lastLabel = text; labels.Add(text); }
		public static void DrawTexture(Rect position, Texture image) { }

		public static bool Button(Rect position, string text)
		{
			if (pressedButton == null || pressedButton != text) return false;
			pressedButton = null;
			return true;
		}

		// Input is cut to maxLength characters as the field does.
		public static string TextField(Rect position, string text, int maxLength)
		{
			return text != null && maxLength >= 0 && text.Length > maxLength ? text.Substring(0, maxLength) : text;
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			func(id);
			return clientRect;
		}

		public static void SetNextControlName(string name) { }
		public static void FocusControl(string name) { focused = name ?? ""; }
		public static string GetNameOfFocusedControl() { return focused; }
		public static void UnfocusWindow() { }

		internal static void Reset()
		{
			pressedButton = null; lastLabel = null; labels.Clear(); color = Color.white; skinValue = new GUISkin();
			focused = "";
			Event.current = new Event();
		}
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void FlexibleSpace() { }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }
		public static string TextField(string text, params GUILayoutOption[] options) { return text; }
		public static GUILayoutOption MinWidth(float minWidth) { return new GUILayoutOption(); }
	}

	// The touch keyboard: Open shows it with the text; the host types by setting text and finishes by
	// setting active to false, which makes it done.
	public class TouchScreenKeyboard
	{
		public string text;
		public bool active = true;
		public bool done { get { return !active; } }
		public bool wasCanceled { get { return false; } }

		/// <summary>Host side, not Unity API: the keyboard opened last, for the host to type on and close.</summary>
		public static TouchScreenKeyboard hostOpened;
		public static TouchScreenKeyboard Open(string text) { return hostOpened = new TouchScreenKeyboard { text = text ?? "" }; }
	}
}
