using UnityEngine;

public class CamRootControl : MonoBehaviour
{
	public static CamRootControl _instance = null;

	/// <summary>
	/// The camera, with its "head" child.
	/// </summary>
	public GameObject m_cam;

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
