// Stand-in for the Unity engine's Object: names, destruction, copying and the scene's kept objects.
// No rendering, physics or sound leaves this process.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_destroyed = false;

		private string m_name = string.Empty;

		public virtual string name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		/// <summary>
		/// Unlike Unity, == is not overloaded, so a destroyed object still compares unequal to
		/// null; only this conversion treats it as gone.
		/// </summary>
		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.m_destroyed;
		}

		public static void Destroy(Object o)
		{
			// Only a GameObject is destroyed here, and at once; Unity would also destroy a lone
			// component, and waits until the end of the frame.
			GameObject go = o as GameObject;
			if (go != null)
			{
				go.destroyTree();
			}
		}

		public static void DontDestroyOnLoad(Object o)
		{
			Host.m_kept.Add((GameObject)o);
		}

		/// <summary>
		/// Copies a GameObject with its children; references into the copied tree point at the copy.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject go = (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = copyTree(go, map);
			foreach (KeyValuePair<Object, Object> kv in map)
			{
				if (kv.Value is Component && !(kv.Value is Transform))
				{
					remapFields((Component)kv.Value, map);
				}
			}
			copy.name = go.name + "(Clone)";
			Host.m_roots.Add(copy);
			if (copy.activeInHierarchy)
			{
				Host.wake(copy);
			}
			return copy;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		private static GameObject copyTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject dst = new GameObject(src.name, false);
			dst.m_active = src.activeSelf;
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localEulerAngles = src.transform.localEulerAngles;
			dst.transform.localScale = src.transform.localScale;
			map[src] = dst;
			map[src.transform] = dst.transform;
			foreach (Component c in src.m_components)
			{
				if (c is Transform)
				{
					continue;
				}
				Component copy = (Component)c.MemberwiseClone();
				copy.m_gameObject = dst;
				MonoBehaviour mb = copy as MonoBehaviour;
				if (mb != null)
				{
					mb.m_awoken = false;
					mb.m_started = false;
				}
				dst.m_components.Add(copy);
				map[c] = copy;
			}
			for (int i = 0; i < src.transform.childCount; i++)
			{
				GameObject child = copyTree(src.transform.GetChild(i).gameObject, map);
				child.transform.m_parent = dst.transform;
				dst.transform.m_children.Add(child.transform);
			}
			return dst;
		}

		// Lists are copied, as Unity serializes them.
		private static void remapFields(Component c, Dictionary<Object, Object> map)
		{
			for (System.Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v is Object && map.ContainsKey((Object)v))
					{
						f.SetValue(c, map[(Object)v]);
					}
					else if (v is IList && !(v is System.Array))
					{
						IList list = (IList)System.Activator.CreateInstance(v.GetType());
						foreach (object e in (IList)v)
						{
							list.Add(e is Object && map.ContainsKey((Object)e) ? map[(Object)e] : e);
						}
						f.SetValue(c, list);
					}
				}
			}
		}
	}
}
