/*
 * Keeps the first instance in _instance and, on openPoseList, hides the calling page and shows its
 * own gui.
 */
using UnityEngine;

public class edit_list : MonoBehaviour
{
	public static edit_list _instance = null;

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

	public void openPoseList(GameObject caller)
	{
		caller.SetActive(false);
		m_gui.SetActive(true);
	}
}
