using UnityEngine;

/// <summary>
/// The girl's voice and speaking face.
/// </summary>
public class face : MonoBehaviour
{
	public float m_scale_speak = 0;

	public void girlBroadcast(string path)
	{
		AudioSource source = GetComponent<AudioSource>();
		source.clip = Resources.Load(path) as AudioClip;
		source.Play();
	}

	public void releaseSingExpression()
	{
		m_scale_speak = 0;
	}
}
