/*
 * Keeps the first instance in _instance until it is destroyed, with a reference to the main gui
 * object.
 */
using UnityEngine;

public class main_gui : MonoBehaviour
{
	public static main_gui _instance = null;

	public GameObject m_gui;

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
}
