// Stand-in for the Unity engine (UnityEngine): Transform, the position, rotation and scale of a
// GameObject and its place in the hierarchy.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; }
		public Vector3 localScale { get; set; }

		internal Transform()
		{
			localRotation = Quaternion.identity;
			localScale = Vector3.one;
		}

		public Vector3 position
		{
			get { return m_parent == null ? localPosition : m_parent.ToWorld(localPosition); }
			set { localPosition = m_parent == null ? value : m_parent.FromWorld(value); }
		}

		public Quaternion rotation
		{
			get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
			set { localRotation = m_parent == null ? value : Inverse(m_parent.rotation) * value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		// Setting the parent keeps the world position, rotation and scale, as in Unity.
		public Transform parent
		{
			get { return m_parent; }
			set
			{
				if (ReferenceEquals(value, m_parent)) return;
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				if (m_parent != null) m_parent.m_children.Remove(this);
				m_parent = value;
				if (value != null) value.m_children.Add(this);
				position = pos;
				rotation = rot;
				localScale = value == null ? scale : Div(scale, value.lossyScale);
				GameObject.Refresh(gameObject);
			}
		}

		public int GetChildCount() { return m_children.Count; }
		public Transform GetChild(int index) { return m_children[index]; }

		public Transform FindChild(string name)
		{
			// This matches direct children by exact name only, unlike Unity's Find, which also
			// follows a path such as "a/b" down the hierarchy.
			foreach (Transform t in m_children) if (t.name == name) return t;
			return null;
		}

		Vector3 lossyScale { get { return m_parent == null ? localScale : Mul(m_parent.lossyScale, localScale); } }

		Vector3 ToWorld(Vector3 p)
		{
			Vector3 v = localRotation * Mul(localScale, p) + localPosition;
			return m_parent == null ? v : m_parent.ToWorld(v);
		}

		Vector3 FromWorld(Vector3 p)
		{
			Vector3 v = m_parent == null ? p : m_parent.FromWorld(p);
			return Div(Inverse(localRotation) * (v - localPosition), localScale);
		}

		static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
		static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z)); }
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
	}
}
