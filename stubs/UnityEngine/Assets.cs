// Stand-in for Unity 4's asset and web types that the core names (Mesh, PhysicMaterial, Rigidbody, WWW):
// plain holders, nothing is loaded or downloaded. Not Unity's code.
namespace UnityEngine
{
	public partial class Mesh : Object { public Bounds bounds; }
	public partial class PhysicMaterial : Object { }
	public partial class Rigidbody : Component { }
	public partial class WWW { public bool isDone { get { return true; } } }
}
