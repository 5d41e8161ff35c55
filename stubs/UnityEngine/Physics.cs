// Stand-in for Unity 4's physics queries: colliders as boxes, spheres or their bounds, ray casts and overlap
// tests with layer masks. Plain but real geometry; not Unity's or PhysX's code.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}

	public partial class Collider : Component
	{
		internal bool enabledValue = true;
		public bool enabled { get { return enabledValue; } set { enabledValue = value; } }
		public bool isTrigger;
		public PhysicMaterial sharedMaterial;
		PhysicMaterial materialInstance;
		// As Unity: reading material gives the collider its own copy, named after the shared one + " (Instance)".
		public PhysicMaterial material
		{
			get
			{
				if (materialInstance == null)
				{
					materialInstance = new PhysicMaterial();
					materialInstance.name = (sharedMaterial != null ? sharedMaterial.name : "Default") + " (Instance)";
				}
				return materialInstance;
			}
			set { materialInstance = value; sharedMaterial = value; }
		}

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}

		// The collider's box in its own space: center and half extents.
		internal virtual bool LocalBox(out Vector3 center, out Vector3 half) { center = Vector3.zero; half = Vector3.zero; return false; }

		public Bounds bounds
		{
			get
			{
				Vector3 c, h;
				if (!LocalBox(out c, out h)) return new Bounds(transform.position, Vector3.zero);
				Bounds b = new Bounds(transform.TransformPoint(c), Vector3.zero);
				for (int i = 0; i < 8; i++)
					b.Encapsulate(transform.TransformPoint(c + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z)));
				return b;
			}
		}

		internal virtual bool Cast(Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Vector3 c, h;
			if (!LocalBox(out c, out h)) return false;
			// Into the collider's space, where the box is axis-aligned (scale included).
			Vector3 o = transform.InverseTransformPoint(ray.origin);
			Vector3 e = transform.InverseTransformPoint(ray.origin + ray.direction);
			Vector3 d = e - o;
			// Because tMin starts at 0, a ray whose origin lies inside the box hits it at distance
			// 0, unlike Unity, whose ray casts do not detect a collider they start inside.
			float tMin = 0f, tMax = float.MaxValue;
			int axis = -1; float sign = 0f;
			for (int i = 0; i < 3; i++)
			{
				float lo = c[i] - h[i], hi = c[i] + h[i];
				if (Mathf.Abs(d[i]) < 1e-9f) { if (o[i] < lo || o[i] > hi) return false; continue; }
				float t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
				float s = -1f;
				if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; s = 1f; }
				if (t1 > tMin) { tMin = t1; axis = i; sign = s; }
				if (t2 < tMax) tMax = t2;
				if (tMin > tMax) return false;
			}
			// d is the image of a unit world step, so t is a world distance.
			if (tMin > maxDistance) return false;
			Vector3 n = Vector3.zero;
			if (axis >= 0) n[axis] = sign;
			hit.point = ray.origin + ray.direction * tMin;
			hit.normal = axis >= 0 ? transform.TransformDirection(n).normalized : -ray.direction;
			hit.distance = tMin;
			hit.collider = this;
			return true;
		}

		internal virtual bool Overlaps(Vector3 center, float radius)
		{
			Vector3 c, h;
			if (!LocalBox(out c, out h)) return false;
			Vector3 p = transform.InverseTransformPoint(center) - c;
			Vector3 q = new Vector3(Mathf.Clamp(p.x, -h.x, h.x), Mathf.Clamp(p.y, -h.y, h.y), Mathf.Clamp(p.z, -h.z, h.z));
			return Vector3.Distance(transform.TransformPoint(q + c), center) <= radius;
		}
	}

	public partial class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override bool LocalBox(out Vector3 c, out Vector3 h) { c = center; h = size * 0.5f; return true; }
	}

	public partial class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); } }
		internal override bool LocalBox(out Vector3 c, out Vector3 h) { c = center; h = Vector3.one * radius; return true; }
		internal override bool Cast(Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Vector3 c = transform.TransformPoint(center);
			float r = WorldRadius;
			Vector3 oc = ray.origin - c;
			float b = Vector3.Dot(oc, ray.direction), cc = oc.sqrMagnitude - r * r;
			float disc = b * b - cc;
			if (disc < 0f) return false;
			float t = -b - Mathf.Sqrt(disc);
			// An origin inside the sphere likewise gives a hit at distance 0, where Unity reports
			// none.
			if (t < 0f) t = cc <= 0f ? 0f : -1f;
			if (t < 0f || t > maxDistance) return false;
			hit.point = ray.GetPoint(t);
			hit.normal = (hit.point - c).normalized;
			hit.distance = t;
			hit.collider = this;
			return true;
		}
		internal override bool Overlaps(Vector3 p, float r) { return Vector3.Distance(transform.TransformPoint(center), p) <= r + WorldRadius; }
	}

	public partial class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;
		/// <summary>
		/// The capsule is tested as this box, so rays and overlaps hit its corners, unlike Unity,
		/// which tests the rounded shape.
		/// </summary>
		internal override bool LocalBox(out Vector3 c, out Vector3 h)
		{
			c = center; h = Vector3.one * radius;
			h[direction] = Mathf.Max(radius, height * 0.5f);
			return true;
		}
	}

	public partial class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		/// <summary>
		/// Rays and overlaps use the mesh's bounding box rather than its triangles as Unity does;
		/// with no sharedMesh the collider is never hit.
		/// </summary>
		internal override bool LocalBox(out Vector3 c, out Vector3 h)
		{
			if (sharedMesh == null) { c = Vector3.zero; h = Vector3.zero; return false; }
			c = sharedMesh.bounds.center; h = sharedMesh.bounds.extents;
			return true;
		}
	}

	public static partial class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public const int AllLayers = -1;
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		static List<KeyValuePair<Collider, Collider>> ignored = new List<KeyValuePair<Collider, Collider>>();

		internal static void Reset() { gravity = new Vector3(0f, -9.81f, 0f); ignored.Clear(); ResetSimulation(); }
		static partial void ResetSimulation();

		internal static List<Collider> Colliders(int layerMask)
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject g in Engine.SceneObjects())
				if (g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)
					foreach (Component c in g.components)
						if (c is Collider && ((Collider)c).enabled && !c.destroyed) list.Add((Collider)c);
			return list;
		}

		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Colliders(layerMask))
			{
				RaycastHit h;
				if (c.Cast(ray, distance, out h)) hits.Add(h);
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}
		public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray, Mathf.Infinity, DefaultRaycastLayers); }
		public static RaycastHit[] RaycastAll(Ray ray, float distance) { return RaycastAll(ray, distance, DefaultRaycastLayers); }
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask) { return RaycastAll(new Ray(origin, direction), distance, layerMask); }

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			RaycastHit[] all = RaycastAll(ray, distance, layerMask);
			hit = all.Length > 0 ? all[0] : new RaycastHit();
			return all.Length > 0;
		}
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray, out hit, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, float distance) { return Raycast(ray, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, float distance, int layerMask) { RaycastHit h; return Raycast(ray, out h, distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask) { return Raycast(new Ray(origin, direction), out hit, distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) { return Raycast(new Ray(origin, direction), out hit, distance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast(new Ray(origin, direction), out hit, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) { return Raycast(new Ray(origin, direction), distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { return Raycast(new Ray(origin, direction), distance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction) { return Raycast(new Ray(origin, direction), Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Linecast(Vector3 start, Vector3 end) { return Linecast(start, end, DefaultRaycastLayers); }
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask) { return Raycast(start, end - start, Vector3.Distance(start, end), layerMask); }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit) { return Raycast(start, end - start, out hit, Vector3.Distance(start, end), DefaultRaycastLayers); }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit, int layerMask) { return Raycast(start, end - start, out hit, Vector3.Distance(start, end), layerMask); }

		public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, AllLayers); }
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return Colliders(layerMask).FindAll(c => c.Overlaps(position, radius)).ToArray();
		}

		public static void IgnoreCollision(Collider a, Collider b) { IgnoreCollision(a, b, true); }
		public static void IgnoreCollision(Collider a, Collider b, bool ignore)
		{
			ignored.RemoveAll(p => (p.Key == a && p.Value == b) || (p.Key == b && p.Value == a));
			if (ignore) ignored.Add(new KeyValuePair<Collider, Collider>(a, b));
		}
		internal static bool Ignored(Collider a, Collider b) { return ignored.Exists(p => (p.Key == a && p.Value == b) || (p.Key == b && p.Value == a)); }

		internal static void Simulate(float dt) { SimulateBodies(dt); }
		static partial void SimulateBodies(float dt);
	}
}
