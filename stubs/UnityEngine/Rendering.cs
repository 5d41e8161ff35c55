// Stand-in for Unity 4's rendering types: nothing is drawn; renderers, materials, lights, particles, text meshes
// and the render and quality settings keep the values that the game sets. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }

	// Named properties live in dictionaries; color and mainTexture are "_Color" and "_MainTex" as in the
	// built-in shaders. An unset "_Color" reads white (the built-in shaders' Main Color), any other unset
	// color reads clear, an unset float 0 and an unset texture null.
	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Shader shader;

		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			colors = new Dictionary<string, Color>(source.colors);
			floats = new Dictionary<string, float>(source.floats);
			textures = new Dictionary<string, Texture>(source.textures);
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public Color GetColor(string propertyName)
		{
			Color c;
			if (colors.TryGetValue(propertyName, out c)) return c;
			return propertyName == "_Color" ? Color.white : new Color(0f, 0f, 0f, 0f);
		}
		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { Texture t; return textures.TryGetValue(propertyName, out t) ? t : null; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { Vector2 o; return offsets.TryGetValue(propertyName, out o) ? o : Vector2.zero; }
	}

	// `material` gives the renderer its own copy of the shared material on first access, as Unity does; a
	// clone made by Instantiate does not own its original's copy, so it makes its own.
	public class Renderer : Component
	{
		public bool enabled = true;
		public bool castShadows = true;
		public bool receiveShadows = true;
		Material shared;
		[NonSerialized] Material own;

		public Material sharedMaterial { get { return shared; } set { shared = value; } }
		public Material material
		{
			get
			{
				if (shared != null && shared != own)
				{
					own = new Material(shared);
					own.name = shared.name + " (Instance)";
					shared = own;
				}
				return shared;
			}
			set { shared = value; }
		}
	}

	public class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position)
		{
			if (index >= positions.Length) Array.Resize(ref positions, index + 1);
			positions[index] = position;
		}
	}

	public class MeshFilter : Component { }

	public enum LightShadows { None = 0, Hard = 1, Soft = 2 }

	public class Light : Behaviour
	{
		public LightShadows shadows;
		public float intensity = 1f;
		public Color color = Color.white;
	}

	public class LensFlare : Behaviour
	{
		public Color color = Color.white;
		public float brightness = 1f;
	}

	public class Projector : Behaviour
	{
		public int ignoreLayers;
	}

	public class GUILayer : Behaviour { }

	public struct Particle
	{
		public Vector3 position;
	}

	// Nothing is emitted: the emitter keeps its settings and whatever particles the game hands it.
	public partial class ParticleEmitter
	{
		public bool emit = true;
		public float minEmission = 50f;
		public float maxEmission = 50f;
		public Vector3 localVelocity;
		Particle[] particleList = new Particle[0];
		public Particle[] particles
		{
			get { return (Particle[])particleList.Clone(); }
			set { particleList = value != null ? (Particle[])value.Clone() : new Particle[0]; }
		}
	}

	public class Font : Object { }

	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public Color color = Color.white;
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
		public static Color ambientLight = new Color(0.5f, 0.5f, 0.5f, 1f);
	}

	// Six levels as Unity's defaults (Fastest, Fast, Simple, Good, Beautiful, Fantastic); the device starts
	// at Good. A host picks another with SetQualityLevel.
	public static class QualitySettings
	{
		internal static int level = 3;
		public static float shadowDistance = 150f;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = Mathf.Clamp(index, 0, 5); }
	}

	public static class GL
	{
		public static void IssuePluginEvent(int eventID) { }
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	/// <summary>Puts the rendering, GUI and settings statics back to their start values (for Host.Reset).</summary>
	internal static class RenderingState
	{
		internal static void Reset()
		{
			RenderSettings.fog = false;
			RenderSettings.fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
			RenderSettings.ambientLight = new Color(0.5f, 0.5f, 0.5f, 1f);
			QualitySettings.level = 3;
			QualitySettings.shadowDistance = 150f;
			Gizmos.color = Color.white;
			GUI.Reset();
		}
	}
}
