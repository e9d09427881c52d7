/*
 * Tests of importing an account's data at login, each run against a local AccountServer reading a
 * JSON accounts file. import starts that server on a free port, points a Game at it, signs in one
 * or more times and joins the login label, the stored item_12_num (-1 when unset) and the accounts
 * file afterwards with "|". The tests compare that joined text with the server's answers for good,
 * bad, frozen, empty and packed accounts, and for a save server that refuses.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class LoginTests
{
	/// <summary>
	/// The quotes are escaped so Items can sit inside the data string built by account; removing
	/// the backslashes gives the plain JSON.
	/// </summary>
	private const string Items = "[{\\\"type\\\":0,\\\"key\\\":\\\"item_12_num\\\",\\\"Value\\\":\\\"3\\\"}]";

	private static int freePort()
	{
		// Port 0 lets the system choose a free port; the listener is stopped so AccountServer can
		// bind that port.
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	/// <summary>
	/// Signs in as user with password against a server holding the accounts, saving to saveTo when
	/// given; returns the login text.
	/// </summary>
	private static string import(string accounts, string user, string password, int times = 1, string saveTo = null)
	{
		int port = freePort();
		string file = Path.GetTempFileName();
		File.WriteAllText(file, accounts);
		AccountServer server = new AccountServer(port, file);
		try
		{
			using (Game g = new Game("http://127.0.0.1:" + port + "/"))
			{
				// A save URL given here replaces the default, sending the save step to a second
				// server.
				game_data._instance.m_server_save_url = saveTo ?? game_data._instance.m_server_save_url;
				for (int i = 0; i < times; i++)
				{
					g.Run("type Login/user " + user, "type Login/password " + password, "click Login/bt_login", "wait 1");
					// Whatever the outcome, the loading panel must be hidden one second after each
					// login.
					Assert.False(Game.Shown("Loading/gui"));
				}
				return Game.Text("Login/text") + "|" + PlayerPrefs.GetInt("item_12_num", -1) + "|" + File.ReadAllText(file);
			}
		}
		finally
		{
			server.Stop();
			File.Delete(file);
		}
	}

	private static string account(string data, bool frozen = false)
	{
		return "{\"amy\":{\"password\":\"pw1\",\"data\":\"" + data + "\",\"frozen\":" + (frozen ? "true" : "false") + "}}";
	}

	[Fact]
	public void AnAccountImportsOnceAndIsMarked()
	{
		string[] once = import(account(Items), "amy", "pw1").Split('|');
		Assert.Equal("导入成功", once[0]);
		Assert.Equal("3", once[1]);
		// After a successful import the accounts file holds an entry with key "app", and signing
		// in a second time gets the used-account message.
		Assert.Contains("\"key\":\"app\"", once[2].Replace("\\", ""));
		Assert.StartsWith("此账号已被使用|", import(account(Items), "amy", "pw1", 2));
	}

	[Fact]
	public void PackedDataImports()
	{
		// The same items, gzip-packed with sys.Gzip_data, import like plain data.
		string packed = sys.Gzip_data(Items.Replace("\\", ""));
		Assert.StartsWith("导入成功|3|", import(account(packed), "amy", "pw1"));
	}

	[Fact]
	public void ServerRefusalsAndEmptyDataSetNothing()
	{
		Assert.StartsWith("密码错误|-1|", import(account(Items), "amy", "bad"));
		Assert.StartsWith("用戶不存在|-1|", import(account(Items), "bob", "pw1"));
		Assert.StartsWith("賬號凍結|-1|", import(account(Items, true), "amy", "pw1"));
		Assert.StartsWith("字符长度错误|-1|", import(account(Items), "", "pw1"));
		Assert.StartsWith("空数据|-1|", import(account(""), "amy", "pw1"));
	}

	[Fact]
	public void ARefusedSaveSaysSoAndAppliesNothing()
	{
		// Two refusing save servers, one holding no accounts and one whose account is frozen; each
		// pairs with the message expected, and item_12_num must stay unset.
		foreach (string[] c in new string[][] { new string[] { "{}", "用戶不存在" }, new string[] { account(Items, true), "数据导入失败" } })
		{
			int port = freePort();
			string file = Path.GetTempFileName();
			File.WriteAllText(file, c[0]);
			AccountServer saver = new AccountServer(port, file);
			Assert.StartsWith(c[1] + "|-1|", import(account(Items), "amy", "pw1", 1, "http://127.0.0.1:" + port + "/save"));
			saver.Stop();
			File.Delete(file);
		}
	}

	[Fact]
	public void NoServerSaysSo()
	{
		// A freshly freed port with nothing listening, so the login cannot reach a server.
		using (Game g = new Game("http://127.0.0.1:" + freePort() + "/"))
		{
			// An extra Loading is created and destroyed first; the shown Loading panel must still
			// end hidden.
			Object.Destroy(new GameObject("Loading2").AddComponent<Loading>().gameObject);
			g.Run("type Login/user amy", "type Login/password pw1", "click Login/bt_login", "wait 1");
			Assert.StartsWith("服务器异常", Game.Text("Login/text"));
			Assert.False(Game.Shown("Loading/gui"));
		}
	}
}
