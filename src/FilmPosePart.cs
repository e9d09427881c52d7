/*
 * Keeps the first instance in _instance and, on openPoseGUI, hides the calling page and shows its
 * own gui.
 */
using UnityEngine;

public class FilmPosePart : MonoBehaviour
{
	public static FilmPosePart _instance = null;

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

	public void openPoseGUI(GameObject caller)
	{
		caller.SetActive(false);
		m_gui.SetActive(true);
	}
}
