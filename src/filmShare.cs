using UnityEngine;
using cn.sharerec;
#if UNITY_ANDROID
using cn.sharerec.miscEnum; //仅Android平台视频分享需要引入的命名空间
#endif
#if UNITY_IOS
using cn.sharerec.api; //仅iOS平台视频分享需要引的命名空间
#endif

public class FilmShare : MonoBehaviour
{
    public static FilmShare _instance = null;
    public bool m_bIsRes = false;
    public GameObject m_enter;
    void Awake()
    {
        if (_instance == null)
            _instance = this;
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            m_enter.SetActive(false);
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

    public void videoTap()
    {
        if (FilmSoundPart._instance.m_record_time >4.0f + 0.01f)
        {
            if (FilmSoundPart._instance.m_record_time * FilmManager._instance.m_speed < 4.0f + 0.01f)
            {
                sys._instance.prompt_dialog_box(game_data._instance.get_t_language("button_confirm1016"));
            }
            else
            {
                string message = game_data._instance.get_t_language("button_confirm1017");
                EventDelegate leftEvent = new EventDelegate();
                leftEvent.target = this;
                leftEvent.methodName = "videoStart";
                string title = game_data._instance.get_t_language("button_know04");
                string leftText = game_data._instance.get_t_language("button_confirm01");
                string rightText = game_data._instance.get_t_language("button_cancel01");
                select_dialog_box._instance.openSelectDialogBox(title, message, leftText, rightText, leftEvent, null);
            }
        }
        else
        {
            sys._instance.prompt_dialog_box(game_data._instance.get_t_language("button_confirm1018"));
        }
    }

    private void videoStart()
    {
        ShareREC.OnRecorderStartedHandler = new ShareREC.OnRecorderStarted(onStarted);
        Debug.LogError(" RECClassic ================= StartRecorder 111 ");
        FilmManager._instance.m_editMode.SetActive(false);
        FilmManager._instance.m_videoMode.SetActive(true);
        m_bIsRes = true;
        ShareREC.StartRecorder();
    }

    public void TapeEnd()
    {
        Debug.LogError(" RECClassic ================= TapeEnd 111 ");
        ShareREC.OnRecorderStoppedHandler = new ShareREC.OnRecorderStopped(onStopped);
        ShareREC.StopRecorder();
    }

    #region "录屏回调"

    private void onStarted()
    {
        Debug.LogError(" RECClassic ================= onStarted");
        FilmManager._instance.startFilmPlay(true);
    }

    private void fenxiang()
    {
        ShareREC.SetText(string.Empty);
        ShareREC.AddCustomPlatform("CustomPlatform"); //自定义分享平台需要的代码
        ShareREC.ShowShare();
    }

    private void onStopped()
    {
        FilmManager._instance.m_editMode.SetActive(true);
        FilmManager._instance.m_videoMode.SetActive(false);
        FilmManager._instance.m_bIsInVideo = false;
        fenxiang();
    }

    #endregion
}
