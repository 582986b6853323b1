using System;
using System.IO;
using Farm;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the host does: a new process (fresh statics) on a prefs file of its own.</summary>
static partial class Game
{
    public static Host Start(string prefs = null)
    {
        Engine.Reset();
        GameManager.isReset = false;
        Debug.Enabled = false;
        PlayerPrefs.FilePath = prefs ?? NewPrefs();
        var host = new Host(new StringWriter());
        host.Start();
        return host;
    }

    public static string NewPrefs() => Path.Combine(Path.GetTempPath(), "farm-test-" + Guid.NewGuid().ToString("N") + ".json");

    public static GameManager GM => GameManager.Instance;

    public static T Find<T>(string spec = null) where T : Component => (T)Host.Find(spec ?? typeof(T).Name);

    /// <summary>The first tutorial taps: plot 0 bought and planted with its first crop.</summary>
    public static void PlantFirstCrop(Host host)
    {
        host.Run("call ButtonTur ClickButton");
        host.Run("call ButtonTur ClickButton");
    }
}

static class Played
{
    /// <summary>A saved game past the tutorial with plot 0 planted, started again with profit and total profit set.</summary>
    public static Host Start(double profit, string prefs = null)
    {
        prefs = prefs ?? Game.NewPrefs();
        var host = Game.Start(prefs);
        Game.PlantFirstCrop(host);
        Game.GM.dataConfig.indexTur = 12;
        host.Run("quit");
        host = Game.Start(prefs);
        Game.GM.ProfitTotal = profit;
        Game.GM.Profit = profit;
        return host;
    }
}

/// <summary>A billing service that the tests hold: every purchase is paid.</summary>
sealed class PaidBilling : UnityEngine.Purchasing.IBillingService
{
    public bool Pay(string productId) => true;

    /// <summary>Runs the action with a paid store, then puts the stand-in's own store back.</summary>
    public static void During(Action action)
    {
        var store = UnityEngine.Purchasing.UnityPurchasing.Billing;
        UnityEngine.Purchasing.UnityPurchasing.Billing = new PaidBilling();
        try { action(); }
        finally { UnityEngine.Purchasing.UnityPurchasing.Billing = store; }
    }
}
