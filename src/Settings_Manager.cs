/*
 * Keeps the first instance in g_instance, cleared when it is destroyed, and holds a reference to
 * its main panel.
 */
using UnityEngine;

public class Settings_Manager : MonoBehaviour
{
	public static Settings_Manager g_instance = null;

	public GameObject m_main_panel;

	void Awake()
	{
		if (g_instance == null)
			g_instance = this;
	}

	void OnDestroy()
	{
		if (g_instance == this)
		{
			GameObject.Destroy(this.gameObject);
			g_instance = null;
		}
	}
}
