// Plain stand-in for the sister game's account server, on 127.0.0.1 only. The accounts file maps
// user names to {"password", "data", "frozen"}; data is the account's saved list as text.
// POST /load (username, password) answers {"result":"0","data":"<data as stored>"}; POST /save
// (username, password, data) stores data, in memory and in the file, and answers {"result":"0"}.
// Errors: empty name or password -3, no such user -4, wrong password -1, frozen -5, any
// exception -2.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Web;

public class AccountServer
{
	private HttpListener m_listener = new HttpListener();

	private string m_file;

	private JsonObject m_accounts;

	public static void Main(string[] args)
	{
		AccountServer server = new AccountServer(int.Parse(args[0]), args[1]);
		Console.WriteLine("account server on http://127.0.0.1:" + args[0] + "/");
		Thread.Sleep(Timeout.Infinite);
	}

	public AccountServer(int port, string file)
	{
		m_file = file;
		m_accounts = JsonNode.Parse(File.ReadAllText(file)).AsObject();
		m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		m_listener.Start();
		new Thread(serve) { IsBackground = true }.Start();
	}

	public void Stop()
	{
		m_listener.Close();
	}

	private void serve()
	{
		while (m_listener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = m_listener.GetContext();
			}
			catch (Exception)
			{
				return;
			}
			string reply;
			try
			{
				reply = answer(context.Request);
			}
			catch (Exception)
			{
				reply = "{\"result\":\"-2\"}";
			}
			byte[] bytes = Encoding.UTF8.GetBytes(reply);
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}

	private string answer(HttpListenerRequest request)
	{
		string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
		var form = HttpUtility.ParseQueryString(body);
		string user = form["username"];
		string password = form["password"];
		if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(password))
		{
			return "{\"result\":\"-3\"}";
		}
		lock (this)
		{
			JsonObject account = m_accounts[user] as JsonObject;
			if (account == null)
			{
				return "{\"result\":\"-4\"}";
			}
			if ((string)account["password"] != password)
			{
				return "{\"result\":\"-1\"}";
			}
			if (account["frozen"] != null && (bool)account["frozen"])
			{
				return "{\"result\":\"-5\"}";
			}
			if (request.Url.AbsolutePath == "/save")
			{
				account["data"] = form["data"];
				File.WriteAllText(m_file, m_accounts.ToJsonString(new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping, WriteIndented = true }));
				return "{\"result\":\"0\"}";
			}
			if (request.Url.AbsolutePath == "/load")
			{
				return "{\"result\":\"0\",\"data\":\"" + (string)account["data"] + "\"}";
			}
			throw new ArgumentException("no such call " + request.Url.AbsolutePath);
		}
	}
}
