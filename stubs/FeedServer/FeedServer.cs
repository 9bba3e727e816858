// Stand-in for the app's data servers: history, team details, match results, points tables, the
// live score, the team leaderboard and the settings feed with its icons. It answers by path
// whatever host the URL names, on 127.0.0.1 only, computing each reply from its own files in data/.
// Run: dotnet run --project stubs/FeedServer -- PORT
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;

namespace FeedServer {

	/// <summary>
	/// Listens on the loopback interface on a background thread and answers each request by its
	/// path alone, whatever the host. Any path ending in .png gets the one icon file. Fixed paths
	/// get a file read from the FeedData folder beside the program, or a reply computed from
	/// results.txt, live.json or the in-memory leaderboard. Any other path gets a 404 with plain
	/// text. Results and points tables read results.txt again on every request, and a points table
	/// ranks teams by points (two for a win, one for a tie), then by net run rate. Start loads the
	/// leaderboard once, so it must run before any request. After that, posted scores change the
	/// leaderboard only under a lock.
	/// </summary>
	public static class Server {
		static readonly string data = Path.Combine(AppContext.BaseDirectory, "FeedData");
		static Dictionary<string, int> leaderboard;
		static readonly CultureInfo inv = CultureInfo.InvariantCulture;

		public static void Main(string[] args) {
			int port = Start(args.Length > 0 ? int.Parse(args[0]) : 0);
			Console.WriteLine("feed server on http://127.0.0.1:" + port + "/");
			System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
		}

		/// <summary>Starts listening on 127.0.0.1 (a free port for 0) and returns the port.</summary>
		public static int Start(int port) {
			if (port == 0) {
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			leaderboard = JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(Path.Combine(data, "leaderboard.json")));
			var listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			new System.Threading.Thread(() => {
				while (listener.IsListening) {
					Answer(listener.GetContext());
				}
			}) { IsBackground = true }.Start();
			return port;
		}

		static void Answer(HttpListenerContext context) {
			string path = context.Request.Url.AbsolutePath;
			string type = "application/json";
			byte[] body;
			if (path.EndsWith(".png")) {
				body = File.ReadAllBytes(Path.Combine(data, "icon.png"));
				type = "image/png";
			} else {
				string text = Reply(path, context.Request);
				if (text == null) {
					context.Response.StatusCode = 404;
					text = "not found";
				}
				body = Encoding.UTF8.GetBytes(text);
			}
			context.Response.ContentType = type;
			context.Response.OutputStream.Write(body);
			context.Response.Close();
		}

		static string Reply(string path, HttpListenerRequest request) {
			switch (path) {
				case "/0mobile/dynamic/iplcricket/settings.json":
					return File.ReadAllText(Path.Combine(data, "settings.json"));
				case "/0mobile/dynamic/iplcricket/iplhistory.json":
					return File.ReadAllText(Path.Combine(data, "history.json"));
				case "/0mobile/dynamic/iplcricket/iplteamdetailnew.json":
					return File.ReadAllText(Path.Combine(data, "teamdetail.json"));
				case "/0mobile/dynamic/iplcricket/iplresult2106.json":
					return Results();
				case "/0mobile/dynamic/iplcricket/php/iplpointstable.php":
					return PointsTable(1);
				case "/0mobile/dynamic/iplcricket/php/iplpointstable2016.php":
					return PointsTable(2);
				case "/0mobile/dynamic/iplcricket/livescore.php":
					return LiveScore();
				case "/0mobile/cricketgames/updatescore.php":
					return UpdateScore(request);
			}
			return null;
		}

		class Match {
			public int season, number;
			public string team1, team2, tossWinner, decision, mom;
			public Innings first, second;
		}

		class Innings {
			public string team, bestBat, bestBowl;
			public int runs, wickets, balls;
			public string overs { get { return balls / 6 + "." + balls % 6; } }
			// An innings bowled out counts as its full 20 overs in the run rate.
			public int ballsForRate { get { return wickets == 10 ? 120 : balls; } }
			public string score { get { return team + " " + runs + "/" + wickets + " (" + overs + " Ov)"; } }
		}

		static List<Match> Matches() {
			var list = new List<Match>();
			foreach (string line in File.ReadAllLines(Path.Combine(data, "results.txt"))) {
				if (line.StartsWith("#") || line.Trim() == "") {
					continue;
				}
				string[] f = line.Split('|');
				list.Add(new Match {
					season = int.Parse(f[0]), number = int.Parse(f[1]), team1 = f[2], team2 = f[3],
					tossWinner = f[4], decision = f[5], mom = f[6],
					first = ReadInnings(f[2], f, 7), second = ReadInnings(f[3], f, 12)
				});
			}
			return list;
		}

		static Innings ReadInnings(string team, string[] f, int at) {
			string[] overs = f[at + 2].Split('.');
			return new Innings {
				team = team, runs = int.Parse(f[at]), wickets = int.Parse(f[at + 1]),
				balls = int.Parse(overs[0]) * 6 + int.Parse(overs[1]), bestBat = f[at + 3], bestBowl = f[at + 4]
			};
		}

		static string Results() {
			var results = Matches().Select(m => new Dictionary<string, object> {
				["toss"] = m.tossWinner + " won the toss and elected to " + m.decision,
				["MOM"] = m.mom,
				["inn-1"] = new { m.first.score, BestBat = m.first.bestBat, BestBowl = m.first.bestBowl },
				["inn-2"] = new { m.second.score, BestBat = m.second.bestBat, BestBowl = m.second.bestBowl }
			});
			return JsonSerializer.Serialize(new { viewresult = results });
		}

		class Standing {
			public string team;
			public int played, won, lost, tied, runsFor, ballsFor, runsAgainst, ballsAgainst;
			public int points { get { return 2 * won + tied; } }
			public double netRunRate { get { return runsFor * 6.0 / ballsFor - runsAgainst * 6.0 / ballsAgainst; } }
		}

		/// <summary>The league stage (matches 1 to 56) of a season: points, then net run rate, best first.</summary>
		static string PointsTable(int season) {
			var table = new Dictionary<string, Standing>();
			foreach (Match m in Matches().Where(m => m.season == season && m.number <= 56)) {
				foreach (var (bat, bowl) in new[] { (m.first, m.second), (m.second, m.first) }) {
					if (!table.TryGetValue(bat.team, out Standing s)) {
						table[bat.team] = s = new Standing { team = bat.team };
					}
					s.played++;
					if (bat.runs == bowl.runs) {
						s.tied++;
					} else if (bat.runs > bowl.runs) {
						s.won++;
					} else {
						s.lost++;
					}
					s.runsFor += bat.runs;
					s.ballsFor += bat.ballsForRate;
					s.runsAgainst += bowl.runs;
					s.ballsAgainst += bowl.ballsForRate;
				}
			}
			var rows = table.Values.OrderByDescending(s => s.points).ThenByDescending(s => s.netRunRate).Select(s => new {
				TeamName = s.team, Match = s.played.ToString(), Won = s.won.ToString(), Lost = s.lost.ToString(),
				Tied = s.tied.ToString(), NoResult = "0", Points = s.points.ToString(), RunRate = s.netRunRate.ToString("+0.000;-0.000", inv)
			});
			return JsonSerializer.Serialize(rows);
		}

		static string LiveScore() {
			JsonElement live = JsonDocument.Parse(File.ReadAllText(Path.Combine(data, "live.json"))).RootElement;
			var innings = live.GetProperty("innings").EnumerateArray().Select(i => new Innings {
				team = i.GetProperty("team").GetString(), runs = i.GetProperty("runs").GetInt32(),
				wickets = i.GetProperty("wickets").GetInt32(), balls = i.GetProperty("balls").GetInt32()
			}).ToList();
			int target = innings[0].runs + 1;
			var rows = innings.Select((i, n) => new {
				team = i.team, score = i.runs + "/" + i.wickets, venue = live.GetProperty("venue").GetString(),
				date = live.GetProperty("date").GetString(), result = "NA", over = i.overs,
				runrate = (i.balls == 0 ? 0 : i.runs * 6.0 / i.balls).ToString("0.00", inv), status = "1",
				toss = i.team == live.GetProperty("toss").GetString() ? live.GetProperty("decision").GetString() : "NA",
				rrr = n == 0 ? "NA" : ((target - i.runs) * 6.0 / Math.Max(1, 120 - i.balls)).ToString("0.00", inv)
			});
			return JsonSerializer.Serialize(rows);
		}

		/// <summary>A posted score (action "send") is added to its team; the reply lists every team, highest first.</summary>
		static string UpdateScore(HttpListenerRequest request) {
			var form = System.Web.HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd());
			lock (leaderboard) {
				if (form["action"] == "send" && int.TryParse(form["score"], out int score) && !string.IsNullOrEmpty(form["team"])) {
					leaderboard[form["team"]] = leaderboard.GetValueOrDefault(form["team"]) + score;
				}
				return JsonSerializer.Serialize(leaderboard.OrderByDescending(t => t.Value).Select(t => new { Team = t.Key, Score = t.Value }));
			}
		}
	}
}
