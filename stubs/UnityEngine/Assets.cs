// Stand-in for Unity 4's component and asset types that the core names; their members are in the files of
// their areas (each class is partial). Plain holders: nothing is loaded, drawn or played.
namespace UnityEngine
{
	public partial class Mesh : Object { public Bounds bounds; }
	public partial class PhysicMaterial : Object { }
	public partial class Rigidbody : Component { }
	public partial class AudioSource : Behaviour { }
	public partial class Animation : Behaviour { }
	public partial class ParticleEmitter : Component { }

	// Unity 4's shortcuts to a GameObject's usual components.
	public sealed partial class GameObject
	{
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
	}

	public partial class Component
	{
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Camera camera { get { return go.camera; } }
		public Light light { get { return go.light; } }
		public Animation animation { get { return go.animation; } }
		public Renderer renderer { get { return go.renderer; } }
		public AudioSource audio { get { return go.audio; } }
		public Collider collider { get { return go.collider; } }
		public ParticleEmitter particleEmitter { get { return go.particleEmitter; } }
	}
}
