/*
 * Drives the main sing page. Its buttons switch to the main menu, a new recording, playback, the
 * file folder, settings, a shop offer or an external link, hiding m_gui whenever another screen
 * takes over. m_btPlay and m_btRes are shown one at a time. A visible m_btPlay lets folderEvent
 * save a film, and it makes folderEvent ask for confirmation before starting a new recording.
 * showSingMode is also called by name from dialog buttons.
 */
using System;
using UnityEngine;
using RootMotion.FinalIK;
using Object = UnityEngine.Object;

/// <summary>
/// Main sing page; the first instance registers as _instance, and destroying that instance clears it.
/// </summary>
public class SingPage : MonoBehaviour {
    public static SingPage _instance = null;
    public GameObject m_gui = null;
    public GameObject m_btRes = null;
    public GameObject m_btPlay = null;
    void Awake() {
        if (_instance == null)
            _instance = this;
        // The shop-offer button is hidden for channel 0 and for the universal Android channel.
        if (game_data._instance.m_distribution_channel == 0 ||
            game_data._instance.m_distribution_channel == e_distribution_channel.channel_android_universal)
        {
            transform.Find("gui/bt_FBAD").gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        if (_instance == this)
        {
            GameObject.Destroy(gameObject);
            _instance = null;
        }
    }

    public void OnShaderChange(bool trun)
    {
    }

    private void click(GameObject obj) {
        if (obj.name == "bt_main") {
            main_gui._instance.m_gui.SetActive(true);
            m_gui.SetActive(false);
        }
        else  if (obj.name == "bt_rec")
        {
            FilmManager._instance.createNewFilm();
            m_gui.SetActive(false);
        }
        else if (obj.name == "bt_play")
        {
            FilmManager._instance.m_playMode.SetActive(true);
            m_gui.SetActive(false);
            FilmManager._instance.startFilmPlay(false);
            // Playback aims the girl's look-at IK at the camera's "head" child; the play-mode back
            // button in SingClickEvent moves it back to the camera itself.
            director._instance.get_unit("girl01").GetComponent<LookAtIK>().solver.target = CamRootControl._instance.m_cam.transform.Find("head");
        }
        else if (obj.name == "bt_folder")
        {
            FileManager._instance.m_folder.openFileFolder(eFileType.SING,m_gui);
        }
        else if (obj.name == "bt_setting")
        {
            m_gui.SetActive(false);
            Settings_Manager.g_instance.m_main_panel.SetActive(true);
        }
        else if (obj.name == "bt_FBAD")
        {
            ShopManager._instance.Primaryclothing(this.gameObject);
        }
        else if (obj.name == "bt_Attention")
        {
            Application.OpenURL(game_data._instance.m_AttentionURL);
        }
    }

    /// <summary>
    /// Target of the cancel buttons in the SingClickEvent and folderEvent dialogs.
    /// </summary>
    private void showSingMode()
    {
        m_gui.SetActive(true);
    }

    private void startRecord()
    {
        FilmManager._instance.startRecord();
        m_gui.SetActive(false);
    }

    private void showRecordMode()
    {
        FilmManager._instance.m_recordMode.SetActive(true);
    }

    private void showEditMode()
    {
        FilmManager._instance.m_editMode.SetActive(true);
    }

    private void showPlayMode()
    {
        FilmManager._instance.m_playMode.SetActive(true);
    }

    public void showBtPlay()
    {
        // Goes through _instance rather than this, so a call on any SingPage changes the
        // registered page.
        _instance.m_btPlay.SetActive(true);
        _instance.m_btRes.SetActive(false);
    }

    public void showBtRes()
    {
        _instance.m_btPlay.SetActive(false);
        _instance.m_btRes.SetActive(true);
    }

    public void folderEvent(GameObject go)
    {
        if (go.name == "new_video")
        {
            m_gui.SetActive(false);
            // With the play button visible, a confirm dialog comes first: the left button starts
            // recording through FilmManager, and the right one only reshows the page hidden just
            // above. Otherwise recording starts at once.
            if (_instance.m_btPlay.activeSelf)
            {
                EventDelegate leftEvent = new EventDelegate();
                leftEvent.target = FilmManager._instance;
                leftEvent.methodName = "startRecord";
                EventDelegate rightEvent = new EventDelegate();
                rightEvent.target = _instance;
                rightEvent.methodName = "showSingMode";
                string title = game_data._instance.get_t_language("button_know04");
                string message = game_data._instance.get_t_language("button_confirm1023");
                string leftText = game_data._instance.get_t_language("button_confirm01");
                string rightText = game_data._instance.get_t_language("button_cancel01");
                select_dialog_box._instance.openSelectDialogBox(title, message, leftText, rightText, leftEvent, rightEvent);
            }
            else
            {
                FilmManager._instance.startRecord();
            }
        }
        else if (go.name == "save_video")
        {
             // Saving needs the play button visible; otherwise a prompt is shown instead.
             if(m_btPlay.activeSelf)
            {
                FileManager._instance.saveSingFile(_instance.m_gui);
            }
            else
            {
                sys._instance.prompt_dialog_box(game_data._instance.get_t_language("prompt_list4"));
            }
        }
        else if (go.name == "edit_video")
        {
            // Opens the folder through FileFolder._instance, while bt_folder reaches it through
            // FileManager's m_folder.
            FileFolder._instance.openFileFolder(eFileType.SING,_instance.m_gui);
        }
    }
}
