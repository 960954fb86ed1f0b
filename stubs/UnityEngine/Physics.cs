// Stand-in for the Unity engine (UnityEngine): a plain physics, no more than a run needs.
// Bodies move under their forces, torques and gravity on each fixed step; colliders are boxes,
// spheres and capsules; a wheel that touches the ground pushes its body with its motor torque and
// holds it with its brake torque; a body whose colliders sink into a static collider is lifted
// out and tips about its contact; raycasts and triggers (enter, stay, exit) answer from the
// colliders placed. Written from Unity's API docs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public static class LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
		// Unity's built-in layers, then each named user layer in the order first asked for.
		public static int NameToLayer(string name)
		{
			int i = names.IndexOf(name);
			if (i >= 0) return i;
			names.Add(name);
			return names.Count - 1;
		}
	}

	public class Rigidbody : Component
	{
		public float mass = 1f, drag, angularDrag = 0.05f, maxAngularVelocity = 7f;
		public bool useGravity = true, isKinematic;
		public int solverIterationCount = 6;
		public Vector3 velocity, angularVelocity, centerOfMass;
		public RigidbodyConstraints constraints;
		internal Vector3 force, torque;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }
		internal Vector3 GetPointVelocity(Vector3 at) { return velocity + Vector3.Cross(angularVelocity, at - worldCenterOfMass); }

		public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
		public void AddForce(Vector3 f, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: force += f / mass; break;
				case ForceMode.Acceleration: force += f; break;
				case ForceMode.Impulse: velocity += f / mass; break;
				default: velocity += f; break;
			}
		}
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		// The body's inertia is taken as its mass about every axis.
		public void AddTorque(Vector3 t) { AddTorque(t, ForceMode.Force); }
		public void AddTorque(Vector3 t, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: torque += t / mass; break;
				case ForceMode.Acceleration: torque += t; break;
				case ForceMode.Impulse: angularVelocity += t / mass; break;
				default: angularVelocity += t; break;
			}
		}
		public void AddTorque(float x, float y, float z) { AddTorque(new Vector3(x, y, z)); }
		public void AddRelativeTorque(Vector3 t, ForceMode mode = ForceMode.Force) { AddTorque(transform.rotation * t, mode); }
		public void AddRelativeTorque(float x, float y, float z) { AddRelativeTorque(new Vector3(x, y, z)); }
		public void AddForceAtPosition(Vector3 f, Vector3 at) { AddForceAtPosition(f, at, ForceMode.Force); }
		public void AddForceAtPosition(Vector3 f, Vector3 at, ForceMode mode)
		{
			AddForce(f, mode);
			AddTorque(Vector3.Cross(at - worldCenterOfMass, f), mode);
		}
	}

	public class Collider : Component
	{
		internal bool enabledValue = true;
		public bool enabled { get { return enabledValue; } set { enabledValue = value; } }
		public bool isTrigger;
		public Vector3 center;
		internal readonly HashSet<Collider> touching = new HashSet<Collider>();

		public Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r) return r; } return null; }
		}
		internal virtual Vector3 Extents { get { return Vector3.zero; } }
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale, e = Vector3.Scale(Extents, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
				return new Bounds(transform.TransformPoint(center), e * 2f);
			}
		}
		internal bool Live { get { return this && enabledValue && gameObject.activeInHierarchy && !gameObject.isTemplate; } }
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
		public bool Intersects(Bounds b) { return min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 Extents { get { return size * 0.5f; } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override Vector3 Extents { get { return new Vector3(radius, radius, radius); } }
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f, height = 2f;
		public int direction = 1;
		internal override Vector3 Extents
		{
			get
			{
				float h = Math.Max(height * 0.5f, radius);
				return new Vector3(direction == 0 ? h : radius, direction == 1 ? h : radius, direction == 2 ? h : radius);
			}
		}
	}

	public struct WheelFrictionCurve
	{
		public float stiffness;
	}

	public struct WheelHit
	{
		public Collider collider;
		public Vector3 point, normal;
	}

	public class WheelCollider : Collider
	{
		public float radius = 0.5f, suspensionDistance = 0.3f, motorTorque, brakeTorque, steerAngle, mass = 1f;
		public WheelFrictionCurve forwardFriction = new WheelFrictionCurve { stiffness = 1f };
		public float rpm { get; internal set; }
		internal override Vector3 Extents { get { return new Vector3(radius, radius, radius); } }

		bool GroundHit(out RaycastHit hit)
		{
			hit = new RaycastHit();
			return Live && Physics.Raycast(transform.TransformPoint(center), -transform.up, out hit, suspensionDistance + radius, this);
		}
		public bool isGrounded { get { RaycastHit h; return GroundHit(out h); } }
		public bool GetGroundHit(out WheelHit hit)
		{
			RaycastHit h;
			hit = new WheelHit();
			if (!GroundHit(out h)) return false;
			hit.collider = h.collider; hit.point = h.point; hit.normal = h.normal;
			return true;
		}

		// A grounded wheel drives its body along the ground with its motor torque, and its brake
		// torque takes speed off along the ground; both limited by the wheel's grip.
		internal void Drive(Rigidbody body, float dt)
		{
			RaycastHit h;
			if (!GroundHit(out h)) { rpm = Mathf.Lerp(rpm, motorTorque > 0 ? rpm + motorTorque * dt : 0, 0.1f); return; }
			Vector3 along = Vector3.Cross(h.normal, Vector3.forward).normalized; // +x on flat ground
			float grip = forwardFriction.stiffness;
			float speed = Vector3.Dot(body.velocity, along);
			body.AddForce(along * (motorTorque / radius * grip / Math.Max(body.mass, 1e-3f)) , ForceMode.Acceleration);
			float brake = brakeTorque / radius * grip / Math.Max(body.mass, 1e-3f) * dt;
			body.velocity -= along * (Math.Abs(speed) <= brake ? speed : Math.Sign(speed) * brake);
			rpm = speed / (2f * Mathf.PI * radius) * 60f;
		}
	}

	public struct JointMotor { public float targetVelocity, force; }
	public struct SoftJointLimit { public float spring, damper; }

	// A joint holds its body's anchor on the connected body (on the world when none); the body
	// still turns freely about it. As with Unity's default, the connected anchor is worked out
	// from where the two bodies are when the joint first acts.
	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 anchor, connectedAnchor, axis = Vector3.right;
		internal bool configured;

		internal void Hold(Rigidbody body)
		{
			Vector3 at = transform.TransformPoint(anchor);
			if (!configured) connectedAnchor = connectedBody ? connectedBody.transform.InverseTransformPoint(at) : at;
			configured = true;
			Vector3 target = connectedBody ? connectedBody.transform.TransformPoint(connectedAnchor) : connectedAnchor;
			transform.position += target - at;
			body.velocity = connectedBody ? connectedBody.velocity : Vector3.zero;
		}
	}

	public class HingeJoint : Joint
	{
		public JointMotor motor;
	}

	public class ConfigurableJoint : Joint
	{
		public SoftJointLimit angularZLimit;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point, normal;
		public float distance;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<long> ignoredLayers = new HashSet<long>();

		public static void IgnoreLayerCollision(int a, int b) { IgnoreLayerCollision(a, b, true); }
		public static void IgnoreLayerCollision(int a, int b, bool ignore)
		{
			long k = Math.Min(a, b) * 64L + Math.Max(a, b);
			if (ignore) ignoredLayers.Add(k); else ignoredLayers.Remove(k);
		}
		public static bool GetIgnoreLayerCollision(int a, int b) { return ignoredLayers.Contains(Math.Min(a, b) * 64L + Math.Max(a, b)); }

		// The scene's colliders are gathered once a frame of a run (objects made during a frame
		// are scene loads, whose first frame comes next); whether each one is live is asked every time.
		static List<Collider> frameColliders = new List<Collider>();
		static int collidersFrame = -1;
		static GameObject collidersFirst;
		static IEnumerable<Collider> Colliders()
		{
			GameObject first = Engine.LiveObjects().FirstOrDefault();
			if (collidersFrame != Time.frameCount || !ReferenceEquals(collidersFirst, first))
			{
				frameColliders = Engine.LiveComponents().OfType<Collider>().ToList();
				collidersFrame = Time.frameCount; collidersFirst = first;
			}
			return frameColliders.Where(c => c.Live);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { RaycastHit h; return Raycast(origin, direction, out h, maxDistance); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) { return Raycast(origin, direction, out hit, maxDistance, null); }

		// Against the solid colliders that are not part of the caster's own body: each collider is
		// its bounding box.
		internal static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, Collider caster)
		{
			hit = new RaycastHit();
			direction = direction.normalized;
			Rigidbody own = caster != null ? caster.attachedRigidbody : null;
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in Colliders())
			{
				if (c.isTrigger || c is WheelCollider || c == caster) continue;
				if (own != null && c.attachedRigidbody == own) continue;
				float d;
				Vector3 normal;
				if (!RayBox(origin, direction, c.bounds, out d, out normal) || d > best) continue;
				best = d;
				found = true;
				hit = new RaycastHit { collider = c, distance = d, point = origin + direction * d, normal = normal };
			}
			return found;
		}

		// A ray that starts inside a box does not hit it, as in Unity.
		static bool RayBox(Vector3 o, Vector3 dir, Bounds b, out float dist, out Vector3 normal)
		{
			float tMin = 0f, tMax = float.MaxValue;
			normal = Vector3.up;
			if (o.x > b.min.x && o.x < b.max.x && o.y > b.min.y && o.y < b.max.y) { dist = 0; return false; }
			Vector3 n = Vector3.zero;
			for (int i = 0; i < 3; i++)
			{
				float lo = b.min[i], hi = b.max[i];
				if (Math.Abs(dir[i]) < 1e-6f) { if (o[i] < lo || o[i] > hi) { dist = 0; return false; } continue; }
				float t1 = (lo - o[i]) / dir[i], t2 = (hi - o[i]) / dir[i];
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				if (t1 > tMin) { tMin = t1; n = Vector3.zero; n[i] = -Math.Sign(dir[i]); }
				tMax = Math.Min(tMax, t2);
				if (tMin > tMax) { dist = 0; return false; }
			}
			dist = tMin;
			if (n != Vector3.zero) normal = n;
			return true;
		}

		// One fixed step for every body, then contacts with the static colliders, then triggers.
		public static void Step(float dt)
		{
			List<Collider> colliders = Colliders().ToList();
			List<Collider> statics = colliders.Where(c => !c.isTrigger && !(c is WheelCollider) && c.attachedRigidbody == null).ToList();
			foreach (Rigidbody body in Engine.LiveComponents().OfType<Rigidbody>().Where(b => b.gameObject.activeInHierarchy).ToList())
			{
				if (body.isKinematic) { body.force = body.torque = Vector3.zero; continue; }
				foreach (WheelCollider w in colliders.OfType<WheelCollider>().Where(w => w.attachedRigidbody == body)) w.Drive(body, dt);
				Vector3 acc = body.force + (body.useGravity ? gravity : Vector3.zero);
				body.velocity = (body.velocity + acc * dt) * (1f / (1f + body.drag * dt));
				body.angularVelocity = Vector3.ClampMagnitude((body.angularVelocity + body.torque * dt) * (1f / (1f + body.angularDrag * dt)), body.maxAngularVelocity);
				body.force = body.torque = Vector3.zero;
				Freeze(body);
				body.transform.position += body.velocity * dt;
				float w2 = body.angularVelocity.magnitude;
				if (w2 > 1e-6f)
				{
					// The body turns about its centre of mass.
					Vector3 com = body.worldCenterOfMass;
					Quaternion turn = Quaternion.AngleAxis(w2 * dt * Mathf.Rad2Deg, body.angularVelocity);
					body.transform.rotation = turn * body.transform.rotation;
					body.transform.position = com + turn * (body.transform.position - com);
				}
				Rest(body, colliders.Where(c => !c.isTrigger && c.attachedRigidbody == body), statics);
				foreach (Joint j in body.GetComponents(typeof(Joint))) j.Hold(body);
			}
			Triggers(colliders);
		}

		static void Freeze(Rigidbody b)
		{
			RigidbodyConstraints c = b.constraints;
			if ((c & RigidbodyConstraints.FreezePositionX) != 0) b.velocity.x = 0;
			if ((c & RigidbodyConstraints.FreezePositionY) != 0) b.velocity.y = 0;
			if ((c & RigidbodyConstraints.FreezePositionZ) != 0) b.velocity.z = 0;
			if ((c & RigidbodyConstraints.FreezeRotationX) != 0) b.angularVelocity.x = 0;
			if ((c & RigidbodyConstraints.FreezeRotationY) != 0) b.angularVelocity.y = 0;
			if ((c & RigidbodyConstraints.FreezeRotationZ) != 0) b.angularVelocity.z = 0;
		}

		// A body's collider that sinks into the top of a static collider lifts the body out; at
		// each such contact an upward impulse stops the contact point's fall and turns the body
		// about its centre of mass (inertia taken as its mass), so a body resting on one end tips.
		// On contacts at both ends the impulses are shared out over solverIterationCount passes.
		static void Rest(Rigidbody body, IEnumerable<Collider> own, List<Collider> statics)
		{
			var contacts = new List<Vector3>();
			var sunk = new List<float>();
			foreach (Collider c in own)
			{
				Bounds b = c.bounds;
				foreach (Collider s in statics)
				{
					if (GetIgnoreLayerCollision(c.gameObject.layer, s.gameObject.layer)) continue;
					Bounds g = s.bounds;
					if (b.max.x < g.min.x || b.min.x > g.max.x || b.min.y >= g.max.y || b.max.y < g.min.y) continue;
					sunk.Add(g.max.y - b.min.y);
					contacts.Add(new Vector3(b.center.x, g.max.y, b.center.z));
				}
			}
			if (contacts.Count == 0) return;
			// Lifted out by its rear-most contact's sinking, the body turns about that contact so
			// that its front-most one rises by its own: a body resting on both ends is not tipped.
			float rear = contacts.Min(p => p.x), front = contacts.Max(p => p.x);
			float rearLift = contacts.Select((p, i) => p.x == rear ? sunk[i] : 0f).Max();
			float frontLift = contacts.Select((p, i) => p.x == front ? sunk[i] : 0f).Max();
			bool bothEnds = front - rear > 0.1f;
			body.transform.position += new Vector3(0, rearLift, 0);
			if (bothEnds)
			{
				Vector3 pivot = contacts.First(p => p.x == rear);
				Quaternion turn = Quaternion.AngleAxis(Mathf.Atan2(frontLift - rearLift, front - rear) * Mathf.Rad2Deg, Vector3.forward);
				body.transform.rotation = turn * body.transform.rotation;
				body.transform.position = pivot + turn * (body.transform.position - pivot);
			}
			for (int k = 0; k < (bothEnds ? body.solverIterationCount : 1); k++)
			foreach (Vector3 p in contacts)
			{
				Vector3 r = p - body.worldCenterOfMass;
				float fall = -body.GetPointVelocity(p).y;
				if (fall <= 0) continue;
				float dv = fall / (contacts.Count * (1f + r.x * r.x));
				body.velocity.y += dv;
				body.angularVelocity.z += r.x * dv;
			}
			if (body.velocity.y < 0) body.velocity.y = 0;
		}

		static void Triggers(List<Collider> colliders)
		{
			foreach (Collider t in colliders.Where(c => c.isTrigger))
				foreach (Collider o in colliders)
				{
					if (o == t || o is WheelCollider || (t.attachedRigidbody == null && o.attachedRigidbody == null)) continue;
					bool now = t.bounds.Intersects(o.bounds);
					string message = now ? (t.touching.Add(o) ? "OnTriggerEnter" : "OnTriggerStay") : t.touching.Remove(o) ? "OnTriggerExit" : null;
					if (message == null) continue;
					Engine.SendTo(t.gameObject, message, o);
					Engine.SendTo(o.gameObject, message, t);
				}
		}
	}
}
