// Stand-in for Unity 4's Rigidbody: a rigid body that integrates its forces and torques each fixed step and
// moves its transform. Plain but real mechanics (gravity, drag as Unity applies it, a box inertia); not PhysX.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }
	public enum CollisionDetectionMode { Discrete = 0, ContinuousDynamic = 2 }

	public partial class Rigidbody
	{
		float massValue = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public bool isKinematic;
		public float maxAngularVelocity = 7f;
		public RigidbodyConstraints constraints;
		public CollisionDetectionMode collisionDetectionMode;

		Vector3 velocityValue, angularVelocityValue;
		bool comSet;
		Vector3 comValue;
		// Sums kept until the next step: forces (N), accelerations, impulses (N s), velocity changes.
		Vector3 force, acceleration, impulse, velocityChange;
		Vector3 torque, angularAcceleration, angularImpulse, angularVelocityChange;

		public float mass { get { return massValue; } set { massValue = Mathf.Max(value, 1e-7f); } }
		public Vector3 velocity { get { return velocityValue; } set { velocityValue = value; } }
		public Vector3 angularVelocity { get { return angularVelocityValue; } set { angularVelocityValue = value; } }

		/// <summary>Local to the body (unscaled); unless set, the centre of its colliders' bounds.</summary>
		public Vector3 centerOfMass
		{
			get { return comSet ? comValue : Shape().center; }
			set { comValue = value; comSet = true; }
		}
		public Vector3 worldCenterOfMass { get { return transform.position + transform.rotation * centerOfMass; } }

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
		public void AddForce(Vector3 f, ForceMode mode)
		{
			switch (mode)
			{
			case ForceMode.Force: force += f; break;
			case ForceMode.Acceleration: acceleration += f; break;
			case ForceMode.Impulse: impulse += f; break;
			case ForceMode.VelocityChange: velocityChange += f; break;
			}
		}
		public void AddRelativeForce(Vector3 f) { AddForce(transform.TransformDirection(f), ForceMode.Force); }
		public void AddRelativeForce(Vector3 f, ForceMode mode) { AddForce(transform.TransformDirection(f), mode); }
		public void AddRelativeForce(float x, float y, float z) { AddRelativeForce(new Vector3(x, y, z)); }

		public void AddTorque(Vector3 t) { AddTorque(t, ForceMode.Force); }
		public void AddTorque(Vector3 t, ForceMode mode)
		{
			switch (mode)
			{
			case ForceMode.Force: torque += t; break;
			case ForceMode.Acceleration: angularAcceleration += t; break;
			case ForceMode.Impulse: angularImpulse += t; break;
			case ForceMode.VelocityChange: angularVelocityChange += t; break;
			}
		}
		public void AddRelativeTorque(Vector3 t) { AddTorque(transform.TransformDirection(t), ForceMode.Force); }
		public void AddRelativeTorque(Vector3 t, ForceMode mode) { AddTorque(transform.TransformDirection(t), mode); }
		public void AddRelativeTorque(float x, float y, float z) { AddRelativeTorque(new Vector3(x, y, z)); }

		public void AddForceAtPosition(Vector3 f, Vector3 p) { AddForceAtPosition(f, p, ForceMode.Force); }
		public void AddForceAtPosition(Vector3 f, Vector3 p, ForceMode mode)
		{
			AddForce(f, mode);
			AddTorque(Vector3.Cross(p - worldCenterOfMass, f), mode);
		}

		/// <summary>Pushes away from the point, falling off linearly to nothing at the radius (none beyond it).</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 d = worldCenterOfMass - explosionPosition;
			float dist = d.magnitude;
			if (explosionRadius > 0f && dist > explosionRadius) return;
			float k = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
			AddForce((dist > 1e-6f ? d / dist : Vector3.up) * explosionForce * k);
		}

		public Vector3 GetPointVelocity(Vector3 worldPoint)
		{
			return velocityValue + Vector3.Cross(angularVelocityValue, worldPoint - worldCenterOfMass);
		}

		// --- simulation

		internal bool Live { get { return !destroyed && go.inScene && go.activeInHierarchy; } }
		internal bool Dynamic { get { return !isKinematic && Held == null; } }

		// The colliders that belong to this body: on it or its children, not under another body.
		internal List<Collider> OwnColliders(bool solidOnly)
		{
			List<Collider> list = new List<Collider>();
			foreach (Collider c in go.GetComponentsInChildren<Collider>())
				if (c.enabled && c.attachedRigidbody == this && (!solidOnly || (!c.isTrigger && !(c is WheelCollider)))) list.Add(c);
			return list;
		}

		// The solid colliders' boxes in the body's unscaled frame; a 1 m cube if there are none. Worked out once
		// per fixed step: forces at positions ask for the centre of mass often.
		Bounds shapeCache;
		int shapeStep = -1;
		Bounds Shape()
		{
			if (shapeStep != Physics.steps) { shapeCache = MeasureShape(); shapeStep = Physics.steps; }
			return shapeCache;
		}

		Bounds MeasureShape()
		{
			Vector3 p = transform.position;
			Quaternion inv = Quaternion.Inverse(transform.rotation);
			bool any = false;
			Bounds b = new Bounds(Vector3.zero, Vector3.zero);
			foreach (Collider c in OwnColliders(true))
			{
				Vector3 cc, h;
				if (!c.LocalBox(out cc, out h)) continue;
				for (int i = 0; i < 8; i++)
				{
					Vector3 q = inv * (c.transform.TransformPoint(Collider.Corner(cc, h, i)) - p);
					if (!any) { b = new Bounds(q, Vector3.zero); any = true; } else b.Encapsulate(q);
				}
			}
			return any ? b : new Bounds(Vector3.zero, Vector3.one);
		}

		// The diagonal inertia of a uniform box of the colliders' bounds and the body's mass.
		Vector3 Inertia(Vector3 s)
		{
			float k = massValue / 12f, min = massValue * 1e-4f;
			return new Vector3(Mathf.Max(k * (s.y * s.y + s.z * s.z), min), Mathf.Max(k * (s.x * s.x + s.z * s.z), min), Mathf.Max(k * (s.x * s.x + s.y * s.y), min));
		}

		// The world angular velocity change that a world torque (or angular impulse) gives.
		static Vector3 InverseInertia(Vector3 worldTorque, Quaternion rot, Vector3 i)
		{
			Vector3 l = Quaternion.Inverse(rot) * worldTorque;
			return rot * new Vector3(l.x / i.x, l.y / i.y, l.z / i.z);
		}

		void ClearForces()
		{
			force = acceleration = impulse = velocityChange = Vector3.zero;
			torque = angularAcceleration = angularImpulse = angularVelocityChange = Vector3.zero;
		}

		// A live FixedJoint or HingeJoint holds the body to its connected body (or to the world).
		internal Joint Held
		{
			get
			{
				foreach (Component c in go.components)
					if ((c is FixedJoint || c is HingeJoint) && !c.destroyed) return (Joint)c;
				return null;
			}
		}

		internal void Step(float dt)
		{
			if (isKinematic) { ClearForces(); return; }
			Joint held = Held;
			if (held != null) { held.Hold(this, dt); ClearForces(); return; }

			Quaternion rot = transform.rotation;
			Bounds shape = Shape();
			Vector3 com = comSet ? comValue : shape.center, inertia = Inertia(shape.size);
			Vector3 worldCom = transform.position + rot * com;
			float invMass = 1f / massValue;

			Vector3 v0 = velocityValue + impulse * invMass + velocityChange;
			Vector3 a = force * invMass + acceleration + (useGravity ? Physics.gravity : Vector3.zero);
			Vector3 v1 = (v0 + a * dt) * Mathf.Clamp01(1f - drag * dt);

			Vector3 w0 = angularVelocityValue + InverseInertia(angularImpulse, rot, inertia) + angularVelocityChange;
			Vector3 w1 = (w0 + (InverseInertia(torque, rot, inertia) + angularAcceleration) * dt) * Mathf.Clamp01(1f - angularDrag * dt);
			if (w1.magnitude > maxAngularVelocity) w1 = w1.normalized * maxAngularVelocity;

			int frozen = (int)constraints;
			for (int i = 0; i < 3; i++)
			{
				if ((frozen & (2 << i)) != 0) { v0[i] = 0f; v1[i] = 0f; }
				if ((frozen & (16 << i)) != 0) { w0[i] = 0f; w1[i] = 0f; }
			}

			// Exact for a constant acceleration: the mean of the step's start and end velocities.
			worldCom += (v0 + v1) * 0.5f * dt;
			Vector3 w = (w0 + w1) * 0.5f;
			float angle = w.magnitude * dt * Mathf.Rad2Deg;
			if (angle > 0f) rot = Normalize(Quaternion.AngleAxis(angle, w) * rot);
			transform.rotation = rot;
			transform.position = worldCom - rot * com;
			velocityValue = v1;
			angularVelocityValue = w1;
			ClearForces();
		}

		static Quaternion Normalize(Quaternion q)
		{
			float m = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return m > 0f ? new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m) : Quaternion.identity;
		}

		internal static List<Rigidbody> All()
		{
			List<Rigidbody> list = new List<Rigidbody>();
			foreach (GameObject g in Engine.SceneObjects())
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is Rigidbody && !c.destroyed) list.Add((Rigidbody)c);
			return list;
		}
	}

	public static partial class Physics
	{
		internal static int steps;

		static partial void SimulateBodies(float dt)
		{
			steps++;
			List<Rigidbody> bodies = Rigidbody.All();
			foreach (Rigidbody b in bodies)
				if (b.Live && b.Dynamic) WheelCollider.Push(b, dt);
			foreach (Component j in Joint.All()) if (j is SpringJoint) ((SpringJoint)j).Pull(dt);
			// Free bodies first, so that a held body follows where its connected body ends the step. Each free
			// body moves from its own pose to its own pose, also under another body's transform, as in PhysX.
			List<Rigidbody> free = bodies.FindAll(b => b.Live && b.Held == null && b.Dynamic);
			Vector3[] at = free.ConvertAll(b => b.transform.position).ToArray();
			Quaternion[] turn = free.ConvertAll(b => b.transform.rotation).ToArray();
			for (int i = 0; i < free.Count; i++)
			{
				free[i].transform.rotation = turn[i]; free[i].transform.position = at[i];
				free[i].Step(dt);
				at[i] = free[i].transform.position; turn[i] = free[i].transform.rotation;
			}
			for (int depth = 0, left = free.Count; left > 0; depth++)
				for (int i = 0; i < free.Count; i++)
					if (Depth(free[i].transform) == depth) { free[i].transform.rotation = turn[i]; free[i].transform.position = at[i]; left--; }
			foreach (Rigidbody b in bodies) if (b.Live && b.Held == null && !b.Dynamic) b.Step(dt);
			foreach (Rigidbody b in bodies) if (b.Live && b.Held != null) b.Step(dt);
			Contacts(bodies);
		}

		static int Depth(Transform t) { int d = 0; for (; t.parent != null; t = t.parent) d++; return d; }

		static partial void ResetSimulation() { touching.Clear(); steps = 0; }
	}
}
