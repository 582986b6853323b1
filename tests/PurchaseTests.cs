/*
 * Checks in-app purchases in a played game whose first Start argument becomes the starting Profit.
 * Without PaidBilling.During, a purchase shows "Purchase failed!" and leaves plots, Profit and
 * countIap unchanged. Inside it, the product's delivery runs and grants a vip crop, gems, a bin or
 * gold boxes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PurchaseTests
{
    /// <summary>
    /// Clicking the lock of plot 1 opens the crop chooser, whose item #7 the tests buy.
    /// </summary>
    static void OpenPlotOneChooser(Farm.Host host)
    {
        host.Run("call ProductControl#1 OnClickLock");
        Assert.True(Game.GM.choseProductControl.gameObject.activeSelf);
    }

    [Fact]
    public void AnUnpaidPurchaseGrantsNothingAndSaysSo()
    {
        var host = Played.Start(1000);
        OpenPlotOneChooser(host);
        host.Run("call ItemChoseProduct#7 buyVipPlant");
        Assert.Equal(0, Game.GM.listGroundData.data[1].levelProduct);
        Assert.Equal(0, Game.GM.GetDataZigg("vipskywalkerOG").index);
        Assert.Equal(1000, Game.GM.Profit);
        Assert.Equal("Purchase failed!", Game.GM.uIControl.txtNoti.text);
        Assert.Equal(0, Game.GM.dataConfig.countIap);
    }

    [Fact]
    public void APaidPurchaseRunsTheCallersDelivery()
    {
        var host = Played.Start(1000);
        OpenPlotOneChooser(host);
        PaidBilling.During(() => host.Run("call ItemChoseProduct#7 buyVipPlant"));
        Assert.Equal("vipskywalkerOG", Game.GM.listGroundData.data[1].idProduct);
        // Delivery plants the bought crop on plot 1, sets its zigg index to 2 and counts one
        // purchase in countIap.
        Assert.Equal(2, Game.GM.GetDataZigg("vipskywalkerOG").index);
        Assert.Equal(1, Game.GM.dataConfig.countIap);
    }

    [Fact]
    public void APaidGemPackOfTheShopGivesItsGems()
    {
        var host = Played.Start(0);
        host.Run("call GameManager OpenShop 0");
        host.Run("call GameManager OpenIapShop");
        // Gem pack #0 gives 100 gems and also records 100 in CashPurchase.
        PaidBilling.During(() => host.Run("call ItemShopItem#0 Buy"));
        Assert.Equal(100, Game.GM.Gem);
        Assert.Equal(100, Game.GM.CashPurchase);
        Assert.True(Game.GM.uIControl.thankIap.activeSelf);
        host.Run("call GameManager CloseThankGem");
        Assert.False(Game.GM.uIControl.thankIap.activeSelf);
    }

    [Fact]
    public void APaidBinIsBoughtAndPutInUse()
    {
        var host = Played.Start(0);
        host.Run("call GameManager clickUpThungRac");
        PaidBilling.During(() => host.Run("call ShopThungRac buy trash2"));
        Assert.Equal(2, Game.GM.GetBaseDecoration("trash2").unlockDecoration);
        Assert.Equal(1, Game.GM.GetBaseDecoration("trash1").unlockDecoration);
        // trash2 becomes 2, trash1 drops to 1 and the "trash" pref becomes 1. After the restart on
        // the same prefs file, only the middle one of the three ThungRac objects is active.
        Assert.Equal(1, PlayerPrefs.GetInt("trash"));
        Assert.True(Game.GM.uIControl.thankIap.activeSelf);
        host.Run("quit");
        Game.Start(PlayerPrefs.FilePath);
        Assert.Equal(new[] { false, true, false }, Game.GM.ThungRac.Select(b => b.gameObject.activeSelf));
    }

    [Fact]
    public void APaidGoldBoxPackGivesItsBoxes()
    {
        var host = Played.Start(0);
        PaidBilling.During(() => host.Run("call ItemOpenBoxGoldIap buyGoldBox goldbox6"));
        // goldbox6 adds 6 to both the free-box count and the gold-box count.
        Assert.Equal(6, Game.GM.CountFreeBox);
        Assert.Equal(6, Game.GM.CountGoldBox);
    }
}
