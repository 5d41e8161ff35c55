// Stand-in for Unity 4's rendering types: nothing is drawn; renderers, lights, text meshes and render settings
// keep the values that the game sets. Not Unity's code.
namespace UnityEngine
{
	public partial class Renderer : Component
	{
		public bool enabled = true;
	}

	public enum LightShadows { None = 0, Hard = 1, Soft = 2 }

	public partial class Light : Behaviour
	{
		public LightShadows shadows;
		public float intensity = 1f;
		public Color color = Color.white;
	}

	public partial class Font : Object { }

	public partial class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public Color color = Color.white;
	}

	public static partial class RenderSettings
	{
		public static bool fog;
		public static Color fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
		public static Color ambientLight = new Color(0.5f, 0.5f, 0.5f, 1f);
	}

	public class GUIStyleState { public Color textColor = Color.black; public Texture2D background; }

	public partial class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
		public Font font;
	}

	public partial class Texture : Object { }
	public partial class Texture2D : Texture { }

	public static partial class GUI
	{
		public static Color color = Color.white;
		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
	}
}

namespace UnityEngine
{
	public static partial class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
