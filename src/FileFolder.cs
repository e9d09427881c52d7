/*
 * Shows the folder in place of the calling page and fills its list from the .snd files in
 * persistentDataPath/sing, naming each entry after its file. Clicking an entry loads that name's
 * .snd and .head files, shows the play button and opens the film's edit mode. bt_back instead
 * shows the stored caller again.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// Lists the saved films, one copy of m_item each; choosing one loads it and opens its edit mode.
/// </summary>
public class FileFolder : MonoBehaviour
{
	public static FileFolder _instance = null;

	public GameObject m_gui;

	public GameObject m_item;

	private GameObject m_caller;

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

	public void openFileFolder(eFileType type, GameObject caller)
	{
		caller.SetActive(false);
		m_caller = caller;
		m_gui.SetActive(true);
		Transform list = m_item.transform.parent;
		// Destroys earlier clones from the end down and keeps the template, so reopening the
		// folder does not list films twice.
		for (int i = list.childCount - 1; i >= 0; i--)
		{
			if (list.GetChild(i).gameObject != m_item)
			{
				Destroy(list.GetChild(i).gameObject);
			}
		}
		// With no sing folder yet, the list stays empty while the gui is shown.
		string dir = Path.Combine(Application.persistentDataPath, "sing");
		if (!Directory.Exists(dir))
		{
			return;
		}
		foreach (string file in Directory.GetFiles(dir, "*.snd"))
		{
			GameObject item = Instantiate(m_item);
			item.name = Path.GetFileNameWithoutExtension(file);
			item.transform.parent = list;
			item.transform.Find("label").GetComponent<UILabel>().text = item.name;
			item.SetActive(true);
		}
	}

	private void click(GameObject obj)
	{
		m_gui.SetActive(false);
		if (obj.name == "bt_back")
		{
			m_caller.SetActive(true);
			return;
		}
		string path = Path.Combine(Application.persistentDataPath, "sing", obj.name);
		FilmSoundPart._instance.loadSound(path + ".snd");
		FilmManager._instance.m_head.loadData(path + ".head");
		SingPage._instance.showBtPlay();
		FilmManager._instance.m_editMode.SetActive(true);
	}
}
