// Stand-in for the game's server: user.php registers or signs in, save.php keeps a player's coins, gems and
// level, and LOGIN/coin.txt, gem.txt and lvl.txt read them back. It answers for any host name, so the game
// reaches it through http_proxy=http://127.0.0.1:PORT. Accounts are kept in FOLDER/accounts.txt.
// Start: dotnet run --project stubs/GameServer -- PORT [FOLDER]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

public static class GameServer
{
    static readonly string[] values = { "coin.txt", "gem.txt", "lvl.txt" };

    public static void Main(string[] args) => Start(args.Length > 0 ? int.Parse(args[0]) : 8080, args.Length > 1 ? args[1] : "server-data").Join();

    public static Thread Start(int port, string folder)
    {
        Directory.CreateDirectory(folder);
        string file = Path.Combine(folder, "accounts.txt");
        // An account is its login, password, coins, gems and level, the last three empty until saved.
        var accounts = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(a => a[0]) : new Dictionary<string, string[]>();
        var listener = new HttpListener();
        listener.Prefixes.Add("http://*:" + port + "/");
        listener.Start();
        var thread = new Thread(() =>
        {
            while (true)
            {
                var context = listener.GetContext();
                var form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
                string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath), login = form["login"] ?? "", answer = null;
                string[] account, parts = path.Split('/');
                int value = parts.Length == 3 ? Array.IndexOf(values, parts[2]) : -1;
                if (path == "/user.php")
                {
                    if (accounts.TryGetValue(login, out account)) answer = account[1] == form["pass"] ? "accounted" : "yet";
                    else
                    {
                        accounts[login] = new[] { login, form["pass"], "", "", "" };
                        answer = "yes";
                    }
                }
                else if (path == "/save.php" && accounts.TryGetValue(login, out account))
                {
                    account[2] = form["coin"];
                    account[3] = form["gem"];
                    account[4] = form["lvl"];
                    answer = "saved";
                }
                else if (value >= 0 && accounts.TryGetValue(parts[1], out account))
                    answer = account[2 + value];
                if (answer != null && path.EndsWith(".php")) File.WriteAllLines(file, accounts.Values.Select(a => string.Join('\t', a)));
                if (answer == "") answer = null;
                context.Response.StatusCode = answer == null ? 404 : 200;
                context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(answer ?? "Not Found"));
                context.Response.Close();
            }
        }) { IsBackground = true };
        thread.Start();
        return thread;
    }
}
