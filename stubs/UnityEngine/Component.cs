// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour.
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject
		{
			get { return m_gameObject; }
		}

		public Transform transform
		{
			get { return m_gameObject.transform; }
		}

		public override string name
		{
			get { return m_gameObject.name; }
			set { m_gameObject.name = value; }
		}

		public T GetComponent<T>() where T : class
		{
			return m_gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken = false;

		internal bool m_started = false;

		public void Invoke(string methodName, float time)
		{
			Host.m_invokes.Add(new Host.PendingInvoke { m_target = this, m_method = methodName, m_time = Host.m_time + time });
		}

		public void CancelInvoke()
		{
			Host.m_invokes.RemoveAll(i => i.m_target == this);
		}

		/// <summary>
		/// Runs to the first yield at once, then one step a frame.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			// Unity's StartCoroutine returns a Coroutine; this one returns nothing, so no
			// coroutine can be stopped by handle.
			if (routine.MoveNext())
			{
				Host.m_coroutines.Add(new Host.Coroutine { m_owner = this, m_routine = routine });
			}
		}
	}
}
