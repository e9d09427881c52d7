/*
 * Keeps the first instance in _instance and reports the device width as the current Screen.width.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
	public static UIManager _instance = null;

	public int Device_Width
	{
		get { return Screen.width; }
	}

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
