/*
 * Holds the server URLs, channel and version set at start, and the language and tarot tables read
 * from text resources. Only the first instance loads the tables and survives scene loads. Other
 * code looks entries up by key through get_t_language and get_t_tarot.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's settings and tables, kept across scene loads.
/// </summary>
public class game_data : MonoBehaviour
{
	public static game_data _instance = null;

	public string m_server_load_url;

	public string m_server_save_url;

	public string m_AttentionURL;

	public e_distribution_channel m_distribution_channel;

	public int m_high_ver = 1;

	private Dictionary<string, string> m_t_language = new Dictionary<string, string>();

	private Dictionary<int, s_t_tarot> m_t_tarot = new Dictionary<int, s_t_tarot>();

	void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
			// Kept so that it stays when the start scene that created it is left for App_Main.
			DontDestroyOnLoad(gameObject);
			load_t_language();
			load_t_tarot();
		}
	}

	void OnDestroy()
	{
		if (_instance == this)
		{
			GameObject.Destroy(this.gameObject);
			_instance = null;
		}
	}

	public int get_high_ver()
	{
		return m_high_ver;
	}

	public string get_t_language(string key)
	{
		// The indexer throws KeyNotFoundException for a key that is not in the table.
		return m_t_language[key];
	}

	public s_t_tarot get_t_tarot(int id)
	{
		return m_t_tarot[id];
	}

	public Object get_object_res(string path)
	{
		return Resources.Load(path);
	}

	/// <summary>
	/// Rows of tab-separated columns, blank lines skipped.
	/// </summary>
	private List<string[]> load_table(string path)
	{
		List<string[]> rows = new List<string[]>();
		TextAsset ta = get_object_res(path) as TextAsset;
		// Splits on '\n' and then trims '\r', so files with CRLF endings read the same; lines of
		// only whitespace are skipped.
		foreach (string line in ta.text.Split('\n'))
		{
			if (line.Trim().Length > 0)
			{
				rows.Add(line.TrimEnd('\r').Split('\t'));
			}
		}
		return rows;
	}

	private void load_t_language()
	{
		foreach (string[] row in load_table("data/t_language"))
		{
			// The key is column 0 and the text column 1; a repeated key keeps the later row.
			m_t_language[row[0]] = row[1];
		}
	}

	/// <summary>
	/// id, title, puzzle, lucky degree, colour, solver, wealth, career, healthy, luv.
	/// </summary>
	private void load_t_tarot()
	{
		foreach (string[] row in load_table("data/t_tarot"))
		{
			s_t_tarot t = new s_t_tarot();
			t.m_title = row[1];
			t.m_puzzle = row[2];
			t.m_luckyDegree = row[3];
			t.m_color = row[4];
			t.m_solver = row[5];
			t.m_wealth = row[6];
			t.m_career = row[7];
			t.m_healthy = row[8];
			// Both the id and the star count are parsed as integers, so a row beginning "3\t" is
			// stored under id 3.
			t.m_luv = int.Parse(row[9]);
			m_t_tarot[int.Parse(row[0])] = t;
		}
	}
}
