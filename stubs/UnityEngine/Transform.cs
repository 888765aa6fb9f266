// Stand-in for Unity's Transform and RectTransform: hierarchy, Find, positions (world = parent world + parent scale x local; rotation left out of positions).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component
	{
		[System.NonSerialized] internal Transform _parent;
		[System.NonSerialized] internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent { get { return _parent; } set { SetParent(value); } }
		public Transform root { get { return _parent == null ? this : _parent.root; } }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 world = position;
			if (_parent != null) _parent.children.Remove(this);
			else Player.roots.Remove(gameObject);
			_parent = p;
			if (p != null) p.children.Add(this);
			else Player.roots.Add(gameObject);
			if (worldPositionStays) position = world;
			Player.refresh(gameObject);
		}

		public Vector3 lossyScale
		{
			get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		public Vector3 position
		{
			// Positions ignore each parent's rotation, unlike Unity, where a rotated parent turns
			// its children's offsets.
			get { return _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition); }
			set
			{
				if (_parent == null) { localPosition = value; return; }
				Vector3 s = _parent.lossyScale, d = value - _parent.position;
				localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
			}
		}

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Euler(value.eulerAngles - _parent.rotation.eulerAngles); }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
		{
			// relativeTo is ignored, so Space.World turns about local axes, unlike Unity.
			localRotation = Quaternion.Euler(localRotation.eulerAngles + axis * angle);
		}

		public Transform Find(string path)
		{
			Transform cur = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in cur.children) if (c.name == part) { next = c; break; }
				if (next == null) return null;
				cur = next;
			}
			return cur;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}
}
