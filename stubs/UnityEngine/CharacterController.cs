// Stand-in for Unity 4's CharacterController: Move shifts the transform, then pushes it out of the solid
// colliders it entered (their boxes) and reports where it touched. Plain geometry, not PhysX's controller.
namespace UnityEngine
{
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class CharacterController : Collider
	{
		// Unity's default capsule: 2 m tall, 0.5 m radius, upright about the transform.
		internal float height = 2f, radius = 0.5f;
		internal Vector3 center = Vector3.zero;
		CollisionFlags flags;

		public bool isGrounded { get { return (flags & CollisionFlags.Below) != 0; } }

		internal override bool LocalBox(out Vector3 c, out Vector3 h)
		{
			c = center;
			h = new Vector3(radius, Mathf.Max(radius, height * 0.5f), radius);
			return true;
		}

		public CollisionFlags Move(Vector3 motion)
		{
			transform.position += motion;
			flags = CollisionFlags.None;
			foreach (Collider o in Physics.Colliders(Physics.AllLayers))
			{
				if (o == this || o.isTrigger || o is WheelCollider || o.transform.IsChildOf(transform) || Physics.Ignored(this, o)) continue;
				Vector3 n, p; float depth;
				// A small skin keeps a controller that stands still on the ground grounded.
				if (!o.Touch(this, 0.01f, out n, out depth, out p)) continue;
				if (depth > 0f) transform.position += n * depth;
				if (n.y > 0.7f) flags |= CollisionFlags.Below;
				else if (n.y < -0.7f) flags |= CollisionFlags.Above;
				else flags |= CollisionFlags.Sides;
			}
			return flags;
		}
	}
}
