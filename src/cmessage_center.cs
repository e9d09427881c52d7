/*
 * add_message only queues a message, and handles such as director register through add_handle.
 * Delivery happens in the next Update, where every queued message goes to every handle in the
 * order each was added.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Queues messages and hands each one to every handle on the next Update.
/// </summary>
public class cmessage_center : MonoBehaviour
{
	public static cmessage_center _instance = null;

	private List<s_message> m_messages = new List<s_message>();

	private List<IMessage> m_handles = new List<IMessage>();

	void Awake()
	{
		if (_instance == null)
			_instance = this;
	}

	void OnDestroy()
	{
		if (_instance == this)
		{
			GameObject.Destroy(this.gameObject);
			_instance = null;
		}
	}

	public void add_message(s_message message)
	{
		m_messages.Add(message);
	}

	public void add_handle(IMessage handle)
	{
		m_handles.Add(handle);
	}

	void Update()
	{
		// A new list is swapped in before delivery, so messages added by a handle meanwhile wait
		// for the next Update; the handles are copied so that add_handle during delivery cannot
		// change the loop.
		List<s_message> messages = m_messages;
		m_messages = new List<s_message>();
		foreach (s_message m in messages)
		{
			foreach (IMessage h in m_handles.ToArray())
			{
				h.message(m);
			}
		}
	}
}
