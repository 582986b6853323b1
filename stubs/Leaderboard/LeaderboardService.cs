// Stand-in for the game's leaderboard web service (a game's server): not that service. A small HTTP server on
// loopback that keeps the players posted to it in memory and answers the two top lists as the game reads them.
// It tells requests apart by their query values alone: "putdatauser" (a POSTed form of the player's score),
// "top" (ranked by level, then experience; the asking player, named by facebook_id, last) and "topdolar"
// (ranked by dollars spent; the player who last asked for "top" last). Each list is a JSON array after a
// 3-byte UTF-8 mark.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

namespace Leaderboard
{
    public sealed class LeaderboardService : IDisposable
    {
        sealed class Player
        {
            public string Id, Name = "", Country = "";
            public double Level, Star, Tree, Cash, Dollar;
        }

        const int Shown = 30;
        readonly HttpListener listener = new HttpListener();
        readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
        readonly Thread thread;
        string lastAsker;

        public string BaseAddress { get; }

        public LeaderboardService(int port)
        {
            BaseAddress = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(BaseAddress);
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        public static int Main(string[] args)
        {
            int port = 8765;
            for (int i = 0; i + 1 < args.Length; i++)
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
            using var service = new LeaderboardService(port);
            Console.WriteLine("leaderboard stand-in listening on " + service.BaseAddress + " (Ctrl+C stops it)");
            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            return 0;
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                try { Answer(context); }
                catch (Exception e) { Reply(context.Response, 500, Encoding.UTF8.GetBytes(e.Message)); }
            }
        }

        void Answer(HttpListenerContext context)
        {
            var query = HttpUtility.ParseQueryString(context.Request.Url.Query);
            var values = query.AllKeys.Select(k => query[k]).Concat(query.GetValues(null) ?? new string[0]).ToList();
            lock (players)
            {
                if (values.Contains("putdatauser")) { Push(context.Request); Reply(context.Response, 200, Encoding.UTF8.GetBytes("ok")); }
                else if (values.Contains("topdolar")) Reply(context.Response, 200, List(players.Values.OrderByDescending(p => p.Dollar), lastAsker, false));
                else if (values.Contains("top"))
                {
                    lastAsker = query["facebook_id"];
                    Reply(context.Response, 200, List(players.Values.OrderByDescending(p => p.Level).ThenByDescending(p => p.Star), lastAsker, true));
                }
                else Reply(context.Response, 404, Encoding.UTF8.GetBytes("not found"));
            }
        }

        void Push(HttpListenerRequest request)
        {
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            var form = HttpUtility.ParseQueryString(body);
            var id = form["facebook_id"] ?? "";
            if (!players.TryGetValue(id, out var p)) players[id] = p = new Player { Id = id };
            p.Name = form["user_name"] ?? p.Name;
            p.Country = form["country"] ?? p.Country;
            p.Level = Number(form["level"]);
            p.Star = Number(form["star"]);
            p.Tree = Number(form["tree"]);
            p.Cash += Number(form["cash"]);
            p.Dollar += Number(form["dollar"]);
        }

        static double Number(string s) => double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : 0;

        static byte[] List(IEnumerable<Player> ranked, string asker, bool normal)
        {
            var order = ranked.ToList();
            var rows = order.Take(Shown).Select((p, i) => Row(p, i + 1, normal)).ToList();
            int own = order.FindIndex(p => p.Id == asker);
            rows.Add(own >= 0 ? Row(order[own], own + 1, normal) : Row(new Player { Id = asker ?? "" }, order.Count + 1, normal));
            var json = JsonSerializer.SerializeToUtf8Bytes(rows);
            return new byte[] { 0xEF, 0xBB, 0xBF }.Concat(json).ToArray();
        }

        static Dictionary<string, string> Row(Player p, int rank, bool normal)
        {
            var row = new Dictionary<string, string>
            {
                ["index"] = rank.ToString(CultureInfo.InvariantCulture),
                ["country"] = p.Country,
                ["cash"] = (normal ? p.Cash : p.Dollar).ToString(CultureInfo.InvariantCulture),
                ["user_name"] = p.Name,
                ["facebook_id"] = p.Id,
            };
            if (normal)
            {
                row["level"] = p.Level.ToString(CultureInfo.InvariantCulture);
                row["tree"] = p.Tree.ToString(CultureInfo.InvariantCulture);
            }
            return row;
        }

        static void Reply(HttpListenerResponse response, int status, byte[] body)
        {
            response.StatusCode = status;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }

        public void Dispose()
        {
            listener.Stop();
            listener.Close();
        }
    }
}
