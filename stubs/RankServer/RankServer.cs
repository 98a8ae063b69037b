// Stand-in for the game's rank server (not rebuilt): an HTTP server on 127.0.0.1 that keeps the scores and stars it is sent and answers HttpData's rank queries from them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace RankServer
{
	/// <summary>
	/// Requests (plain text answers, UTF-8):
	///   /GetUid?uuid=&amp;uname=                      the player's uid
	///   /GetPlayerRank?uuid=&amp;uname=&amp;score=&amp;star=   keeps score and star, answers "scoreRank,starRank"
	///   /GetScore, /GetStar                       the top 30, a line each: "uid\trank\tuname\tscore|star"
	///   /GetServerTime                            seconds since 1970 (UTC)
	/// The port is the setting RANK_SERVER_PORT (default 18760).
	/// </summary>
	public sealed class RankServer : IDisposable
	{
		public const int DefaultPort = 18760;
		const int ListSize = 30;

		class Player
		{
			public int Uid;
			public string Uuid;
			public string Uname;
			public int Score;
			public int Star;
		}

		readonly HttpListener m_Listener = new HttpListener();
		readonly List<Player> m_Players = new List<Player>();
		readonly Thread m_Thread;

		public int Port { get; private set; }
		public string Url { get { return "http://127.0.0.1:" + Port; } }

		public static int PortSetting()
		{
			int port;
			return int.TryParse(Environment.GetEnvironmentVariable("RANK_SERVER_PORT"), out port) ? port : DefaultPort;
		}

		public RankServer() : this(PortSetting()) { }

		public RankServer(int port)
		{
			Port = port;
			m_Listener.Prefixes.Add(Url + "/");
			m_Listener.Start();
			m_Thread = new Thread(Serve) { IsBackground = true, Name = "RankServer" };
			m_Thread.Start();
		}

		void Serve()
		{
			while (m_Listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = m_Listener.GetContext(); }
				catch (HttpListenerException) { return; }
				catch (ObjectDisposedException) { return; }
				int status = 200;
				string body;
				try { body = Answer(ctx.Request.Url.AbsolutePath, ctx.Request.QueryString); }
				catch (Exception e) { status = 400; body = e.Message; }
				if (body == null) { status = 404; body = "not found"; }
				byte[] bytes = Encoding.UTF8.GetBytes(body);
				ctx.Response.StatusCode = status;
				ctx.Response.ContentType = "text/plain; charset=utf-8";
				ctx.Response.ContentLength64 = bytes.Length;
				ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
				ctx.Response.Close();
			}
		}

		string Answer(string path, System.Collections.Specialized.NameValueCollection q)
		{
			lock (m_Players)
			{
				switch (path)
				{
					case "/GetUid":
						return GetPlayer(q["uuid"], q["uname"]).Uid.ToString();
					case "/GetPlayerRank":
						Player p = GetPlayer(q["uuid"], q["uname"]);
						p.Score = int.Parse(q["score"]);
						p.Star = int.Parse(q["star"]);
						return (ByScore().IndexOf(p) + 1) + "," + (ByStar().IndexOf(p) + 1);
					case "/GetScore":
						return List(ByScore(), x => x.Score);
					case "/GetStar":
						return List(ByStar(), x => x.Star);
					case "/GetServerTime":
						return DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
				}
				return null;
			}
		}

		Player GetPlayer(string uuid, string uname)
		{
			if (string.IsNullOrEmpty(uuid)) throw new ArgumentException("uuid missing");
			Player p = m_Players.Find(x => x.Uuid == uuid);
			if (p == null)
			{
				p = new Player { Uid = m_Players.Count + 1, Uuid = uuid, Uname = uname ?? string.Empty };
				m_Players.Add(p);
			}
			if (!string.IsNullOrEmpty(uname)) p.Uname = uname;
			return p;
		}

		List<Player> ByScore() { return m_Players.OrderByDescending(x => x.Score).ThenBy(x => x.Uid).ToList(); }
		List<Player> ByStar() { return m_Players.OrderByDescending(x => x.Star).ThenBy(x => x.Uid).ToList(); }

		static string List(List<Player> sorted, Func<Player, int> value)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < sorted.Count && i < ListSize; i++)
				sb.Append(sorted[i].Uid).Append('\t').Append(i + 1).Append('\t')
				  .Append(sorted[i].Uname.Replace('\t', ' ').Replace('\n', ' ')).Append('\t').Append(value(sorted[i])).Append('\n');
			return sb.ToString();
		}

		public void Dispose()
		{
			m_Listener.Close();
		}

		static void Main()
		{
			using (var server = new RankServer())
			{
				Console.WriteLine("Rank server on " + server.Url + " (Ctrl+C to stop)");
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
