/*
 * Imports an account's item counts from a server. The login button starts SignIn, which posts the
 * credentials to the load URL, parses the reply and passes the account's data list to
 * SynchronousData. That method refuses accounts that already carry an "app" entry, appends one,
 * and starts DataSynchronous to post the whole list to the save URL. On a zero result,
 * LoadGameData reads the same m_DataList to set item counts. Each failure writes a message to
 * m_loginText and hides the loading overlay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Login_Validate : MonoBehaviour
{

    public UIInput m_userName = null;

    public UIInput m_password = null;

    public UILabel m_loginText = null;

    /// <summary>
    /// Entries parsed in SynchronousData and read back by LoadGameData once the save reply arrives.
    /// </summary>
    private List<NetData> m_DataList = null;

    void OnEnable()
    {
        m_loginText.text = "导入<我的VR女友>账号时装数据\n注意：每个账号只能导入一次";
    }

    public void click(GameObject obj)
    {
        if (obj.name == "bt_toStartGame")
        {
            gameObject.SetActive(false);
            Settings_Manager.g_instance.m_main_panel.SetActive(true);
        }
        else if (obj.name == "bt_login")
        {
            Loading._instance.showGui();
            StartCoroutine(SignIn(m_userName.value, m_password.value));
        }
        else if (obj.name == "go_taptap")
        {
            Application.OpenURL("https://www.taptap.com/app/40324");
        }


    }

    /// <summary>
    /// Posts the updated list to the save URL with the same credentials; only result "0" or "-0"
    /// applies the data locally.
    /// </summary>
    public IEnumerator DataSynchronous(string sAccount, string sPassword, string content)
    {
        WWWForm _form = new WWWForm();
        _form.AddField("username", sAccount);
        _form.AddField("password", sPassword);
        _form.AddField("data", content);

        string _url = game_data._instance.m_server_save_url;
        WWW _www = new WWW(_url, _form);
        yield return _www;

        string sUIString = string.Empty;
        if (_www.error != null)
        {
            m_loginText.text = "数据导入失败\n" + _www.error;
            Loading._instance.hideGui();
            yield break;
        }

        LitJson.JsonData jd = LitJson.JsonMapper.ToObject(_www.text);

        switch (jd["result"].ToString())
        {
            case "-1":

                sUIString = "密码错误";
                break;

            case "-2":
                sUIString = "内部错误";
                break;

            case "-3":
                sUIString = "字符长度错误";
                break;

            case "-4":
                sUIString = "用戶不存在";
                break;

            case "-0":
            case "0":

                // Uses the m_DataList that SynchronousData filled before starting this coroutine;
                // it sets the label and hides the overlay itself.
                LoadGameData();

                break;

            default:
                sUIString = "数据导入失败";
                break;
        }

        if (sUIString != string.Empty)
        {
            m_loginText.text = sUIString;
            Loading._instance.hideGui();
        }
    }

    void SynchronousData(string userName, string password, string sData)
    {
        if (sData == string.Empty)
        {
            m_loginText.text = "空数据";
            Loading._instance.hideGui();
            return;
        }

        m_DataList = LitJson.JsonMapper.ToObject<List<NetData>>(sData);


        for (int i = 0; i < m_DataList.Count; i++)
        {
            // An "app" key marks an account that was already imported, which enforces the
            // one-import-per-account rule stated in the label.
            if (m_DataList[i].key == "app")
            {
                m_loginText.text = "此账号已被使用";
                Loading._instance.hideGui();
                return;
            }
        }

        // The marker entry (INT, "app", "1") is appended so that a later import of this account
        // stops at the check above.
        NetData _data = new NetData();

        _data.type = eNetType.INT;
        _data.key = "app";
        _data.Value = "1";
        m_DataList.Add(_data);
        string sAllData = LitJson.JsonMapper.ToJson(m_DataList);

        StartCoroutine(DataSynchronous(userName, password, sAllData));
    }

    void LoadGameData()
    {
        for (int i = 0; i < m_DataList.Count; i++)
        {
            if (m_DataList[i].type == eNetType.INT)
            {
                // Only INT entries whose key contains both "item_" and "_num" are applied. For
                // example, key "item_12_num" with Value "5" strips to "12" and calls
                // set_item_num(12, 5); other entries stay in the list but are ignored.
                if (m_DataList[i].key.Contains("item_"))
                {
                    if (m_DataList[i].key.Contains("_num"))
                    {
                        string _name = m_DataList[i].key.Replace("item_", string.Empty);
                        _name = _name.Replace("_num", string.Empty);

                        game_player._instance.set_item_num(int.Parse(_name), int.Parse(m_DataList[i].Value));
                    }

                }
            }
        }
        m_loginText.text = "导入成功";
        Loading._instance.hideGui();
    }
    private static Dictionary<string, int> gp = null;
    public IEnumerator SignIn(string sAccount, string sPassword)      //登录协机程
    {
        Loading._instance.showGui();
        WWWForm _form = new WWWForm();
        _form.AddField("username", sAccount);
        _form.AddField("password", sPassword);

        string _url = game_data._instance.m_server_load_url;
        WWW _www = new WWW(_url, _form);
        yield return _www;

        string _UIText = string.Empty;
        if (_www.error != null)
        {
            _UIText = "服务器异常" + _www.error;
            Loading._instance.hideGui();
        }
        else
        {
            string _data = _www.text;

            int _index = 0;
            // If the reply contains a '[', the character just before the first '[' and the one
            // just after the last ']' are removed. For example, "data":"[..]"} becomes
            // "data":[..]}, so the array parses as JSON rather than as a quoted string.
            if (_data.IndexOf("[") != -1)
            {
                _index = _data.IndexOf("[");
                _data = _data.Remove(_index - 1, 1);
                _index = _data.LastIndexOf("]");
                _data = _data.Remove(_index + 1, 1);
            }
            LitJson.JsonData jd = LitJson.JsonMapper.ToObject(_data);

            switch (jd["result"].ToString())
            {
                case "-1":

                    _UIText = "密码错误";
                    break;

                case "-2":
                    _UIText = "内部错误";
                    break;

                case "-3":
                    _UIText = "字符长度错误";
                    break;

                case "-4":
                    _UIText = "用戶不存在";
                    break;
                case "-5":
                    _UIText = "賬號凍結";
                    break;

                case "-0":
                case "0":
                    // When the text holds an array, everything before the first '[' and the last
                    // '}' are cut, leaving [..] from {"result":0,"data":[..]}. Otherwise the data
                    // field's string is used.
                    int num = _data.IndexOf("[");
                    if (num > 0)
                    {
                        _data = _data.Remove(0, num);
                        num = _data.LastIndexOf('}');
                        _data = _data.Remove(num, 1);
                    }
                    else
                        _data = jd["data"].ToString();
                    // Data without any '[' is passed through sys.Dec_date before it is parsed as a
                    // list.
                    if (_data.Contains("[") == false)
                        _data = sys.Dec_date(_data);

                    // SynchronousData either starts the save request or shows its own message;
                    // _UIText stays empty, so the overlay is not hidden here.
                    SynchronousData(sAccount, sPassword, _data);

                    break;

                default:
                    _UIText = "服务器异常";
                    break;
            }
        }
        if (_UIText != string.Empty)
        {
            m_loginText.text = _UIText;
            Loading._instance.hideGui();
        }
    }

}
