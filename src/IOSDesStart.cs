/*
 * On start, compares the stored "ver" preference with game_data's high version. If it is missing
 * or different, the new version is saved after a half-second Invoke delay and the App_Main scene
 * loads; otherwise the scene loads at once. Update only logs changes in the progress array's first
 * slot.
 */
using UnityEngine;

public class IOSDesStart : MonoBehaviour
{

    int m_jindu = 0;

    public UILabel m_log = null;

    /// <summary>
    /// Array slot read each frame; Update logs its value whenever it differs from m_jindu.
    /// </summary>
    int[] m_unzip_progress = new int[1];


    // Use this for initialization
    void Start()
    {
        if (!PlayerPrefs.HasKey("ver") || PlayerPrefs.GetString("ver") != game_data._instance.get_high_ver().ToString())
        {
            Invoke("decompressFunc", 0.5f);
        }
        else
        {
            StartGame();
        }


    }

    // Update is called once per frame
    void Update()
    {
        if (m_unzip_progress[0] != m_jindu)
        {
            m_jindu = m_unzip_progress[0];
            Debug.Log(m_jindu);
        }

    }

    void decompressFunc()
    {
        PlayerPrefs.SetString("ver", game_data._instance.get_high_ver().ToString());
        StartGame();
    }

    void StartGame()
    {
        Application.LoadLevel("App_Main");
    }

}
