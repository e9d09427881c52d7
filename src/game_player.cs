using UnityEngine;

/// <summary>
/// The player's item counts and diamonds, kept in PlayerPrefs.
/// </summary>
public class game_player : MonoBehaviour
{
	public static game_player _instance = null;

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

	public void set_item_num(int id, int num)
	{
		PlayerPrefs.SetInt("item_" + id + "_num", num);
	}

	/// <summary>
	/// Too few diamonds open the shop from the caller.
	/// </summary>
	public bool isDiaEnough(int num, GameObject caller)
	{
		if (PlayerPrefs.GetInt("dia", 0) >= num)
		{
			return true;
		}
		ShopManager._instance.openShopGUI(caller);
		return false;
	}

	public void cost_dia(int num)
	{
		PlayerPrefs.SetInt("dia", PlayerPrefs.GetInt("dia", 0) - num);
	}
}
