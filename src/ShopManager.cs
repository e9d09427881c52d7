using UnityEngine;

/// <summary>
/// Opens the shop in place of the page that called it; nothing is sold here.
/// </summary>
public class ShopManager : MonoBehaviour
{
	public static ShopManager _instance = null;

	public GameObject m_gui;

	public GameObject m_clothing;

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

	public void openShopGUI(GameObject caller)
	{
		caller.SetActive(false);
		m_gui.SetActive(true);
	}

	public void Primaryclothing(GameObject caller)
	{
		openShopGUI(caller);
		m_clothing.SetActive(true);
	}
}
