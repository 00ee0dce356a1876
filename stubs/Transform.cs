// Stand-in for Unity's Transform and RectTransform: local values, the parent chain, children.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 lossyScale { get { return m_parent is null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return m_parent is null ? localPosition : m_parent.position + m_parent.rotation * Vector3.Scale(m_parent.lossyScale, localPosition); }
			set
			{
				if (m_parent is null) { localPosition = value; return; }
				Vector3 l = Quaternion.Inverse(m_parent.rotation) * (value - m_parent.position);
				Vector3 s = m_parent.lossyScale;
				localPosition = new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
			}
		}

		public Quaternion rotation
		{
			get { return m_parent is null ? localRotation : m_parent.rotation * localRotation; }
			set { localRotation = m_parent is null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		/// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
		public Transform parent { get { return m_parent; } set { SetParent(value, true); } }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (m_parent is not null) m_parent.m_children.Remove(this);
			m_parent = p;
			if (p is not null) p.m_children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p is null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
			}
			Engine.refresh(gameObject);
		}

		public Transform root { get { return m_parent is null ? this : m_parent.root; } }
		public int childCount { get { return m_children.Count; } }
		public Transform GetChild(int index) { return m_children[index]; }

		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				t = t.m_children.Find(c => c.name == part);
				if (t is null) return null;
			}
			return t;
		}

		/// <summary>Moves in the transform's own space.</summary>
		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition
		{
			// The local position is used as is in this stub; in Unity anchoredPosition is the
			// pivot's offset from the anchors and can differ from it.
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
		public Vector2 sizeDelta { get; set; }
	}
}
