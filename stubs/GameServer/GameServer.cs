// Stand-in for the game's server: news (news.txt), high scores (scores.txt), feedback (feedback.txt)
// and the statistics log (log.txt), kept in files in its working folder, on 127.0.0.1 only.
// The game reaches it when GAME_SERVER=http://127.0.0.1:PORT is set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Threading.Tasks;

namespace GameServer
{
	public static class Server
	{
		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
			var listener = Start(port, Directory.GetCurrentDirectory());
			Console.WriteLine($"game server on http://127.0.0.1:{port}/ (Ctrl+C ends it)");
			Task.Delay(-1).Wait();
			listener.Stop();
		}

		/// <summary>Serves the game's requests until the listener is stopped.</summary>
		public static HttpListener Start(int port, string folder)
		{
			var listener = new HttpListener();
			listener.Prefixes.Add($"http://127.0.0.1:{port}/");
			listener.Start();
			Task.Run(async () =>
			{
				while (listener.IsListening)
				{
					HttpListenerContext context;
					try { context = await listener.GetContextAsync(); }
					catch (Exception) { break; }
					try { Answer(context, folder); }
					catch (Exception e) { Reply(context, 500, e.Message); }
				}
			});
			return listener;
		}

		static void Answer(HttpListenerContext context, string folder)
		{
			var form = ReadForm(context.Request);
			string name = Path.GetFileNameWithoutExtension(context.Request.Url.AbsolutePath);
			switch (name)
			{
				case "getNews":
					string news = Path.Combine(folder, "news.txt");
					if (!File.Exists(news)) news = Path.Combine(AppContext.BaseDirectory, "news.txt");
					Reply(context, 200, File.Exists(news) ? File.ReadAllText(news).TrimEnd('\n') : "");
					break;
				case "getScore":
					Reply(context, 200, ScoresXml(folder));
					break;
				case "addScore":
					Append(folder, "scores.txt", Field(form, "score"), Field(form, "name"), Field(form, "ship"), Field(form, "mode"),
						Field(form, "level"), Field(form, "uuid"), Field(form, "version"));
					Reply(context, 200, "ok");
					break;
				case "addFeedback":
					Append(folder, "feedback.txt", Field(form, "version"), Field(form, "text"));
					Reply(context, 200, "ok");
					break;
				case "log":
					Append(folder, "log.txt", form.Select(kv => kv.Key + "=" + kv.Value).ToArray());
					Reply(context, 200, "ok");
					break;
				default:
					Reply(context, 404, "not found");
					break;
			}
		}

		static Dictionary<string, string> ReadForm(HttpListenerRequest request)
		{
			string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
			var form = new Dictionary<string, string>();
			foreach (var pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				int eq = pair.IndexOf('=');
				string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
				form[key] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
			}
			return form;
		}

		static string Field(Dictionary<string, string> form, string key) => form.TryGetValue(key, out var v) ? v : "";

		static string Clean(string s) => s.Replace("\t", " ").Replace("\r", " ").Replace("\n", " ");

		static void Append(string folder, string file, params string[] fields)
		{
			lock (typeof(Server)) File.AppendAllText(Path.Combine(folder, file), string.Join("\t", fields.Select(Clean)) + "\n");
		}

		/// <summary>The stored scores, best first, as &lt;score name= value= ship= mode=&gt; elements.</summary>
		static string ScoresXml(string folder)
		{
			string file = Path.Combine(folder, "scores.txt");
			var rows = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).Where(f => f.Length >= 4 && int.TryParse(f[0], out _)) : Enumerable.Empty<string[]>();
			var xml = new StringBuilder("<scores>");
			foreach (var f in rows.OrderByDescending(f => int.Parse(f[0])))
				xml.Append($"<score name=\"{SecurityElement.Escape(f[1])}\" value=\"{f[0]}\" ship=\"{Number(f[2])}\" mode=\"{Number(f[3])}\" />");
			return xml.Append("</scores>").ToString();
		}

		static string Number(string s) => int.TryParse(s, out int n) ? n.ToString() : "0";

		static void Reply(HttpListenerContext context, int status, string text)
		{
			var bytes = Encoding.UTF8.GetBytes(text);
			context.Response.StatusCode = status;
			context.Response.ContentType = "text/plain; charset=utf-8";
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}
}
