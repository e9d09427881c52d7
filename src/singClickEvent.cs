/*
 * Routes button clicks for the recording, editing and playback screens of the singing film, chosen
 * by the clicked object's name. Stopping a recording and leaving the edit screen both open a
 * two-button dialog whose buttons call methods by name through EventDelegate. In both, the left
 * button goes to FileManager and the right one only reshows the sing page. In play mode a time
 * panel pauses or resumes the film, and other buttons open pose editing over the play screen.
 */
using UnityEngine;

public class SingClickEvent : MonoBehaviour
{
    private enum eSingStage
    {
        READY = 0,
        RECORD,
        EDIT,
        PLAY
    }
    private eSingStage m_singStage = eSingStage.READY;

    private void readyMode(GameObject obj)
    {
    }

    private void recordMode(GameObject obj)
    {
        if (obj.name == "stop_record")
        {
            // The recording ends and its screen is hidden before the dialog appears, so both
            // choices start from a stopped recording.
            FilmManager._instance.endRecord();
            FilmManager._instance.m_recordMode.SetActive(false);
            EventDelegate leftEvent = new EventDelegate();
            leftEvent.target = FileManager._instance.m_save;
            leftEvent.methodName = "openSingDialog";
            // NGUI fills parameters from the method found by target and methodName, so those two
            // must be set first; the sing page GUI is passed to openSingDialog.
            leftEvent.parameters[0].value = SingPage._instance.m_gui;
            EventDelegate rightEvent = new EventDelegate();
            rightEvent.target = SingPage._instance;
            rightEvent.methodName = "showSingMode";
            string title = game_data._instance.get_t_language("button_know04");
            string message = game_data._instance.get_t_language("button_confirm1025");
            string leftText = game_data._instance.get_t_language("label_keep01");
            string rightText = game_data._instance.get_t_language("button_confirm1026");
            // The left button keeps the recording through openSingDialog; the right button only
            // reshows the sing page.
            select_dialog_box._instance.openSelectDialogBox(title, message, leftText, rightText, leftEvent, rightEvent);
            Debug.Log("End Record");
        }
    }

    private void editMode(GameObject obj)
    {
        if (obj.name == "edit_locker")
        {
            ShopManager._instance.openShopGUI(this.gameObject);
        }
        else if (obj.name == "play_record")
        {
            FilmManager._instance.m_editMode.SetActive(false);
            FilmManager._instance.m_playMode.SetActive(true);
            // Passes false, whereas FilmShare's capture-started callback passes true.
            FilmManager._instance.startFilmPlay(false);
        }
        else if (obj.name == "seting")
        {
            // Hides this click handler's own object while the settings panel is open.
            this.gameObject.SetActive(false);
            Settings_Manager.g_instance.m_main_panel.SetActive(true);
        }
        else if (obj.name == "videoTape")
        {
            FilmShare._instance.videoTap();
        }
        else if (obj.name == "back_edit")
        {
            FilmManager._instance.m_editMode.SetActive(false);
            // Clears the girl's audio clip before the save-or-exit dialog, whichever button is
            // then chosen.
            director._instance.get_unit("girl01").GetComponent<AudioSource>().clip = null;
            EventDelegate leftEvent = new EventDelegate();
            leftEvent.target = FileManager._instance;
            leftEvent.methodName = "exitAndSaveSingFile";
            leftEvent.parameters[0].value = SingPage._instance.m_gui;
            EventDelegate rightEvent = new EventDelegate();
            rightEvent.target = SingPage._instance;
            rightEvent.methodName = "showSingMode";
            string title = game_data._instance.get_t_language("button_know04");
            string message = game_data._instance.get_t_language("button_confirm1025");
            string leftText = game_data._instance.get_t_language("button_confirm01");
            string rightText = game_data._instance.get_t_language("button_cancel01");
            select_dialog_box._instance.openSelectDialogBox(title, message, leftText, rightText, leftEvent, rightEvent);
        }
    }

    private void playMode(GameObject obj)
    {
        if (obj.name == "time")
        {
            // The child named "GameObject" doubles as the pause state: visible means paused. A
            // click that hides it resumes play, and a click that shows it pauses.
            GameObject timePanel = obj.transform.Find("GameObject").gameObject;
            if (timePanel.activeSelf)
            {
                timePanel.SetActive(false);
                FilmManager._instance.recoverFilmPlay();
            }
            else
            {
                timePanel.SetActive(true);
                FilmManager._instance.pauseFilmPlay(false);
            }
        }
        else if (obj.name == "back_edit")
        {
            FilmManager._instance.m_playMode.SetActive(false);
            SingPage._instance.m_gui.SetActive(true);
            // Resets the film and undoes the play setup: the clip is cleared, the sing expression
            // is released and the look-at target moves back to the camera transform itself.
            FilmManager._instance.initFilm();
            director._instance.get_unit("girl01").GetComponent<AudioSource>().clip = null;
            director._instance.get_unit("girl01").GetComponent<face>().releaseSingExpression();
            director._instance.get_unit("girl01").GetComponent<RootMotion.FinalIK.LookAtIK>().solver.target = CamRootControl._instance.m_cam.transform;
        }
        else if (obj.name == "edit")
        {
            // Both editors are given the play-mode root object.
            FilmPosePart._instance.openPoseGUI(FilmManager._instance.m_playMode);
        }
        else if (obj.name == "editlist")
        {
            edit_list._instance.openPoseList(FilmManager._instance.m_playMode);
        }
    }
}
