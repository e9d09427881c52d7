/*
 * Runs a daily-limited fortune draw. showPuzzlePanel picks a random entry, plays a start animation
 * through the message center and reveals its puzzle after 1.5 s. solvePuzzle charges 50 diamonds
 * to show the answers. Draws are kept in PlayerPrefs as day-of-year and count, three per day.
 * m_bCanDraw blocks a new draw until canDraw runs 0.8 s after the end animation is sent. m_stick
 * holds the current entry between showing the puzzle and solving it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RootMotion.FinalIK;

public class TarotManager : MonoBehaviour
{
    private enum eSolver
    {
        SOLVER = 0,
        WEALTH,
        CAREER,
        HEALTHY
    }
    /// <summary>
    /// Headings for the four solver items, in eSolver order, so index i matches the field chosen in
    /// showSolverPanel.
    /// </summary>
    private string[] title = new string[]{"解签", "金钱运", "事业运", "健康运"};
    //UI
    [HideInInspector]
    public GameObject m_gui;
    private GameObject m_callTarget;
    [HideInInspector]
    public GameObject m_puzzlePanel;
    [HideInInspector]
    public UILabel m_puzzleTitle;
    [HideInInspector]
    public UILabel m_puzzleContent;
    [HideInInspector]
    public GameObject m_solverPanel;

    public static TarotManager _instance = null;

    private s_t_tarot m_stick;
    /// <summary>
    /// Cleared when a puzzle is shown; set again by canDraw or by the again button.
    /// </summary>
    private bool m_bCanDraw = true;
    public ParticleSystem m_par;

    public GameObject m_tips;
    public UILabel m_tipsCounts;

    private string m_countKey = "draw_count";

    public GameObject m_solverRes;
    public GameObject m_root;

    public List<GameObject> m_luvStars = new List<GameObject>();
    /// <summary>
    /// Solver items created by showSolverPanel, destroyed and cleared by closeSolverPanel.
    /// </summary>
    private List<GameObject> _box = new List<GameObject>();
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

    public void closeTarotPanel()
    {
        if (m_callTarget != null)
        {
            m_callTarget.SetActive(true);
            m_callTarget = null;
        }
        TarotPage._instance.m_gui.SetActive(true);
        m_stick = null;
        m_puzzlePanel.SetActive(false);
        closeSolverPanel();
    }

    private void putDownBall()
    {
        s_message m = new s_message();
        m.m_type = "play_director";
        // Director sequence name and its end step; showPuzzlePanel sends the start step.
        m.m_string.Add("Start_fortunetelling");
        m.m_string.Add("fortunetelling_end");
        cmessage_center._instance.add_message(m);
        Invoke("canDraw", 0.8f);
    }

    private void closePanel()
    {
        // With a puzzle still open, the end animation plays and drawing reopens later; otherwise
        // the tips are restored at once.
        if (m_puzzlePanel.activeSelf)
        {
            putDownBall();
        }
        else
        {
            m_tips.SetActive(true);
            m_tipsCounts.gameObject.SetActive(true);
        }
        closeTarotPanel();
        m_stick = null;
        sys._instance.stop_sound();
    }

    private void canDraw()
    {
        m_bCanDraw = true;
        if (!m_solverPanel.activeSelf)
        {
            m_tipsCounts.gameObject.SetActive(true);
            m_tips.SetActive(true);
        }
    }

    private void click(GameObject obj)
    {
        sys._instance.stop_sound();
        if (obj.name == "bt_back")
        {
            Invoke("closePanel", 0.1f);
        }
        else if (obj.name == "bt_solver")
        {
            solvePuzzle();
            m_tipsCounts.gameObject.SetActive(true);
        }
        else if (obj.name == "bt_again")
        {
            // A sub of 0 only reads today's count without spending a draw.
            int count = updateDrawCount(0);
            if (count < 1)
            {
                sys._instance.prompt_dialog_box(game_data._instance.get_t_language("button_confirm1019"));
                return;
            }
            // Resets the gate and closes the solver panel so that showPuzzlePanel's guards pass.
            // randomDraw spends the draw first, so showPuzzlePanel finds m_stick set and skips its
            // own count check.
            m_bCanDraw = true;
            closeSolverPanel();
            randomDraw();
            showPuzzlePanel();
        }
    }

    public void solvePuzzle()
    {
        // showSolverPanel runs before m_stick is cleared because it reads every field of the
        // entry; the puzzle panel is hidden whether or not the diamonds sufficed.
        if (game_player._instance.isDiaEnough(50, m_puzzlePanel))
        {
            game_player._instance.cost_dia(50);
            showSolverPanel();
            putDownBall();
            m_stick = null;
        }
        m_puzzlePanel.SetActive(false);
    }

    private void randomDraw()
    {
        m_stick = null;
        // The integer Range excludes its upper bound, so ids run from 1 to 100.
        int num = UnityEngine.Random.Range(1, 101);
        m_stick = game_data._instance.get_t_tarot(num);
        updateDrawCount(1);
    }

    private void waitShow()
    {
        m_puzzlePanel.SetActive(true);
    }

    private void showPuzzlePanel()
    {
        // Returns while either panel or the main GUI is open, or while the draw gate is shut.
        if (m_puzzlePanel.activeSelf || m_solverPanel.activeSelf||main_gui._instance.m_gui.activeSelf)
        {
            return;
        }
        if(!m_bCanDraw)
        {
            return;
        }
        // The count is checked only when no entry is held, so an entry kept from an earlier show
        // is reused without spending a draw.
        if (m_stick == null)
        {
            int count = updateDrawCount(0);
            if (count < 1)
            {
                sys._instance.prompt_dialog_box(game_data._instance.get_t_language("button_confirm1019"));
                return;
            }
        }
        m_bCanDraw = false;
        if (m_stick == null)
        {
            randomDraw();
        }
        s_message m = new s_message();
        m.m_type = "play_director";
        m.m_string.Add("Start_fortunetelling");
        m.m_string.Add("fortunetelling_start");
        cmessage_center._instance.add_message(m);
        m_puzzleTitle.text = m_stick.m_title + "谜题";
        m_puzzleContent.text = m_stick.m_puzzle.Replace("{n}", "\n");
        TarotPage._instance.m_gui.SetActive(false);
        // Cancels every pending Invoke on this component, including a queued canDraw or waitShow,
        // before scheduling the puzzle reveal.
        CancelInvoke();

        director._instance.get_unit("girl01").GetComponent<face>().girlBroadcast("sound/tarot/draw");
        Invoke("waitShow", 1.5f);
        m_tips.SetActive(false);
    }

    private void showSolverPanel()
    {
        Transform content = m_solverPanel.transform.Find("content/items_view");
        content.Find("luckyDegree/Label").GetComponent<UILabel>().text = m_stick.m_luckyDegree;
        // The color text is three integers joined by '&', each scaled by 0.004: "250&125&0" gives
        // (1.0, 0.5, 0.0).
        string[] cs = m_stick.m_color.Split('&');
        float scale = 0.004f;
        Color c = new Color(int.Parse(cs[0]) * scale, int.Parse(cs[1]) * scale, int.Parse(cs[2]) * scale);
        content.Find("luckyDegree/Label").GetComponent<UILabel>().gradientBottom = c;
        // Items stack downward from y = -98, and each one moves the next down by 50 plus its label
        // height; with heights 40 and 60, the second sits at -188 and the third at -298.
        float y = -98;
        for (int i = 0; i < title.Length;++ i )
        {
            GameObject item = GameObject.Instantiate(m_solverRes);
            _box.Add(item);
            item.GetComponent<UILabel>().text = title[i];
            UILabel label = item.transform.Find("Label").GetComponent<UILabel>();

            switch ((eSolver)i)
            {
                case eSolver.SOLVER:
                    label.text = m_stick.m_solver;
                    break;
                case eSolver.WEALTH:
                    label.text = m_stick.m_wealth;
                    break;
                case eSolver.CAREER:
                    label.text = m_stick.m_career;
                    break;
                case eSolver.HEALTHY:
                    label.text = m_stick.m_healthy;
                    break;
            }
            item.transform.parent = content;
            // ProcessText updates the label's height, which the spacing below reads.
            label.ProcessText();
            item.transform.localPosition = new Vector3(80, y, 0);
            item.transform.localScale = Vector3.one;
            item.SetActive(true);
            y -= 50;
            y -= label.height;
        }
        m_luvStars[0].transform.parent.localPosition = new Vector3(80, y, 0);
        // The first m_luv stars are shown and the rest up to five are hidden, so m_luv must be 0
        // to 5 and m_luvStars needs at least five entries.
        for (int i = 0; i < m_stick.m_luv; i++)
        {
            m_luvStars[i].SetActive(true);
        }
        for (int i = m_stick.m_luv; i < 5; i++)
        {
            m_luvStars[i].SetActive(false);
        }
        m_solverPanel.SetActive(true);
        m_root.GetComponent<UIScrollView>().ResetPosition();
        // Two specific luck-degree values play the unlucky clip; all other values play the lucky
        // one.
        if(m_stick.m_luckyDegree == "中平" || m_stick.m_luckyDegree == "下下")
        {
            director._instance.get_unit("girl01").GetComponent<face>().girlBroadcast("sound/tarot/unlucky");
        }
        else
        {
            director._instance.get_unit("girl01").GetComponent<face>().girlBroadcast("sound/tarot/lucky");
        }
        
    }

    private void closeSolverPanel()
    {
        for (int i = 0; i < _box.Count;++i)
        {
            GameObject.Destroy(_box[i]);
        }
        _box.Clear();
        m_solverPanel.SetActive(false);
    }

    public int updateDrawCount(int sub = 0)
    {
        int value = 0;
        if (!PlayerPrefs.HasKey(m_countKey))//第一次进入
        {
            value = 3 - sub;
            PlayerPrefs.SetString(m_countKey, DateTime.Now.DayOfYear + "," + value);
        }
        else
        {
            // Stored as "day,count": "45,2" with sub 1 on day 45 becomes "45,1" and returns 1,
            // while on day 46 it resets to 3 − sub = 2.
            string[] vals = PlayerPrefs.GetString(m_countKey).Split(',');
            if (int.Parse(vals[0]) != DateTime.Now.DayOfYear)
            {
                value = 3 - sub;
                PlayerPrefs.SetString(m_countKey, DateTime.Now.DayOfYear + "," + value);
            }
            else
            {
                value = int.Parse(vals[1]) - sub;
                PlayerPrefs.SetString(m_countKey, DateTime.Now.DayOfYear + "," + value);
            }
        }
        // The label shows the returned value out of 3.
        m_tipsCounts.text = "剩余次数(" + value + "/3)";
        return value;
    }

}
