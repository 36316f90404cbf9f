// Stand-in for the Unity engine's physics, cameras, screen and GUI (UnityEngine). Colliders get world
// bounds from their transforms; each frame overlapping pairs with a trigger raise OnTriggerEnter,
// Stay and Exit; Raycast hits the nearest enabled collider. The screen (the renderer's stand-in)
// prints the scene's name, the visible TextMeshes with their pixel positions and what OnGUI drew.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center, extents;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
		public Vector3 min => center - extents;
		public Vector3 max => center + extents;
		public bool Intersects(Bounds b) =>
			Math.Abs(center.x - b.center.x) <= extents.x + b.extents.x &&
			Math.Abs(center.y - b.center.y) <= extents.y + b.extents.y &&
			Math.Abs(center.z - b.center.z) <= extents.z + b.extents.z;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		internal bool Usable => !IsNull(this) && enabled && gameObject.activeInHierarchy;
		/// <summary>Half sizes in local space.</summary>
		internal virtual Vector3 LocalExtents => Vector3.one * 0.5f;
		public Bounds bounds
		{
			get
			{
				var t = transform;
				Vector3 s = t.lossyScale, e = LocalExtents;
				e = new Vector3(Math.Abs(e.x * s.x), Math.Abs(e.y * s.y), Math.Abs(e.z * s.z));
				Quaternion r = t.rotation;
				Vector3 ax = r * new Vector3(e.x, 0, 0), ay = r * new Vector3(0, e.y, 0), az = r * new Vector3(0, 0, e.z);
				var world = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
				return new Bounds(t.TransformPoint(center), world * 2f);
			}
		}
		/// <summary>Distance along the ray to the collider, or null when it misses.</summary>
		internal virtual float? Hit(Ray ray) => RayBox(ray, bounds);
		internal virtual bool Overlaps(Collider other) => bounds.Intersects(other.bounds);

		internal static float? RayBox(Ray ray, Bounds b)
		{
			float tmin = 0, tmax = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i], lo = b.min[i], hi = b.max[i];
				if (Math.Abs(d) < 1e-9f) { if (o < lo || o > hi) return null; continue; }
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				if (t1 > t2) (t1, t2) = (t2, t1);
				tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return null;
			}
			return tmin;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 LocalExtents => size * 0.5f;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override Vector3 LocalExtents => Vector3.one * radius;
		internal float WorldRadius { get { var s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
		internal Vector3 WorldCenter => transform.TransformPoint(center);
		internal override float? Hit(Ray ray)
		{
			Vector3 oc = ray.origin - WorldCenter;
			float r = WorldRadius, b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - r * r;
			float disc = b * b - c;
			if (disc < 0) return null;
			float far = -b + (float)Math.Sqrt(disc);
			return far < 0 ? (float?)null : Math.Max(0, -b - (float)Math.Sqrt(disc));
		}
		internal override bool Overlaps(Collider other)
		{
			if (other is SphereCollider s)
			{
				float r = WorldRadius + s.WorldRadius;
				return (WorldCenter - s.WorldCenter).sqrMagnitude <= r * r;
			}
			// Sphere against a box: the nearest point of the box's world bounds.
			Bounds b = other.bounds;
			Vector3 c = WorldCenter, min = b.min, max = b.max;
			var p = new Vector3(Mathf.Clamp(c.x, min.x, max.x), Mathf.Clamp(c.y, min.y, max.y), Mathf.Clamp(c.z, min.z, max.z));
			return (p - c).sqrMagnitude <= WorldRadius * WorldRadius;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Vector3 point;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static List<(Collider, Collider)> touchingOrder = new List<(Collider, Collider)>();
		internal static void Reset() { touching.Clear(); touchingOrder.Clear(); }

		static List<Collider> AllColliders() =>
			Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.Usable).ToList();

		/// <summary>
		/// A collider that contains the ray's origin is hit at distance 0 here, whereas Unity's
		/// raycast does not detect colliders its ray starts inside.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = default;
			float best = float.MaxValue;
			foreach (var c in AllColliders())
			{
				float? d = c.Hit(ray);
				if (d.HasValue && d.Value <= best) { best = d.Value; hit = new RaycastHit { collider = c, distance = d.Value, point = ray.origin + ray.direction * d.Value }; }
			}
			return hit.collider != null;
		}

		/// <summary>Sends OnTriggerEnter, Stay and Exit to the scripts of both objects of each pair in which one collider is a trigger.</summary>
		internal static void Step()
		{
			var all = AllColliders().Select(c => (c, b: c.bounds)).OrderBy(x => x.b.min.x).ToList();
			var now = new HashSet<(Collider, Collider)>();
			var found = new List<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
			{
				var (a, ab) = all[i];
				float maxX = ab.max.x;
				for (int j = i + 1; j < all.Count && all[j].b.min.x <= maxX; j++)
				{
					var (b, bb) = all[j];
					// Any pair in which one collider is a trigger counts here, whereas Unity also
					// needs a Rigidbody on one of the two objects before it sends trigger
					// messages.
					if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject || !ab.Intersects(bb)) continue;
					if (!(a is SphereCollider ? a.Overlaps(b) : b.Overlaps(a))) continue;
					var key = a.serial < b.serial ? (a, b) : (b, a);
					if (now.Add(key)) found.Add(key);
				}
			}
			foreach (var pair in found)
				Send(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var pair in touchingOrder)
				if (!now.Contains(pair) && pair.Item1.Usable && pair.Item2.Usable) Send(pair, "OnTriggerExit");
			touching = now;
			touchingOrder = found;
		}

		static void Send((Collider a, Collider b) pair, string message)
		{
			if (pair.a.Usable && pair.b.Usable) Engine.SendMessage(pair.a.gameObject, message, pair.b);
			if (pair.a.Usable && pair.b.Usable) Engine.SendMessage(pair.b.gameObject, message, pair.a);
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public static Camera main =>
			GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
		public static Camera[] allCameras =>
			Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Camera>()).Where(c => c.enabled).ToArray();

		float Aspect => (float)Screen.width / Screen.height;
		float HalfHeight => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);

		public Ray ScreenPointToRay(Vector3 p)
		{
			float nx = p.x / Screen.width * 2f - 1f, ny = p.y / Screen.height * 2f - 1f;
			var t = transform;
			return new Ray(t.position, t.rotation * new Vector3(nx * HalfHeight * Aspect, ny * HalfHeight, 1f));
		}

		/// <summary>Pixels from the bottom left, z the distance in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			var t = transform;
			Vector3 local = Quaternion.Inverse(t.rotation) * (w - t.position);
			// A point behind the camera gives -1, -1 here, whereas Unity still returns a projected
			// position with a negative depth.
			if (local.z <= 1e-5f) return new Vector3(-1, -1, local.z);
			float nx = local.x / (local.z * HalfHeight * Aspect), ny = local.y / (local.z * HalfHeight);
			return new Vector3((nx + 1) / 2 * Screen.width, (ny + 1) / 2 * Screen.height, local.z);
		}
	}

	public static class Screen
	{
		// The player starts at the last resolution that SetResolution set, kept with the saved preferences.
		const string WidthKey = "Screenmanager Resolution Width", HeightKey = "Screenmanager Resolution Height";
		public static int width = PlayerPrefs.GetInt(WidthKey, 1280), height = PlayerPrefs.GetInt(HeightKey, 720);
		/// <summary>
		/// The full flag is ignored and the size changes at once, whereas Unity also sets
		/// full-screen mode and applies the change after the current frame.
		/// </summary>
		public static void SetResolution(int w, int h, bool full)
		{
			width = w; height = h;
			PlayerPrefs.SetInt(WidthKey, w); PlayerPrefs.SetInt(HeightKey, h); PlayerPrefs.Save();
		}

		/// <summary>Prints the scene's name, each TextMesh that an enabled camera sees with its screen position in pixels, then what OnGUI drew this frame.</summary>
		public static void Show()
		{
			var o = Engine.Out;
			o.WriteLine($"== {Engine.SceneName} ==");
			var cams = Camera.allCameras;
			foreach (var go in Engine.Objects.Where(g => g.activeInHierarchy))
			{
				var tm = go.GetComponent<TextMesh>();
				var r = go.GetComponent<Renderer>();
				if (tm == null || (r != null && !r.enabled) || string.IsNullOrEmpty(tm.text)) continue;
				string where = "";
				foreach (var cam in cams)
				{
					var p = cam.WorldToScreenPoint(go.transform.position);
					if (p.z > 0 && p.x >= 0 && p.x <= width && p.y >= 0 && p.y <= height)
					{ where = string.Format(CultureInfo.InvariantCulture, " @ {0:0},{1:0}", p.x, p.y); break; }
				}
				Color c = r?.sharedMaterial?.color ?? Color.white;
				string dim = c.r < 0.99f || c.g < 0.99f || c.b < 0.99f ? string.Format(CultureInfo.InvariantCulture, " (color {0:0.##} {1:0.##} {2:0.##} {3:0.##})", c.r, c.g, c.b, c.a)
					: c.a < 0.99f ? string.Format(CultureInfo.InvariantCulture, " (alpha {0:0.##})", c.a) : "";
				if (where == "") continue;
				o.WriteLine($"  [{go.name}] {tm.text.Replace("\r", "").TrimEnd('\n').Replace("\n", " | ")}{where}{dim}");
			}
			foreach (var g in GUI.drawn) o.WriteLine($"  gui: {g}");
			o.Flush();
		}
	}

	public static class GUI
	{
		internal static readonly List<string> drawn = new List<string>();
		/// <summary>
		/// The label is only recorded as text with the rect's corner, for Show to print; nothing is
		/// drawn, unlike Unity.
		/// </summary>
		public static void Label(Rect r, string text) =>
			drawn.Add(string.Format(CultureInfo.InvariantCulture, "{0} @ {1:0},{2:0}", text, r.x, r.y));
	}
}
