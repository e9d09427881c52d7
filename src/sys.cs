using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using UnityEngine;

/// <summary>
/// Shared helpers: children, the prompt, input, the girl's sound, and the packing of saved text.
/// </summary>
public class sys : MonoBehaviour
{
	public static sys _instance = null;

	public GameObject m_prompt;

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

	public void remove_child(GameObject go)
	{
		while (go.transform.childCount > 0)
		{
			Destroy(go.transform.GetChild(0).gameObject);
		}
	}

	public void prompt_dialog_box(string text)
	{
		m_prompt.SetActive(true);
		m_prompt.transform.Find("label").GetComponent<UILabel>().text = text;
	}

	public bool get_mouse_button(int index)
	{
		return Input.GetMouseButton(index);
	}

	public Vector3 get_mouse_position(int index)
	{
		return Input.mousePosition;
	}

	public void stop_sound()
	{
		director._instance.get_unit("girl01").GetComponent<AudioSource>().Stop();
	}

	/// <summary>
	/// UTF-8, gzip, then Base64.
	/// </summary>
	public static string Gzip_data(string s)
	{
		MemoryStream ms = new MemoryStream();
		using (GZipStream gz = new GZipStream(ms, CompressionMode.Compress))
		{
			byte[] bytes = Encoding.UTF8.GetBytes(s);
			gz.Write(bytes, 0, bytes.Length);
		}
		return Convert.ToBase64String(ms.ToArray());
	}

	/// <summary>
	/// The inverse of Gzip_data; text that is not packed gives "".
	/// </summary>
	public static string Dec_date(string s)
	{
		try
		{
			GZipStream gz = new GZipStream(new MemoryStream(Convert.FromBase64String(s)), CompressionMode.Decompress);
			return new StreamReader(gz, Encoding.UTF8).ReadToEnd();
		}
		catch (Exception)
		{
			return string.Empty;
		}
	}
}
