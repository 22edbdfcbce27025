// Stand-in for the HopRace login server (the PHP pages under GameInfo.urlHeader): accounts, log-ins and
// online points, kept in memory, over HTTP on 127.0.0.1. `LoginServer.exe [--port N] [--address A]` (default 8080).
// Pages are matched by file name, so any path prefix works: http://127.0.0.1:8080/HopRace/Login.php.
// Every page wants the game's login_hash; a wrong one gets 403. Form fields and replies:
//   ServerCheck.php                                  -> "OK"
//   Register.php  [login_id, login_pw]               -> "OK", or "NG" (empty or taken id)
//   Login.php     [login_id, login_pw, login_device] -> "OK\t<points>", or "NG" (unknown id, wrong password)
//   LoginUpdate.php, LogOut.php [login_id, login_device] -> "OK"
//   SetPoint.php  [onlineId, rank, players]          -> adds players-rank-1 points to a logged-in id: "OK", or "NG"
//   PointList.php                                    -> "<id>\t<points>\n" per id, best first, then an empty line
//   MyPoint.php   [login_id]                         -> "<rank>\t<points>", or "" for an unknown id
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

public class LoginServer
{
	public const string Hash = "hoprace.zenrevio.example";

	class Account { public string pw; public int points; public bool online; }

	readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
	readonly HttpListener listener = new HttpListener();

	public LoginServer(int port, string address = "127.0.0.1") { listener.Prefixes.Add("http://" + address + ":" + port + "/"); }

	public void Start()
	{
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public void Stop() { listener.Close(); }

	static void Main(string[] args)
	{
		int i = Array.IndexOf(args, "--port");
		int port = i >= 0 && i + 1 < args.Length ? int.Parse(args[i + 1]) : 8080;
		int a = Array.IndexOf(args, "--address");
		string address = a >= 0 && a + 1 < args.Length ? args[a + 1] : "127.0.0.1";
		new LoginServer(port, address).Start();
		Console.WriteLine("Login server on http://" + address + ":" + port + "/");
		Thread.Sleep(Timeout.Infinite);
	}

	void Serve()
	{
		while (true)
		{
			HttpListenerContext c;
			try { c = listener.GetContext(); }
			catch (Exception) { return; }
			Dictionary<string, string> f = Form(c.Request);
			string reply = null;
			if (Field(f, "login_hash") != Hash) c.Response.StatusCode = 403;
			else lock (accounts) reply = Answer(Path.GetFileName(c.Request.Url.AbsolutePath), f);
			Console.WriteLine(Path.GetFileName(c.Request.Url.AbsolutePath) + " " + Field(f, "login_id") + Field(f, "onlineId") + " -> " + (reply ?? "NG").Replace('\n', '/'));
			if (reply == null && c.Response.StatusCode == 200) c.Response.StatusCode = 404;
			byte[] b = Encoding.UTF8.GetBytes(reply ?? "NG");
			c.Response.ContentType = "text/plain; charset=utf-8";
			c.Response.ContentLength64 = b.Length;
			c.Response.OutputStream.Write(b, 0, b.Length);
			c.Response.Close();
		}
	}

	static Dictionary<string, string> Form(HttpListenerRequest r)
	{
		Dictionary<string, string> f = new Dictionary<string, string>();
		string body;
		using (StreamReader s = new StreamReader(r.InputStream, Encoding.UTF8)) body = s.ReadToEnd();
		foreach (string pair in body.Split('&'))
		{
			int eq = pair.IndexOf('=');
			if (eq > 0) f[Unescape(pair.Substring(0, eq))] = Unescape(pair.Substring(eq + 1));
		}
		return f;
	}

	static string Unescape(string s) { return Uri.UnescapeDataString(s.Replace('+', ' ')); }

	static string Field(Dictionary<string, string> f, string name)
	{
		string v;
		return f.TryGetValue(name, out v) ? v : "";
	}

	string Answer(string page, Dictionary<string, string> f)
	{
		string id = Field(f, page == "SetPoint.php" ? "onlineId" : "login_id");
		Account a;
		accounts.TryGetValue(id, out a);
		switch (page)
		{
		case "ServerCheck.php":
			return "OK";
		case "Register.php":
			if (id == "" || a != null) return "NG";
			accounts[id] = new Account { pw = Field(f, "login_pw") };
			return "OK";
		case "Login.php":
			if (a == null || a.pw != Field(f, "login_pw")) return "NG";
			a.online = true;
			return "OK\t" + a.points;
		case "LoginUpdate.php":
			if (a != null) a.online = true;
			return "OK";
		case "LogOut.php":
			if (a != null) a.online = false;
			return "OK";
		case "SetPoint.php":
			if (a == null || !a.online) return "NG";
			a.points += int.Parse(Field(f, "players")) - int.Parse(Field(f, "rank")) - 1;
			return "OK";
		case "PointList.php":
			StringBuilder s = new StringBuilder();
			foreach (KeyValuePair<string, Account> p in accounts.OrderByDescending(p => p.Value.points).ThenBy(p => p.Key, StringComparer.Ordinal))
				s.Append(p.Key).Append('\t').Append(p.Value.points).Append('\n');
			return s.Append('\n').ToString();
		case "MyPoint.php":
			if (a == null) return "";
			return (1 + accounts.Values.Count(o => o.points > a.points)) + "\t" + a.points;
		}
		return null;
	}
}
