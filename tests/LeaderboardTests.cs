using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Leaderboard;
using UnityEngine;
using Xunit;

public class LeaderboardTests
{
    /// <summary>
    /// Binding to port 0 lets the OS pick an unused port. The listener is stopped at once so the
    /// service, or a base address with nothing behind it, can use the number.
    /// </summary>
    static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    static Farm.Host StartAs(string id, string name)
    {
        // The identity is set and the old session logged out before the game starts, so the
        // LoginFB call below runs as this player.
        Environment.SetEnvironmentVariable("FARM_PLAYER_ID", id);
        Environment.SetEnvironmentVariable("FARM_PLAYER_NAME", name);
        Facebook.Unity.FB.LogOut();
        var host = Played.Start(0);
        host.Run("call GameManager LoginFB");
        // Gives the login one second of game time before the host goes back to the caller.
        host.Run("wait 1");
        return host;
    }

    [Fact]
    public void PlayersPushTheirScoresAndSeeBothRanked()
    {
        using var service = new LeaderboardService(FreePort());
        // Set before any player starts, so the requests the game makes from here on reach this
        // local service.
        WWW.BaseAddress = service.BaseAddress;
        var ann = StartAs("ann", "Ann");
        Game.GM.dataConfig.level = 3;
        // Ann is at level 3 and sends 5 as the second argument. The asserts below expect level "3"
        // in her top row and cash "5" in her IAP row.
        ann.Run("call GameManager LogEventTop 0 5");
        ann.Run("quit");

        var bob = StartAs("bob", "Bob");
        Game.GM.CashSpend = 40;
        bob.Run("call GameManager LogEventTop 0 0");
        bob.Run("call GameManager LogEventTop 2 0");
        // Closing the rank panel and logging in again makes Bob's game read the lists after both
        // of his pushes.
        bob.Run("call ControlPanelRank SetActive false");
        bob.Run("call GameManager LoginFB");
        bob.Run("wait 1");

        var top = Game.GM.dataConfig.listTopUser;
        // Bob appears twice, once per LogEventTop call, and both of his rows carry index "2"
        // behind Ann's "1".
        Assert.Equal(new[] { "Ann", "Bob", "Bob" }, top.Select(r => r.user_name));
        Assert.Equal(new[] { "1", "2", "2" }, top.Select(r => r.index));
        Assert.Equal("3", top[0].level);
        Assert.Equal("42", top[1].cash);
        var iap = Game.GM.dataConfig.listTopIAP;
        Assert.Equal(new[] { "Ann", "Bob", "Bob" }, iap.Select(r => r.user_name));
        Assert.Equal("5", iap[0].cash);

        // The panel lists the rows of the answer it had when it opened.
        bob.Run("call ControlPanelRank SetActive false");
        bob.Run("call GameManager LoginFB");
        bob.Run("wait 1");
        // Inactive row objects are filtered out. The panel shows two rows even though listTopUser
        // holds three entries.
        var rows = Engine.Objects.SelectMany(g => g.GetComponents<ThanhRankNor>()).Where(r => r.gameObject.activeInHierarchy).ToList();
        Assert.Equal(new[] { "Ann", "Bob" }, rows.Select(r => r.txtNamePlayer.text));
        var own = Game.Find<ThanhUserNor>();
        Assert.Equal("Bob", own.txtNamePlayer.text);
        // Bob's own row shows sprSTT[1], the second sprite, in line with his index "2".
        Assert.Same(own.sprSTT[1], own.imgSTT.sprite);
        Assert.False(Game.Find<ControlPanelRank>().Loading.activeSelf);
    }

    [Fact]
    public void TheRankPanelShowsTheNetworkErrorWhenTheServiceIsDown()
    {
        // No listener is started on this port, so the game's requests to it fail.
        WWW.BaseAddress = "http://127.0.0.1:" + FreePort();
        var host = StartAs("ann", "Ann");
        var panel = Game.Find<ControlPanelRank>();
        Assert.True(panel.PanelNetWorkError.activeSelf);
        Assert.False(panel.PanelNetWork.activeSelf);

        // The top spenders' request fails as plainly, with nothing thrown.
        var log = new System.IO.StringWriter();
        var stderr = Console.Error;
        // While Debug is enabled its output goes to stderr. Capturing that output lets the test
        // check that no "[exception]" line was written. The finally block restores stderr and
        // turns Debug off even if Run throws.
        Console.SetError(log);
        Debug.Enabled = true;
        try { host.Run("call GameManager GetDataTopIAP"); host.Run("wait 1"); }
        finally { Console.SetError(stderr); Debug.Enabled = false; }
        Assert.DoesNotContain("[exception]", log.ToString());
        Assert.True(panel.PanelNetWorkError.activeSelf);
    }
}
