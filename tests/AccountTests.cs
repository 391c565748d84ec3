/*
 * Tests sign-up, saving, restart, sign-in and log-out against the GameServer started on a loopback
 * port. HttpClient.DefaultProxy routes both the game's requests and the test's own client there,
 * so the host name does not matter. Game.Install wipes PlayerPrefs for each test, but the server
 * keeps its accounts for the whole run. Each test therefore uses its own logins.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class AccountTests
{
    /// <summary>
    /// The host is arbitrary, because the proxy carries every request to the server stub, which
    /// answers for any host.
    /// </summary>
    static readonly HttpClient server = new HttpClient { BaseAddress = new Uri("http://game-server.example/") };

    // The server's stand-in on a free loopback port, reached through the proxy setting.
    static AccountTests()
    {
        // Binding port 0 lets the OS pick a free port, which is released and then handed to the
        // server.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        GameServer.Start(port, Path.Combine(Path.GetTempPath(), "game-server-" + Guid.NewGuid()));
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
    }

    /// <summary>
    /// The one-second wait lets the sign-in request answer and the routines that follow it run.
    /// </summary>
    static List<string> SignIn(string login, string pass) =>
        Game.Do("type accountManager.login " + login, "type accountManager.pass " + pass, "accountManager.logIns", "wait 1");

    [Fact]
    public async Task RegisterSaveSignInAndLogOut()
    {
        Game.Install(offline: false);
        PlayerPrefs.SetInt("coin", 700);
        PlayerPrefs.SetInt("gem", 30);
        PlayerPrefs.SetInt("level", 2);
        var screen = Game.Start();
        Assert.Contains("GameManager.accountPan shown", screen);
        Assert.Contains("GameManager.Login: Player", screen);
        Assert.Contains("GameManager.CoinText: 700", screen);

        screen = SignIn("bob", "secret");
        Assert.Contains("accountManager.log_text: Creating account...", screen);
        Assert.Contains("GameManager.msg: Welcome <color=cyan> bob</color>", screen);
        Assert.Contains("accountManager.btns[0] disabled", screen);
        Assert.Contains("accountManager.btns[1] enabled", screen);
        Assert.Equal("700", await server.GetStringAsync("bob/coin.txt"));
        // The install bonus takes gems from 30 to 40, and the value saved reaches the server.
        Game.Do("intro.Install", "wait 0.5");
        Assert.Equal("40", await server.GetStringAsync("bob/gem.txt"));

        // A restart signs in with the saved login, and the account's values win over the phone's.
        PlayerPrefs.SetInt("coin", 5);
        screen = Game.Start();
        screen.AddRange(Game.Do("wait 1"));
        Assert.Contains("accountManager.log_text: You have successfully signed in!", screen);
        Assert.Equal(700, Game.Manager.coin);

        screen = Game.Do("accountManager.logOut");
        Assert.Contains("GameManager.CoinText: 0", screen);
        Assert.Contains("GameManager.GemText: 0", screen);
        Assert.Equal(1, Game.Manager.level);
        Assert.Equal("", PlayerPrefs.GetString("lastLogin"));
        Assert.Contains("GameManager.startPanel shown", Game.Do("wait 0.1"));

        screen = Game.Do("wait 4");
        Assert.Contains("GameManager.Login: Player", screen);
        screen = SignIn("bob", "secret");
        Assert.Contains("accountManager.log_text: You have successfully signed in!", screen);
        Assert.Contains("GameManager.GemText: 40", screen);
        Assert.Contains("GameManager.LevelText: 2", screen);
    }

    [Fact]
    public async Task RefusesShortNamesWrongPasswordsAnAccountWithNothingSavedAndOffline()
    {
        Game.Install(offline: false);
        Game.Start();
        // A login of two characters is refused before any request is made.
        Assert.Contains("GameManager.msg: Write a name and password longer than 3 characters!", SignIn("al", "secret"));

        SignIn("ann", "secret");
        Game.Do("accountManager.logOut", "wait 4.1");
        var screen = SignIn("ann", "wrong");
        Assert.Contains("GameManager.msg: Wrong password or such an account already exists!", screen);
        Assert.Contains("accountManager.loading_Screen hidden", screen);
        Assert.Equal(0, Game.Manager.coin);

        // Registering directly leaves the account's values empty, and the server answers 404 for
        // an empty value.
        await server.PostAsync("user.php", new FormUrlEncodedContent(new Dictionary<string, string> { ["login"] = "cat", ["pass"] = "secret" }));
        screen = SignIn("cat", "secret");
        Assert.Contains("GameManager.msg: Could not load the account!", screen);
        Assert.Contains("accountManager.loading_Screen hidden", screen);

        // OFFLINE=1 makes internetReachability report NotReachable; it stays set until the next
        // Game.Install.
        Environment.SetEnvironmentVariable("OFFLINE", "1");
        Assert.Contains("GameManager.msg: You are offline!", SignIn("ann", "secret"));
    }
}
