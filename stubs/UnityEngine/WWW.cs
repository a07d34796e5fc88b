// Stand-in for UnityEngine's WWW (headless): a real HTTP GET, waited on as a coroutine yield.
// Only this machine is ever contacted: the environment variable GAME_HOST_MAP
// ("name=127.0.0.1:8025[,name2=127.0.0.1:port]") maps a host name that the code names to a loopback address;
// a URL whose host is not mapped fails with an error and sends nothing.
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		volatile bool done;
		string m_Text = string.Empty;
		string m_Error;

		public WWW(string url)
		{
			Uri target;
			string problem = MapToThisMachine(url, out target);
			if (problem != null)
			{
				Finish(string.Empty, problem);
				return;
			}
			client.GetAsync(target).ContinueWith(Received);
		}

		public bool isDone { get { return done; } }
		public string text { get { return done ? m_Text : string.Empty; } }
		public string error { get { return done ? m_Error : null; } }
		public override bool keepWaiting { get { return !done; } }

		/// <summary>Escapes a string for a URL query, spaces as '+', as Unity's WWW does.</summary>
		public static string EscapeURL(string s)
		{
			return Uri.EscapeDataString(s ?? string.Empty).Replace("%20", "+");
		}

		void Received(Task<HttpResponseMessage> request)
		{
			if (request.IsFaulted || request.IsCanceled)
			{
				Exception e = request.Exception == null ? null : request.Exception.GetBaseException();
				Finish(string.Empty, e == null ? "Request timed out" : e.Message);
				return;
			}
			HttpResponseMessage response = request.Result;
			string body = response.Content.ReadAsStringAsync().Result;
			Finish(body, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
		}

		void Finish(string body, string problem)
		{
			m_Text = body;
			m_Error = problem;
			done = true;
		}

		static string MapToThisMachine(string url, out Uri target)
		{
			target = null;
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
				return "Malformed URL: " + url;
			string map = Environment.GetEnvironmentVariable("GAME_HOST_MAP") ?? string.Empty;
			foreach (string entry in map.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] parts = entry.Trim().Split('=');
				if (parts.Length != 2 || !string.Equals(parts[0].Trim(), uri.Host, StringComparison.OrdinalIgnoreCase)) continue;
				Uri local;
				if (!Uri.TryCreate("http://" + parts[1].Trim(), UriKind.Absolute, out local) || !IsLoopback(local.Host))
					return "GAME_HOST_MAP maps " + uri.Host + " to " + parts[1].Trim() + ", which is not this machine";
				target = new UriBuilder(uri) { Scheme = "http", Host = local.Host, Port = local.Port }.Uri;
				return null;
			}
			return "Cannot resolve destination host: " + uri.Host + " (not mapped to this machine in GAME_HOST_MAP)";
		}

		static bool IsLoopback(string host)
		{
			IPAddress address;
			return host == "localhost" || (IPAddress.TryParse(host.Trim('[', ']'), out address) && IPAddress.IsLoopback(address));
		}
	}
}
