// Stand-in for the game's ranking server (t_samurai_swim.php, not rebuilt): a small HTTP server on loopback
// that keeps each player's best time in memory.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

public class RankingServer {

	public string Url;
	HttpListener listener = new HttpListener();
	Dictionary<string, (string name, string score)> players = new Dictionary<string, (string, string)>();

	public RankingServer () {
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		string root = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
		free.Stop();
		listener.Prefixes.Add(root);
		listener.Start();
		Url = root + "t_samurai_swim.php";
		new Thread(Serve) { IsBackground = true }.Start();
	}

	void Serve () {
		while (true) {
			HttpListenerContext c = listener.GetContext();
			NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(c.Request.InputStream).ReadToEnd());
			string answer;
			lock (players) answer = Answer(c.Request.QueryString, form);
			if (answer == null) c.Response.StatusCode = 400;
			c.Response.OutputStream.Write(Encoding.UTF8.GetBytes(answer ?? "unknown type"));
			c.Response.Close();
		}
	}

	string Answer (NameValueCollection query, NameValueCollection form) {
		List<string> ranking = players.OrderBy(p => double.Parse(p.Value.score)).Select(p => p.Key).ToList();
		switch (query["type"]) {
		case "set_score":
			string id = form["user_id"], score = form["score"];
			if (players.TryGetValue(id, out var old) && double.Parse(old.score) < double.Parse(score)) score = old.score;
			players[id] = (form["name"], score);
			return "ok";
		case "get_top200":
			return JsonSerializer.Serialize(ranking.Take(200).Select(id => new { user_id = id, players[id].name, players[id].score }));
		case "get_total_player":
			return players.Count.ToString();
		case "get_myrank":
			return (ranking.IndexOf(query["user_id"]) + 1).ToString();
		}
		return null;
	}
}
