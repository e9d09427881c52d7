/*
 * A queued message: m_type names it and m_string holds its arguments, starting empty.
 */
using System.Collections.Generic;

public class s_message
{
	public string m_type;

	public List<string> m_string = new List<string>();
}
