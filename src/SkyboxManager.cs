/*
 * Keeps one static instance that changes the skybox under m_root. changeBox loads a prefab by name
 * from Resources under app/skybox/, hands m_root to sys._instance.remove_child, and then parents a
 * new copy there at zero local offset and unit scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkyboxManager : MonoBehaviour
{
	#region var
	public static SkyboxManager _instance = null;

	public GameObject m_root;
	#endregion

	#region unity
	private void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
		}
	}

	private void OnDestroy()
	{
		// The registered instance destroys its whole object and clears the static reference.
		if (_instance == this)
		{
			Destroy(this.gameObject);
			_instance = null;
		}
	}
	#endregion

	#region sys
	public void changeBox( string name )
	{
		GameObject o = Resources.Load("app/skybox/" + name) as GameObject;

		// If no prefab matches the name, it returns before anything is removed, so the current
		// skybox stays.
		if (o == null)
		{
			return;
		}

		sys._instance.remove_child(m_root);

		GameObject obj = Instantiate(o);
		
		obj.transform.parent = m_root.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.SetActive(true);
	}
	#endregion
}
