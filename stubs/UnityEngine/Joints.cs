// Stand-in for Unity 4's joints: a FixedJoint or HingeJoint holds its body where it was against the connected
// body (or the world) until the joint is destroyed; a SpringJoint pulls when stretched past maxDistance, or to
// its point, damped every way, when it has no slack.
// Plain mechanics, not PhysX's joint solver; the hinge does not swing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 anchor;

		// Where the joint was first seen, in the connected body's space (or the world's).
		bool placed;
		Rigidbody placedOn;
		Vector3 placedPosition;
		Quaternion placedRotation;

		internal static List<Component> All()
		{
			List<Component> list = new List<Component>();
			foreach (GameObject g in Engine.SceneObjects())
				if (g.activeInHierarchy)
					foreach (Component c in g.components) if (c is Joint && !c.destroyed) list.Add(c);
			return list;
		}

		// The joint's place on the connected body: kept from the first step after it was made or connected.
		internal Vector3 ConnectedPoint(Vector3 worldPoint, out Quaternion rot)
		{
			if (!placed || placedOn != connectedBody)
			{
				placed = true;
				placedOn = connectedBody;
				placedPosition = connectedBody != null ? Quaternion.Inverse(connectedBody.rotation) * (worldPoint - connectedBody.position) : worldPoint;
				placedRotation = connectedBody != null ? Quaternion.Inverse(connectedBody.rotation) * transform.rotation : transform.rotation;
			}
			if (connectedBody == null) { rot = placedRotation; return placedPosition; }
			rot = connectedBody.rotation * placedRotation;
			return connectedBody.position + connectedBody.rotation * placedPosition;
		}

		// A fixed (or hinge) joint: the body keeps its place on the connected body and moves with it, at the speed
		// of that place; on a kinematic body, which its transform moves, at the speed its place was moved.
		Vector3 heldAt;
		bool heldBefore;
		internal void Hold(Rigidbody body, float dt)
		{
			Quaternion rot;
			Vector3 p = ConnectedPoint(transform.position, out rot);
			transform.rotation = rot;
			transform.position = p;
			body.velocity = connectedBody != null && connectedBody.isKinematic ? (heldBefore ? (p - heldAt) / dt : Vector3.zero)
				: connectedBody != null ? connectedBody.GetPointVelocity(body.worldCenterOfMass) : Vector3.zero;
			heldAt = p;
			heldBefore = true;
			body.angularVelocity = connectedBody != null ? connectedBody.angularVelocity : Vector3.zero;
		}
	}

	public class FixedJoint : Joint { }

	public class HingeJoint : Joint { }

	public class SpringJoint : Joint
	{
		public float spring = 10f;
		public float maxDistance;

		// A rope-like spring between the anchor and its place on the connected body, made stiff only as far as
		// a fixed step can carry, and damped.
		internal void Pull(float dt)
		{
			Rigidbody body = GetComponent<Rigidbody>();
			if (body == null || !body.Live) return;
			Vector3 a = transform.TransformPoint(anchor);
			Quaternion rot;
			Vector3 b = ConnectedPoint(a, out rot);
			Vector3 d = b - a;
			float stretch = d.magnitude - maxDistance;
			if (stretch <= 0f || d.magnitude < 1e-6f) return;
			Vector3 dir = d.normalized;
			Rigidbody other = connectedBody != null && connectedBody.Dynamic ? connectedBody : null;
			float m = other != null ? body.mass * other.mass / (body.mass + other.mass) : body.mass;
			float k = Mathf.Min(spring, 0.25f * m / (dt * dt)), damper = Mathf.Min(2f * Mathf.Sqrt(k * m), m / dt);
			Vector3 relative = (connectedBody != null ? connectedBody.GetPointVelocity(b) : Vector3.zero) - body.GetPointVelocity(a);
			float along = Vector3.Dot(relative, dir);
			// With no slack the spring pulls to a point, and its damper acts on the whole relative motion.
			Vector3 force = dir * Mathf.Max(0f, k * stretch + damper * along) + (maxDistance > 0f ? Vector3.zero : damper * (relative - dir * along));
			if (body.Dynamic) body.AddForceAtPosition(force, a);
			if (other != null) other.AddForceAtPosition(-force, b);
		}
	}
}
