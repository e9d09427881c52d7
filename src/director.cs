using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the scene's units by name and plays the animations that "play_director" messages name.
/// </summary>
public class director : MonoBehaviour, IMessage
{
	public static director _instance = null;

	public List<GameObject> m_units = new List<GameObject>();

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

	void Start()
	{
		cmessage_center._instance.add_handle(this);
	}

	public GameObject get_unit(string name)
	{
		return m_units.Find(u => u.name == name);
	}

	void IMessage.net_message(s_net_message message)
	{
	}

	void IMessage.message(s_message message)
	{
		// m_string holds the unit's action and the animation to play.
		if (message.m_type == "play_director")
		{
			get_unit("girl01").GetComponent<Animation>().Play(message.m_string[1]);
		}
	}
}
