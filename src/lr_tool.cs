using System.Security.Cryptography;
using System.Text;

public class lr_tool
{
	/// <summary>
	/// Lower-case hex MD5 of the UTF-8 text.
	/// </summary>
	public static string MD5Encrypt(string s)
	{
		StringBuilder sb = new StringBuilder();
		foreach (byte b in MD5.HashData(Encoding.UTF8.GetBytes(s)))
		{
			sb.Append(b.ToString("x2"));
		}
		return sb.ToString();
	}
}
