/*
 * Exposes the first awakened instance statically, with its robot transform, and clears that
 * reference when the instance is destroyed.
 */
using UnityEngine;

public class GirlAnchor : MonoBehaviour
{

	public static GirlAnchor _instance = null;

	public Transform m_NeuronRobot;

	void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
		}
	}

	void OnDestroy()
	{
		if (_instance == this)
		{
			Destroy (gameObject);
			_instance = null;
		}

	}
}
