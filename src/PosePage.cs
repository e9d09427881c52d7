/*
 * Registers the first PosePage as _instance; showPoseMode shows its gui without hiding any other
 * page.
 */
using UnityEngine;

public class PosePage : MonoBehaviour
{
	public static PosePage _instance = null;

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

	public void showPoseMode()
	{
		m_gui.SetActive(true);
	}
}
