// Stand-in for the Unity engine's Transform: the hierarchy and local values; rotation is kept,
// not applied to world positions.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform m_parent;

		internal List<Transform> m_children = new List<Transform>();

		public Vector3 localPosition { get; set; }

		public Vector3 localEulerAngles { get; set; }

		public Vector3 localScale { get; set; } = Vector3.one;

		/// <summary>
		/// Local values stay as they are, so the world position follows the new parent; Unity
		/// instead keeps the world position when parent is set.
		/// </summary>
		public Transform parent
		{
			get { return m_parent; }
			set
			{
				if (m_parent != null)
				{
					m_parent.m_children.Remove(this);
				}
				else
				{
					Host.m_roots.Remove(gameObject);
				}
				m_parent = value;
				if (value != null)
				{
					value.m_children.Add(this);
				}
				else
				{
					Host.m_roots.Add(gameObject);
				}
			}
		}

		public int childCount
		{
			get { return m_children.Count; }
		}

		public Transform GetChild(int index)
		{
			return m_children[index];
		}

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.m_children.Find(c => c.name == part);
				if (t == null)
				{
					return null;
				}
			}
			return t;
		}

		internal Vector3 lossyScale
		{
			get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return m_parent == null ? localPosition : m_parent.position + Vector3.Scale(m_parent.lossyScale, localPosition); }
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 d = point - position;
			Vector3 s = lossyScale;
			return new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
		}

		/// <summary>
		/// Inactive children are searched too, unlike Unity's default, which skips them.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> found = new List<T>();
			collect(found);
			return found.ToArray();
		}

		private void collect<T>(List<T> found) where T : class
		{
			foreach (Component c in gameObject.m_components)
			{
				if (c is T)
				{
					found.Add(c as T);
				}
			}
			foreach (Transform child in m_children)
			{
				child.collect(found);
			}
		}
	}
}
