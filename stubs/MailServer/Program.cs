// Stand-in for the feedback mail server: what FeedbackForm's request to MailScript.php reaches (through WWW's
// GAME_HOST_MAP). Listens on 127.0.0.1 only. Usage: MailServer <port> <folder> [secret key]
// A request (GET query or POST form) with message, subject, email, name and hash, whose hash is the MD5 of
// email + subject + secret key (the form's key "YOUR_SECRET_KEY" by default), is kept as a file in <folder>
// and answered 200 "SUCCESSFUL". Otherwise the answer is an error status with the SendResult name
// (FIELDS_EMPTY, INVALID_EMAIL, CAPTCHA_NOT_MATCH, OTHER).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;

static class Program
{
	static int Main(string[] args)
	{
		int port;
		if (args.Length < 2 || !int.TryParse(args[0], out port))
		{
			Console.Error.WriteLine("usage: MailServer <port> <folder> [secret key]");
			return 2;
		}
		string folder = Path.GetFullPath(args[1]);
		string secret = args.Length > 2 ? args[2] : "YOUR_SECRET_KEY";
		Directory.CreateDirectory(folder);

		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Console.WriteLine("MailServer listening on http://127.0.0.1:" + port + "/MailScript.php, keeping messages in " + folder);
		int count = 0;
		while (true)
		{
			HttpListenerContext context = listener.GetContext();
			int status;
			string answer;
			try
			{
				status = Handle(context.Request, folder, secret, ref count, out answer);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e.Message);
				status = 500;
				answer = "OTHER";
			}
			Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " -> " + status + " " + answer);
			byte[] body = Encoding.UTF8.GetBytes(answer);
			context.Response.StatusCode = status;
			context.Response.ContentType = "text/plain; charset=utf-8";
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}

	static int Handle(HttpListenerRequest request, string folder, string secret, ref int count, out string answer)
	{
		answer = "OTHER";
		if (request.Url.AbsolutePath != "/MailScript.php") return 404;
		if (request.HttpMethod != "GET" && request.HttpMethod != "POST") return 405;

		Dictionary<string, string> fields = new Dictionary<string, string>();
		int query = request.RawUrl.IndexOf('?');
		if (query >= 0) AddFields(fields, request.RawUrl.Substring(query + 1));
		if (request.HttpMethod == "POST" && request.HasEntityBody)
		{
			using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
				AddFields(fields, reader.ReadToEnd());
		}

		string message = Field(fields, "message"), subject = Field(fields, "subject"), email = Field(fields, "email"),
			name = Field(fields, "name"), hash = Field(fields, "hash");
		if (message.Trim() == "" || subject == "" || email == "" || name == "" || hash == "")
		{
			answer = "FIELDS_EMPTY";
			return 400;
		}
		int at = email.IndexOf('@');
		if (at <= 0 || at != email.LastIndexOf('@') || email.IndexOf('.', at) < at + 2 || email.EndsWith(".") || email.Contains(" "))
		{
			answer = "INVALID_EMAIL";
			return 400;
		}
		if (!string.Equals(hash, MD5Hex(email + subject + secret), StringComparison.OrdinalIgnoreCase))
		{
			answer = "CAPTCHA_NOT_MATCH";
			return 403;
		}

		count++;
		string file = Path.Combine(folder, DateTime.UtcNow.ToString("yyyyMMdd-HHmmss") + "-" + count.ToString("D4") + ".txt");
		File.WriteAllText(file, "From: " + name + " <" + email + ">\nSubject: " + subject + "\n\n" + message + "\n");
		answer = "SUCCESSFUL";
		return 200;
	}

	static void AddFields(Dictionary<string, string> fields, string encoded)
	{
		foreach (string pair in encoded.Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			int eq = pair.IndexOf('=');
			string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
			fields[key] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
		}
	}

	static string Field(Dictionary<string, string> fields, string key)
	{
		string value;
		return fields.TryGetValue(key, out value) ? value : "";
	}

	static string MD5Hex(string input)
	{
		return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(input)));
	}
}
