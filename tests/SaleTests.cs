/*
 * Opens each timed sale by seeding dataConfig and then calling CallSale(true). The seed is a sale
 * index, the first locked crop as the sale's crop, and the current unbiased time as its show time.
 * The tests check the countdown, that an unpaid buy fails and keeps the panel open, and that a
 * paid buy grants its offer, shows thankIap and closes the panel. Panels are found by the name
 * "Sale" plus the index. Their txtTime field is read by reflection because each sale has its own
 * component type.
 */
using System;
using UnityEngine;
using Xunit;

public class SaleTests
{
    static Farm.Host StartOnSale(int index)
    {
        var host = Played.Start(0);
        Game.GM.CloseAllPopUp();
        Game.GM.dataConfig.indexSale = index;
        Game.GM.dataConfig.idProfitsSale = Game.GM.listLock[0].idProduct;
        // The show time is stamped now, so the countdown starts from its full length.
        Game.GM.dataConfig.timeShowSale = Game.GM.WriteTimestamp(UnbiasedTime.Instance.Now());
        return host;
    }

    static MonoBehaviour Panel(int index) => (MonoBehaviour)Game.Find<Component>("Sale" + index);

    [Theory]
    [InlineData(0)] [InlineData(1)] [InlineData(2)] [InlineData(3)] [InlineData(9)] [InlineData(10)]
    public void EachSaleOpensCountsDownAndCloses(int index)
    {
        var host = StartOnSale(index);
        Assert.True(Game.GM.CallSale(true));
        var panel = Panel(index);
        Assert.True(panel.gameObject.activeInHierarchy);
        host.Run("wait 3");
        var time = (UnityEngine.UI.Text)panel.GetType().GetField("txtTime").GetValue(panel);
        // Two hours minus the 3 seconds waited gives 01:59:57. Matching only the "01:59:5" prefix
        // tolerates a second either way.
        Assert.StartsWith("01:59:5", time.text);
        host.Run("call Sale" + index + " ClickBuy");
        Assert.True(panel.gameObject.activeSelf);
        Assert.Equal("Purchase failed!", Game.GM.uIControl.txtNoti.text);
        host.Run("call Sale" + index + " Close");
        Assert.False(panel.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(3)] [InlineData(4)] [InlineData(5)] [InlineData(6)] [InlineData(7)] [InlineData(8)]
    public void APaidSaleGrantsItsOffer(int index)
    {
        var host = StartOnSale(index);
        var crop = Game.GM.dataConfig.idProfitsSale;
        Game.GM.CallSale(true);
        PaidBilling.During(() => host.Run("call Sale" + index + " ClickBuy"));
        var data = Game.GM.dataConfig;
        // Each sale index grants a different offer. Sale 5 unlocks the sale's crop, removing it
        // from listLock, and also gives 500 gems.
        switch (index)
        {
            case 3: Assert.True(data.SunRain100); break;
            case 4: Assert.True(data.loa100); break;
            case 5:
                Assert.Equal(1, Game.GM.GetDataZigg(crop).index);
                Assert.DoesNotContain(Game.GM.GetBaseProduct(crop), Game.GM.listLock);
                Assert.Equal(500, Game.GM.Gem);
                break;
            case 6: Assert.True(data.buyMonthPack); Assert.Equal(1000, Game.GM.Gem); break;
            case 7: Assert.Equal(5, data.xOfflineProfit); Assert.True(data.x5Offline); break;
            case 8: Assert.True(data.buyFullAds); break;
        }
        Assert.True(Game.GM.uIControl.thankIap.activeSelf);
        Assert.False(Panel(index).gameObject.activeSelf);
    }

    [Fact]
    public void TheFireplaceSaleMakesEachPumpBoostDropABox()
    {
        var host = StartOnSale(3);
        Game.GM.CallSale(true);
        PaidBilling.During(() => host.Run("call Sale3 ClickBuy"));
        int boxes = Game.GM.CountFreeBox;
        // Once sale 3 is owned, each EndShowAdsRain is expected to add one free box.
        host.Run("call GameManager EndShowAdsRain");
        Assert.Equal(boxes + 1, Game.GM.CountFreeBox);
    }

    [Fact]
    public void AfterTheRemoveAdsSaleNoAdComesBetweenTaps()
    {
        var host = StartOnSale(8);
        // An ad sends the game to the background, which schedules its reminders anew.
        int before = PlayerPrefs.GetInt("8tieng");
        host.Run("call AdsControl showAdsthuong");
        Assert.NotEqual(before, PlayerPrefs.GetInt("8tieng"));
        Game.GM.CallSale(true);
        PaidBilling.During(() => host.Run("call Sale8 ClickBuy"));
        before = PlayerPrefs.GetInt("8tieng");
        // A value of 40 would normally bring an ad. After sale 8 the call only resets indexAds to
        // 0, and "8tieng" stays the same, so no ad ran.
        AdsControl.Instance.indexAds = 40;
        host.Run("call AdsControl showAdsthuong");
        Assert.Equal(0, AdsControl.Instance.indexAds);
        Assert.Equal(before, PlayerPrefs.GetInt("8tieng"));
    }
}
