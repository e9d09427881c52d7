/// <summary>
/// One stick of data/t_tarot.txt.
/// </summary>
public class s_t_tarot
{
	public string m_title;

	public string m_puzzle;

	public string m_luckyDegree;

	/// <summary>
	/// "r&amp;g&amp;b"
	/// </summary>
	public string m_color;

	public string m_solver;

	public string m_wealth;

	public string m_career;

	public string m_healthy;

	/// <summary>
	/// 0 to 5 stars.
	/// </summary>
	public int m_luv;
}
