/*
 * Keeps the first instance in the static _instance until it is destroyed, with a reference to its
 * gui.
 */
using UnityEngine;

public class TarotPage : MonoBehaviour
{
	public static TarotPage _instance = null;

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
