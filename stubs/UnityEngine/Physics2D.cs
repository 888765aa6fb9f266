// Stand-in for Unity's 2D physics: bodies move by velocity each step; box overlaps send OnCollisionEnter2D/Exit2D to both objects (no gravity, no push-back).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool simulated = true;
	}

	public class BoxCollider2D : Behaviour
	{
		public Vector2 size = Vector2.one;
		public Vector2 offset;

		internal bool inWorld(out Rigidbody2D body)
		{
			body = GetComponent<Rigidbody2D>();
			return enabled && gameObject.live && (body == null || body.simulated);
		}
		internal bool overlaps(BoxCollider2D o)
		{
			Vector3 a = transform.position, sa = transform.lossyScale, b = o.transform.position, sb = o.transform.lossyScale;
			// Boxes are compared as axis-aligned rectangles scaled by lossyScale, ignoring
			// rotation, which Unity's colliders take into account.
			float ax = a.x + offset.x * sa.x, ay = a.y + offset.y * sa.y, bx = b.x + o.offset.x * sb.x, by = b.y + o.offset.y * sb.y;
			return System.Math.Abs(ax - bx) * 2 < System.Math.Abs(size.x * sa.x) + System.Math.Abs(o.size.x * sb.x)
				&& System.Math.Abs(ay - by) * 2 < System.Math.Abs(size.y * sa.y) + System.Math.Abs(o.size.y * sb.y);
		}
	}

	public class Collision2D
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public static class Physics2D
	{
		internal static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();

		internal static void step()
		{
			List<BoxCollider2D> still = new List<BoxCollider2D>(), moving = new List<BoxCollider2D>();
			foreach (Component c in Player.bodies.ToArray())
			{
				if (c.destroyed) continue;
				if (c is Rigidbody2D rb && rb.simulated && rb.gameObject.live)
					rb.transform.position += (Vector3)(rb.velocity * Player.step);
				else if (c is BoxCollider2D box && box.inWorld(out Rigidbody2D body))
				{
					if (body != null) moving.Add(box);
					else still.Add(box);
				}
			}
			HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			// Each moving box against the still boxes and the moving boxes after it, so a pair is seen once.
			for (int i = 0; i < moving.Count; i++)
			{
				BoxCollider2D a = moving[i];
				for (int j = i + 1; j < moving.Count; j++) touch(a, moving[j], now);
				foreach (BoxCollider2D b in still) touch(a, b, now);
			}
			foreach ((BoxCollider2D a, BoxCollider2D b) in now)
				if (!contacts.Contains((a, b))) notify(a, b, "OnCollisionEnter2D");
			foreach ((BoxCollider2D a, BoxCollider2D b) in contacts)
				if (!now.Contains((a, b))) notify(a, b, "OnCollisionExit2D");
			contacts = now;
		}

		static void touch(BoxCollider2D a, BoxCollider2D b, HashSet<(BoxCollider2D, BoxCollider2D)> now)
		{
			if (a.gameObject != b.gameObject && a.overlaps(b)) now.Add((a, b));
		}

		static void notify(BoxCollider2D a, BoxCollider2D b, string message)
		{
			if (a.destroyed || b.destroyed) return;
			Player.send(a.gameObject, message, new Collision2D { gameObject = b.gameObject });
			Player.send(b.gameObject, message, new Collision2D { gameObject = a.gameObject });
		}
	}
}
