// Stand-in for the Unity engine's GameObject: components, activation and messages.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject : Object
	{
		internal List<Component> m_components = new List<Component>();

		internal bool m_active = true;

		private Transform m_transform;

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			if (inScene)
			{
				Host.m_roots.Add(this);
			}
		}

		public Transform transform
		{
			get { return m_transform; }
		}

		public bool activeSelf
		{
			get { return m_active; }
		}

		public bool activeInHierarchy
		{
			get { return m_active && (m_transform.parent == null || m_transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Switching an object off calls no OnDisable in this stub, unlike Unity, which calls
		/// OnDisable on the object's enabled scripts.
		/// </summary>
		public void SetActive(bool value)
		{
			if (m_active == value)
			{
				return;
			}
			m_active = value;
			if (value && activeInHierarchy)
			{
				Host.wake(this);
			}
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in m_components)
			{
				if (c is T)
				{
					return c as T;
				}
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.m_gameObject = this;
			m_components.Add(c);
			Host.added(c);
			return c;
		}

		/// <summary>
		/// A script without the method is skipped silently here, whereas Unity's default option
		/// reports an error when no receiver is found.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in m_components.ToArray())
			{
				if (c is MonoBehaviour)
				{
					Host.call(c, methodName, value);
				}
			}
		}

		/// <summary>
		/// "root/child/child"; inactive objects are found too.
		/// </summary>
		public static GameObject Find(string path)
		{
			string[] parts = path.Split(new char[] { '/' }, 2);
			foreach (GameObject root in Host.m_roots)
			{
				if (root.name == parts[0])
				{
					if (parts.Length == 1)
					{
						return root;
					}
					Transform t = root.transform.Find(parts[1]);
					if (t != null)
					{
						return t.gameObject;
					}
				}
			}
			return null;
		}

		internal void destroyTree()
		{
			if (m_destroyed)
			{
				return;
			}
			m_destroyed = true;
			if (m_transform.m_parent != null)
			{
				m_transform.m_parent.m_children.Remove(m_transform);
				m_transform.m_parent = null;
			}
			Host.m_roots.Remove(this);
			Host.m_kept.Remove(this);
			foreach (Component c in m_components.ToArray())
			{
				c.m_destroyed = true;
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.m_awoken)
				{
					Host.call(mb, "OnDestroy", null);
				}
			}
			foreach (Transform child in m_transform.m_children.ToArray())
			{
				child.m_parent = null;
				child.gameObject.destroyTree();
			}
			m_transform.m_children.Clear();
		}
	}
}
