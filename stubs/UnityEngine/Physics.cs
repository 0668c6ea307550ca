// Stand-in for Unity's engine: plain 2D physics without a solver. Bodies move by velocity, gravity and force,
// hinged bodies stay pinned, boxes that begin to overlap send trigger or collision messages, and rays hit boxes.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;
		public bool isKinematic;
		public float mass = 1;
		public float drag;
		public float angularDrag = 0.05f;
		internal Vector2 force;

		public void AddForce(Vector2 force)
		{
			this.force += force;
		}
	}

	public class Collider2D : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal Vector2 extents => new Vector2(size.x * System.MathF.Abs(transform.localScale.x), size.y * System.MathF.Abs(transform.localScale.y)) / 2;
		internal Vector2 min => (Vector2)transform.position - extents;
		internal Vector2 max => (Vector2)transform.position + extents;
	}

	public class HingeJoint2D : Component
	{
		public Rigidbody2D connectedBody;
		public Vector2 connectedAnchor;
		public bool useLimits;
		public JointAngleLimits2D limits;
	}

	public struct JointAngleLimits2D
	{
		public float min, max;
	}

	public struct ContactPoint2D
	{
		public Vector2 point;
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public Rigidbody2D rigidbody;
		public ContactPoint2D[] contacts;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public float fraction;

		public static implicit operator bool(RaycastHit2D hit) => hit.collider;
	}

	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Terrain", "Inactive" };

		public int value;

		public static int NameToLayer(string layerName) => System.Array.IndexOf(names, layerName);
		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			var hit = new RaycastHit2D();
			direction = direction.normalized;
			foreach (BoxCollider2D box in Engine.All<BoxCollider2D>())
			{
				// Triggers are always skipped here, whereas Unity's Raycast hits them when
				// Physics2D.queriesHitTriggers is set, which is the default.
				if (box.isTrigger || (layerMask & 1 << box.gameObject.layer) == 0)
				{
					continue;
				}
				float near = 0, far = distance;
				Slab(origin.x, direction.x, box.min.x, box.max.x, ref near, ref far);
				Slab(origin.y, direction.y, box.min.y, box.max.y, ref near, ref far);
				if (near <= far && (!hit || near / distance < hit.fraction))
				{
					hit = new RaycastHit2D { collider = box, fraction = near / distance };
				}
			}
			return hit;
		}

		static void Slab(float origin, float direction, float min, float max, ref float near, ref float far)
		{
			if (System.MathF.Abs(direction) < 1e-6f)
			{
				far = origin < min || origin > max ? -1 : far;
				return;
			}
			float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
			near = System.MathF.Max(near, System.MathF.Min(t1, t2));
			far = System.MathF.Min(far, System.MathF.Max(t1, t2));
		}

		/// <summary>
		/// This stub has no solver, so overlapping bodies pass through each other and only the
		/// Enter messages are sent. Unity pushes colliding bodies apart and also sends Stay and
		/// Exit messages.
		/// </summary>
		internal static void Step()
		{
			foreach (Rigidbody2D body in Engine.All<Rigidbody2D>())
			{
				// A body with a hinge joint does not move at all in this stub, whereas Unity's
				// hinge lets it swing about its anchor, within its limits when useLimits is set.
				if (!body.isKinematic && !body.GetComponent<HingeJoint2D>())
				{
					body.velocity += (gravity * body.gravityScale + body.force / body.mass) * Time.fixedDeltaTime;
					body.velocity *= 1 / (1 + Time.fixedDeltaTime * body.drag);
					body.transform.position = (Vector2)body.transform.position + body.velocity * Time.fixedDeltaTime;
				}
				body.force = Vector2.zero;
			}
			var touching = new HashSet<(Collider2D, Collider2D)>();
			List<BoxCollider2D> boxes = Engine.All<BoxCollider2D>();
			for (int i = 0; i < boxes.Count; i++)
			{
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider2D a = boxes[i], b = boxes[j];
					Vector2 min = new Vector2(System.MathF.Max(a.min.x, b.min.x), System.MathF.Max(a.min.y, b.min.y));
					Vector2 max = new Vector2(System.MathF.Min(a.max.x, b.max.x), System.MathF.Min(a.max.y, b.max.y));
					if (!a || !b || !a.GetComponent<Rigidbody2D>() && !b.GetComponent<Rigidbody2D>() || min.x >= max.x || min.y >= max.y)
					{
						continue;
					}
					touching.Add((a, b));
					if (Engine.touching.Contains((a, b)))
					{
						continue;
					}
					if (a.isTrigger || b.isTrigger)
					{
						Engine.SendMessage(a.gameObject, "OnTriggerEnter2D", b);
						Engine.SendMessage(b.gameObject, "OnTriggerEnter2D", a);
						continue;
					}
					var contacts = new[] { new ContactPoint2D { point = (min + max) / 2 } };
					Engine.SendMessage(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject, rigidbody = b.GetComponent<Rigidbody2D>(), contacts = contacts });
					Engine.SendMessage(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject, rigidbody = a.GetComponent<Rigidbody2D>(), contacts = contacts });
				}
			}
			Engine.touching = touching;
		}
	}
}
