// For the host program only (Unity's player loop): the scene registry that Application.LoadLevel
// builds from, and the frame step that runs the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class PendingInvoke
		{
			public MonoBehaviour m_target;
			public string m_method;
			public double m_time;
		}

		internal class Coroutine
		{
			public MonoBehaviour m_owner;
			public IEnumerator m_routine;
		}

		internal static List<GameObject> m_roots = new List<GameObject>();

		internal static HashSet<GameObject> m_kept = new HashSet<GameObject>();

		internal static List<PendingInvoke> m_invokes = new List<PendingInvoke>();

		internal static List<Coroutine> m_coroutines = new List<Coroutine>();

		internal static double m_time = 0;

		private static Dictionary<string, Action> m_scenes = new Dictionary<string, Action>();

		private static List<MonoBehaviour> m_pending = null;

		public static string scene { get; private set; }

		public static void RegisterScene(string name, Action build)
		{
			m_scenes[name] = build;
		}

		/// <summary>
		/// Destroys what DontDestroyOnLoad did not keep, builds the scene, then wakes its scripts.
		/// </summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject go in m_roots.ToArray())
			{
				if (!m_kept.Contains(go))
				{
					Object.Destroy(go);
				}
			}
			m_pending = new List<MonoBehaviour>();
			m_scenes[name]();
			List<MonoBehaviour> pending = m_pending;
			m_pending = null;
			scene = name;
			foreach (MonoBehaviour mb in pending)
			{
				if (!mb.m_destroyed && mb.gameObject.activeInHierarchy)
				{
					wakeOne(mb);
				}
			}
		}

		/// <summary>
		/// Destroys every object, kept ones too, and what is pending.
		/// </summary>
		public static void Clear()
		{
			m_kept.Clear();
			foreach (GameObject go in m_roots.ToArray())
			{
				Object.Destroy(go);
			}
			m_invokes.Clear();
			m_coroutines.Clear();
			m_time = 0;
			scene = null;
		}

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			m_time += deltaTime;
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject root in m_roots.ToArray())
			{
				foreach (MonoBehaviour mb in root.transform.GetComponentsInChildren<MonoBehaviour>())
				{
					scripts.Add(mb);
				}
			}
			foreach (MonoBehaviour mb in scripts)
			{
				if (live(mb) && !mb.m_started)
				{
					mb.m_started = true;
					call(mb, "Start", null);
				}
			}
			// FixedUpdate runs exactly once per frame here, whatever deltaTime is; Unity runs it
			// on a fixed timestep, zero or more times a frame.
			runAll(scripts, "FixedUpdate");
			runAll(scripts, "Update");
			foreach (PendingInvoke i in m_invokes.ToArray())
			{
				if (i.m_time <= m_time + 0.0001 && m_invokes.Remove(i) && !i.m_target.m_destroyed)
				{
					call(i.m_target, i.m_method, null);
				}
			}
			foreach (Coroutine c in m_coroutines.ToArray())
			{
				// Each yield waits one frame here, whatever it returns; Unity would honour
				// WaitForSeconds and its other yield instructions.
				if (c.m_owner.m_destroyed || !c.m_routine.MoveNext())
				{
					m_coroutines.Remove(c);
				}
			}
			runAll(scripts, "LateUpdate");
		}

		private static bool live(MonoBehaviour mb)
		{
			return !mb.m_destroyed && mb.m_awoken && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		private static void runAll(List<MonoBehaviour> scripts, string method)
		{
			foreach (MonoBehaviour mb in scripts)
			{
				if (live(mb) && mb.m_started)
				{
					call(mb, method, null);
				}
			}
		}

		internal static void added(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null)
			{
				return;
			}
			if (m_pending != null)
			{
				m_pending.Add(mb);
			}
			else if (c.gameObject.activeInHierarchy)
			{
				wakeOne(mb);
			}
		}

		/// <summary>
		/// An object turned on: Awake for scripts never woken, then OnEnable, down its active children.
		/// </summary>
		internal static void wake(GameObject go)
		{
			if (m_pending != null)
			{
				return;
			}
			foreach (Component c in go.m_components.ToArray())
			{
				if (c is MonoBehaviour)
				{
					wakeOne((MonoBehaviour)c);
				}
			}
			foreach (Transform child in go.transform.m_children.ToArray())
			{
				if (child.gameObject.activeSelf)
				{
					wake(child.gameObject);
				}
			}
		}

		private static void wakeOne(MonoBehaviour mb)
		{
			if (!mb.m_awoken)
			{
				mb.m_awoken = true;
				call(mb, "Awake", null);
			}
			if (mb.enabled && !mb.m_destroyed)
			{
				call(mb, "OnEnable", null);
			}
		}

		public static MethodInfo FindMethod(Type type, string name)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name)
					{
						return m;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Calls a method by name, public or private, with no argument or the one given. An exception
		/// is printed and the frame goes on, as in Unity.
		/// </summary>
		internal static object call(object target, string name, object value)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null)
			{
				return null;
			}
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[ps.Length];
			if (ps.Length > 0)
			{
				args[0] = value;
			}
			return InvokeMethod(m, target, args);
		}

		public static object InvokeMethod(MethodInfo m, object target, object[] args)
		{
			ParameterInfo[] ps = m.GetParameters();
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] is IConvertible && ps[i].ParameterType != args[i].GetType() && !ps[i].ParameterType.IsEnum)
				{
					args[i] = Convert.ChangeType(args[i], ps[i].ParameterType);
				}
			}
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine("Exception: " + e.InnerException);
				return null;
			}
		}
	}
}
