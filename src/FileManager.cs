using UnityEngine;

/// <summary>
/// Films are kept in persistentDataPath/sing as NAME.snd (the sound) and NAME.head (the head's
/// motion).
/// </summary>
public class FileManager : MonoBehaviour
{
	public static FileManager _instance = null;

	public FileSave m_save;

	public FileFolder m_folder;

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

	public void saveSingFile(GameObject caller)
	{
		m_save.openSingDialog(caller);
	}

	public void exitAndSaveSingFile(GameObject caller)
	{
		FilmManager._instance.initFilm();
		m_save.openSingDialog(caller);
	}
}
