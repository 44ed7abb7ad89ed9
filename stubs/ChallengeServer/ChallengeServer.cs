// Stand-in for the game's challenge web server (not rebuilt): an HTTP listener on 127.0.0.1 and a
// free port, with accounts in memory, answering the form posts of PHPChallengeIntegrator
// (action = emailvalidate, emaillogin, emailregister, facebookregister) in the XML that XMLReader
// reads: <response><status/><saved/><uid/></response>.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class ChallengeServer : IDisposable
{
	public class Account
	{
		public string email, userName, password, facebookId, store, uid;
	}

	public readonly List<Account> accounts = new List<Account>();
	public readonly string url;
	readonly HttpListener listener = new HttpListener();

	public ChallengeServer()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		url = "http://127.0.0.1:" + port + "/challenge.php";
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	void Serve()
	{
		while(listener.IsListening)
		{
			HttpListenerContext context;
			try { context = listener.GetContext(); }
			catch(Exception) { return; }
			string body = new StreamReader(context.Request.InputStream).ReadToEnd();
			Dictionary<string, string> form = new Dictionary<string, string>();
			foreach(string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] kv = pair.Split('=');
				form[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : string.Empty;
			}
			byte[] reply;
			lock(accounts) reply = Encoding.UTF8.GetBytes(Answer(form));
			context.Response.ContentType = "text/xml";
			context.Response.OutputStream.Write(reply, 0, reply.Length);
			context.Response.Close();
		}
	}

	string Field(Dictionary<string, string> form, string key)
	{
		string v;
		return form.TryGetValue(key, out v) ? v : string.Empty;
	}

	string Answer(Dictionary<string, string> form)
	{
		string email = Field(form, "email");
		Account found = accounts.Find(a => a.email != null && a.email == email);
		switch(Field(form, "action"))
		{
			case "emailvalidate":
				return Reply(found != null ? 1 : 0, null, null);
			case "emaillogin":
				return Reply(found != null && found.password == Field(form, "password") ? 1 : 0, null, null);
			case "emailregister":
				if(found != null) return Reply(1, 0, found.uid);
				return Reply(1, 1, Add(new Account { email = email, userName = Field(form, "username"), password = Field(form, "password"), store = Field(form, "store") }));
			case "facebookregister":
				Account fb = accounts.Find(a => a.facebookId == Field(form, "fbuserid"));
				if(fb != null) return Reply(1, 0, fb.uid);
				return Reply(1, 1, Add(new Account { userName = Field(form, "username"), facebookId = Field(form, "fbuserid") }));
		}
		return Reply(0, null, null);
	}

	string Add(Account account)
	{
		account.uid = (accounts.Count + 1).ToString();
		accounts.Add(account);
		return account.uid;
	}

	static string Reply(int status, int? saved, string uid)
	{
		StringBuilder xml = new StringBuilder("<response><status>" + status + "</status>");
		if(saved != null) xml.Append("<saved>" + saved + "</saved><uid>" + uid + "</uid>");
		return xml.Append("</response>").ToString();
	}

	public void Dispose()
	{
		if(listener.IsListening) listener.Close();
	}
}
