// Stand-in for Unity 4's WheelCollider: a ray down from the wheel finds the ground; a grounded wheel's spring
// holds its body up (resting at half the suspension travel), with sideways grip and brakes. Not PhysX's wheel.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct WheelHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public class WheelCollider : Collider
	{
		public float radius = 0.5f;
		public float suspensionDistance = 0.1f;
		public float brakeTorque;
		float rpmValue;
		public float rpm { get { return rpmValue; } }

		internal override bool LocalBox(out Vector3 c, out Vector3 h) { c = Vector3.zero; h = Vector3.one * radius; return true; }
		// Rays pass through wheels; overlap tests see a sphere of the wheel's radius.
		internal override bool Cast(Ray ray, float maxDistance, out RaycastHit hit) { hit = new RaycastHit(); return false; }
		internal override bool Overlaps(Vector3 p, float r) { return Vector3.Distance(transform.position, p) <= r + radius; }

		// The nearest solid collider under the wheel within radius + suspensionDistance, not of its own body.
		bool Ground(out RaycastHit hit)
		{
			hit = new RaycastHit();
			if (!Live) return false;
			Rigidbody body = attachedRigidbody;
			foreach (RaycastHit h in Physics.RaycastAll(transform.position, -transform.up, radius + suspensionDistance, Physics.AllLayers))
			{
				if (h.collider.isTrigger || (body != null && h.collider.attachedRigidbody == body) || Physics.Ignored(this, h.collider)) continue;
				hit = h;
				return true;
			}
			return false;
		}

		public bool GetGroundHit(out WheelHit hit)
		{
			hit = new WheelHit();
			RaycastHit h;
			if (!Ground(out h)) return false;
			hit.point = h.point;
			hit.collider = h.collider;
			return true;
		}

		// Adds the forces of the body's grounded wheels to it, before the body's step.
		internal static void Push(Rigidbody body, float dt)
		{
			List<WheelCollider> wheels = new List<WheelCollider>();
			foreach (Collider c in body.OwnColliders(false)) if (c is WheelCollider && c.Live) wheels.Add((WheelCollider)c);
			if (wheels.Count == 0) return;
			float g = Physics.gravity.magnitude > 0f ? Physics.gravity.magnitude : 9.81f;
			float share = body.mass / wheels.Count;
			foreach (WheelCollider w in wheels)
			{
				RaycastHit h;
				if (!w.Ground(out h)) { w.rpmValue *= Mathf.Clamp01(1f - dt); continue; }
				Vector3 v = body.GetPointVelocity(h.point) - (h.rigidbody != null ? h.rigidbody.GetPointVelocity(h.point) : Vector3.zero);
				// Spring and damper, pushing along the ground's normal: the body's weight rests at half the travel.
				float travel = Mathf.Max(w.suspensionDistance, 0.05f);
				float k = 2f * share * g / travel, damper = 1.4f * Mathf.Sqrt(k * share);
				float compression = w.radius + w.suspensionDistance - h.distance;
				float load = Mathf.Max(0f, k * compression - damper * Vector3.Dot(v, h.normal));
				// Grip within the load: sideways slip is stopped; brakes work against the rolling.
				Vector3 fwd = (w.transform.forward - h.normal * Vector3.Dot(w.transform.forward, h.normal)).normalized;
				Vector3 side = Vector3.Cross(h.normal, fwd);
				float vf = Vector3.Dot(v, fwd), vs = Vector3.Dot(v, side);
				float sideways = Mathf.Clamp(-vs * share / dt * 0.5f, -load, load);
				float brake = Mathf.Min(Mathf.Min(w.brakeTorque / Mathf.Max(w.radius, 0.01f), Mathf.Abs(vf) * share / dt * 0.5f), load);
				body.AddForceAtPosition(h.normal * load + side * sideways - fwd * (vf >= 0f ? brake : -brake), h.point);
				w.rpmValue = vf / (2f * Mathf.PI * Mathf.Max(w.radius, 0.01f)) * 60f;
			}
		}
	}
}
