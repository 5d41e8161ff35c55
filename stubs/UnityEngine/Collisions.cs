// Stand-in for Unity 4's contact reports: after each fixed step, the colliders of live rigidbodies (and of
// character controllers) are tested against the other colliders by their boxes; OnTrigger* and OnCollision*
// messages follow, and a solid contact pushes the bodies apart. Plain geometry, not PhysX.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct ContactPoint
	{
		internal Vector3 pointValue, normalValue;
		internal Collider thisValue, otherValue;
		public Vector3 point { get { return pointValue; } }
		/// <summary>Points from the other collider towards this one.</summary>
		public Vector3 normal { get { return normalValue; } }
		public Collider thisCollider { get { return thisValue; } }
		public Collider otherCollider { get { return otherValue; } }
	}

	public class Collision
	{
		internal Collider colliderValue;
		internal Vector3 relativeVelocityValue;
		internal ContactPoint[] contactsValue = new ContactPoint[0];
		public Collider collider { get { return colliderValue; } }
		public Rigidbody rigidbody { get { return colliderValue != null ? colliderValue.attachedRigidbody : null; } }
		public GameObject gameObject { get { return colliderValue != null ? colliderValue.gameObject : null; } }
		public Transform transform { get { Rigidbody r = rigidbody; return r != null ? r.transform : colliderValue != null ? colliderValue.transform : null; } }
		/// <summary>The other body's velocity relative to this one's, at the contact.</summary>
		public Vector3 relativeVelocity { get { return relativeVelocityValue; } }
		public ContactPoint[] contacts { get { return contactsValue; } }
	}

	public partial class Collider
	{
		internal static Vector3 Corner(Vector3 c, Vector3 h, int i)
		{
			return c + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z);
		}

		internal bool Live { get { return !destroyed && enabled && gameObject.inScene && gameObject.activeInHierarchy; } }

		// Tests a's box against this collider's box, in this collider's space. The normal points from this
		// collider towards a; depth is how far a must move along it to come free (negative: the gap).
		internal bool Touch(Collider a, float skin, out Vector3 normal, out float depth, out Vector3 point)
		{
			normal = Vector3.up; depth = 0f; point = Vector3.zero;
			Vector3 ac, ah, bc, bh;
			if (!a.LocalBox(out ac, out ah) || !LocalBox(out bc, out bh)) return false;
			Transform bt = transform;
			Bounds la = new Bounds(bt.InverseTransformPoint(a.transform.TransformPoint(Corner(ac, ah, 0))), Vector3.zero);
			for (int i = 1; i < 8; i++) la.Encapsulate(bt.InverseTransformPoint(a.transform.TransformPoint(Corner(ac, ah, i))));
			Vector3 scale = bt.lossyScale, mid = Vector3.zero;
			depth = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float lo = bc[i] - bh[i], hi = bc[i] + bh[i], s = Mathf.Abs(scale[i]);
				float up = (hi - la.min[i]) * s, down = (la.max[i] - lo) * s;
				float d = Mathf.Min(up, down);
				if (d < -skin) return false;
				mid[i] = (Mathf.Max(lo, la.min[i]) + Mathf.Min(hi, la.max[i])) * 0.5f;
				if (d < depth)
				{
					depth = d;
					Vector3 n = Vector3.zero;
					n[i] = up < down ? 1f : -1f;
					normal = bt.TransformDirection(n).normalized;
				}
			}
			point = bt.TransformPoint(mid);
			return true;
		}
	}

	public static partial class Physics
	{
		internal class Contact
		{
			public Collider a, b;
			public bool trigger;
			public Vector3 point, normal, relative;

			// The Collision that a's side receives (or b's side, mirrored).
			public Collision For(bool bSide, bool withContacts)
			{
				Collision c = new Collision();
				c.colliderValue = bSide ? a : b;
				c.relativeVelocityValue = bSide ? -relative : relative;
				if (withContacts)
				{
					ContactPoint p = new ContactPoint();
					p.pointValue = point;
					p.normalValue = bSide ? -normal : normal;
					p.thisValue = bSide ? b : a;
					p.otherValue = bSide ? a : b;
					// Each collision carries a single contact point, at the middle of the two
					// boxes' overlap, where Unity's physics often reports several points for one
					// touch.
					c.contactsValue = new ContactPoint[] { p };
				}
				return c;
			}
		}

		static Dictionary<long, Contact> touching = new Dictionary<long, Contact>();
		const float contactSkin = 0.01f;

		static long Key(Collider a, Collider b)
		{
			int i = a.GetInstanceID(), j = b.GetInstanceID();
			return i < j ? ((long)i << 32) | (uint)j : ((long)j << 32) | (uint)i;
		}

		static bool Joined(Rigidbody a, Rigidbody b)
		{
			if (a == null || b == null) return false;
			foreach (Component c in a.gameObject.components) if (c is Joint && !c.destroyed && ((Joint)c).connectedBody == b) return true;
			foreach (Component c in b.gameObject.components) if (c is Joint && !c.destroyed && ((Joint)c).connectedBody == a) return true;
			return false;
		}

		static bool Near(Bounds a, Bounds b, float skin)
		{
			for (int i = 0; i < 3; i++) if (a.min[i] > b.max[i] + skin || b.min[i] > a.max[i] + skin) return false;
			return true;
		}

		static Vector3 VelocityAt(Rigidbody r, Vector3 p) { return r != null ? r.GetPointVelocity(p) : Vector3.zero; }

		static void Contacts(List<Rigidbody> bodies)
		{
			List<Collider> all = Colliders(AllLayers).FindAll(c => !(c is WheelCollider));
			Dictionary<Collider, Bounds> boxes = new Dictionary<Collider, Bounds>();
			foreach (Collider c in all) boxes[c] = c.bounds;
			List<Collider> movers = new List<Collider>();
			foreach (Rigidbody r in bodies)
				if (r.Live) movers.AddRange(r.OwnColliders(false).FindAll(c => !(c is WheelCollider) && boxes.ContainsKey(c)));
			foreach (Collider c in all) if (c is CharacterController && c.attachedRigidbody == null) movers.Add(c);

			Dictionary<long, Contact> now = new Dictionary<long, Contact>();
			HashSet<long> seen = new HashSet<long>();
			foreach (Collider m in movers)
			{
				Rigidbody mb = m.attachedRigidbody;
				foreach (Collider o in all)
				{
					if (o == m || !m.Live || !o.Live) continue;
					Rigidbody ob = o.attachedRigidbody;
					if (mb != null && ob == mb) continue;
					long key = Key(m, o);
					if (!seen.Add(key)) continue;
					bool trigger = m.isTrigger || o.isTrigger;
					if (!trigger && !((mb != null && mb.Dynamic) || (ob != null && ob.Dynamic))) continue;
					if (Ignored(m, o) || Joined(mb, ob)) continue;
					float skin = trigger ? 0f : contactSkin;
					if (!Near(boxes[m], boxes[o], skin)) continue;
					Vector3 n, p; float depth;
					if (!o.Touch(m, skin, out n, out depth, out p)) continue;
					if (trigger && depth <= 0f) continue;
					Contact c = new Contact { a = m, b = o, trigger = trigger, point = p, normal = n, relative = VelocityAt(ob, p) - VelocityAt(mb, p) };
					now[key] = c;
					if (!trigger && depth > 0f) Separate(mb, ob, n, depth);
				}
			}

			Dictionary<long, Contact> before = touching;
			touching = now;
			foreach (KeyValuePair<long, Contact> e in now) Report(e.Value, before.ContainsKey(e.Key) ? "Stay" : "Enter");
			// A collider that was destroyed, disabled or deactivated while touching gets no Exit, as in Unity 4.
			foreach (KeyValuePair<long, Contact> e in before)
				if (!now.ContainsKey(e.Key) && e.Value.a.Live && e.Value.b.Live) Report(e.Value, "Exit");
		}

		// Pushes the dynamic side(s) out along the normal (a's side along it) and stops their closing speed.
		static void Separate(Rigidbody a, Rigidbody b, Vector3 n, float depth)
		{
			float ia = a != null && a.Dynamic ? 1f / a.mass : 0f, ib = b != null && b.Dynamic ? 1f / b.mass : 0f;
			if (ia + ib <= 0f) return;
			if (ia > 0f) a.transform.position += n * (depth * ia / (ia + ib));
			if (ib > 0f) b.transform.position -= n * (depth * ib / (ia + ib));
			Vector3 va = a != null ? a.velocity : Vector3.zero, vb = b != null ? b.velocity : Vector3.zero;
			float closing = Vector3.Dot(va - vb, n);
			if (closing >= 0f) return;
			// The impulse only cancels the closing speed along the normal, shared by inverse mass.
			// It gives no bounce, no friction and no spin whatever the physic materials say.
			// Unity's physics applies bounciness, friction and torque at the contact.
			float j = -closing / (ia + ib);
			if (ia > 0f) a.velocity = va + n * (j * ia);
			if (ib > 0f) b.velocity = vb - n * (j * ib);
		}

		static void Report(Contact c, string phase)
		{
			if (c.trigger)
			{
				Tell(c.a, "OnTrigger" + phase, c.b);
				Tell(c.b, "OnTrigger" + phase, c.a);
			}
			else
			{
				Tell(c.a, "OnCollision" + phase, c.For(false, phase != "Exit"));
				Tell(c.b, "OnCollision" + phase, c.For(true, phase != "Exit"));
			}
		}

		// To the collider's GameObject, and to its rigidbody's GameObject when that is another one.
		static void Tell(Collider self, string message, object arg)
		{
			GameObject g = self.gameObject;
			Rigidbody r = self.attachedRigidbody;
			g.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			if (r != null && r.gameObject != g) r.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}
	}
}
