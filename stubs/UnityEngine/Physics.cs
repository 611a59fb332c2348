// Stand-in for Unity's physics (not rebuilt): bodies move by their velocity, box colliders are
// axis-aligned boxes, overlaps raise trigger and collision messages, rays find the nearest box.
// Colliders do not push each other apart; there is no gravity, suspension, grip or steering.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1 }

	public sealed class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1;

		public void MovePosition(Vector3 position) => transform.position = position;

		/// <summary>Impulse changes velocity by force/mass, Force by force*deltaTime/mass.</summary>
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
			velocity = velocity + force * (mode == ForceMode.Impulse ? 1 : Time.deltaTime) / mass;
	}

	public class Collider : Component
	{
		public bool isTrigger;
		/// <summary>The Rigidbody on this object or the nearest parent.</summary>
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() is Rigidbody rb) return rb;
				return null;
			}
		}
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>World box: centre and size in the object's space, scaled; rotation ignored.</summary>
		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale, c = transform.position + Vector3.Scale(s, center);
			Vector3 half = new Vector3(Math.Abs(s.x * size.x), Math.Abs(s.y * size.y), Math.Abs(s.z * size.z)) / 2;
			min = c - half; max = c + half;
		}
	}

	/// <summary>motorTorque pushes its Rigidbody along the wheel's forward (torque / radius); brakeTorque slows it.</summary>
	public sealed class WheelCollider : Collider
	{
		public float radius = 0.5f;
		public float motorTorque;
		public float brakeTorque;
	}

	public sealed class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject => collider.gameObject;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public float distance { get; internal set; }
		public Vector3 point { get; internal set; }
		public Transform transform => collider?.transform;
	}

	public static class Physics
	{
		static Dictionary<(BoxCollider, BoxCollider), bool> touching = new Dictionary<(BoxCollider, BoxCollider), bool>();

		internal static void Reset() { touching.Clear(); boxesVersion = -1; }

		static List<BoxCollider> boxes;
		static int boxesVersion = -1;

		/// <summary>The live box colliders, found again only after the scene has changed.</summary>
		static List<BoxCollider> Boxes()
		{
			if (boxesVersion != Host.version)
			{
				boxes = Host.objects.Where(o => o.Alive && !o.isPrefab && o.activeInHierarchy)
					.SelectMany(o => o.components.OfType<BoxCollider>()).Where(b => b.Alive).ToList();
				boxesVersion = Host.version;
			}
			return boxes;
		}

		/// <summary>The nearest box the ray enters within maxDistance (triggers too); a box the ray starts inside is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			direction.Normalize();
			float best = float.MaxValue;
			foreach (BoxCollider box in Boxes())
			{
				box.Bounds(out Vector3 min, out Vector3 max);
				float near = 0, far = maxDistance;
				bool inside = true, miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					float o = i == 0 ? origin.x : i == 1 ? origin.y : origin.z, d = i == 0 ? direction.x : i == 1 ? direction.y : direction.z;
					float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
					inside &= o >= lo && o <= hi;
					if (Math.Abs(d) < 1e-9f) { miss = o < lo || o > hi; continue; }
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
					miss = near > far;
				}
				if (inside || miss || near >= best) continue;
				best = near;
				hitInfo = new RaycastHit { collider = box, distance = near, point = origin + direction * near };
			}
			return hitInfo.collider != null;
		}

		/// <summary>One physics step: wheels drive, bodies move, then overlaps send Enter, Stay and Exit messages.</summary>
		internal static void Step(float dt)
		{
			var live = Host.objects.Where(o => o.Alive && !o.isPrefab && o.activeInHierarchy).ToList();
			foreach (WheelCollider wheel in live.SelectMany(o => o.components.OfType<WheelCollider>()).ToList())
			{
				Rigidbody rb = wheel.attachedRigidbody;
				if (rb == null) continue;
				rb.velocity = rb.velocity + wheel.transform.forward * (wheel.motorTorque / wheel.radius * dt / rb.mass);
				float slow = wheel.brakeTorque / wheel.radius * dt / rb.mass, speed = rb.velocity.magnitude;
				if (slow > 0 && speed > 0) rb.velocity = rb.velocity * (Math.Max(0, speed - slow) / speed);
			}
			foreach (Rigidbody rb in live.SelectMany(o => o.components.OfType<Rigidbody>()).ToList())
				rb.transform.position = rb.transform.position + rb.velocity * dt;

			List<BoxCollider> all = Boxes();
			int n = all.Count;
			var min = new Vector3[n]; var max = new Vector3[n]; var body = new Rigidbody[n];
			for (int i = 0; i < n; i++) { all[i].Bounds(out min[i], out max[i]); body[i] = all[i].attachedRigidbody; }
			var now = new Dictionary<(BoxCollider, BoxCollider), bool>();
			for (int i = 0; i < n; i++)
				for (int j = i + 1; j < n; j++)
				{
					if ((body[i] == null && body[j] == null) || body[i] == body[j]) continue;
					if (min[i].x < max[j].x && min[j].x < max[i].x && min[i].y < max[j].y && min[j].y < max[i].y && min[i].z < max[j].z && min[j].z < max[i].z)
						now[(all[i], all[j])] = all[i].isTrigger || all[j].isTrigger;
				}
			var before = touching;
			touching = now;
			foreach (var pair in now)
				Notify(pair.Key.Item1, pair.Key.Item2, pair.Value, before.ContainsKey(pair.Key) ? "Stay" : "Enter");
			foreach (var pair in before)
				if (!now.ContainsKey(pair.Key) && pair.Key.Item1.Alive && pair.Key.Item2.Alive
					&& pair.Key.Item1.gameObject.activeInHierarchy && pair.Key.Item2.gameObject.activeInHierarchy)
					Notify(pair.Key.Item1, pair.Key.Item2, pair.Value, "Exit");
		}

		static void Notify(BoxCollider a, BoxCollider b, bool trigger, string phase)
		{
			Tell(a, b, trigger, phase);
			Tell(b, a, trigger, phase);
		}

		/// <summary>The message goes to the collider's object and to its Rigidbody's object.</summary>
		static void Tell(Collider self, Collider other, bool trigger, string phase)
		{
			if (!self.Alive || !other.Alive) return;
			string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
			object arg = trigger ? other : new Collision { collider = other };
			var receivers = new List<GameObject> { self.gameObject };
			GameObject body = self.attachedRigidbody?.gameObject;
			if (body != null && body != self.gameObject) receivers.Add(body);
			foreach (GameObject go in receivers)
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						Host.Call(c, message, arg);
		}
	}
}
