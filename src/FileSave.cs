using System.IO;
using UnityEngine;

/// <summary>
/// The save dialog: bt_ok writes the film under the typed name, bt_cancel writes nothing.
/// </summary>
public class FileSave : MonoBehaviour
{
	public GameObject m_gui;

	public UIInput m_name;

	private GameObject m_caller;

	public void openSingDialog(GameObject caller)
	{
		caller.SetActive(false);
		m_caller = caller;
		m_gui.SetActive(true);
	}

	private void click(GameObject obj)
	{
		if (obj.name == "bt_ok")
		{
			string path = Path.Combine(Application.persistentDataPath, "sing", m_name.value);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			FilmSoundPart._instance.writeData(path + ".snd");
			FilmManager._instance.m_head.writeData(path + ".head");
		}
		m_gui.SetActive(false);
		m_caller.SetActive(true);
	}
}
