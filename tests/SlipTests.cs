/*
 * Exercises GameManager's purchase and ad-reward paths on a Played host started at 0. It drives
 * methods with "call" commands and then reads fields on Game.GM and its UI labels. Each test
 * builds a fresh host, and the last one carries a prefs object across a quit and a second start.
 */
using System.Linq;
using Xunit;

public class SlipTests
{
    [Fact]
    public void UnlockAllCommonMarksTheCommonPack()
    {
        var host = Played.Start(0);
        // The unlock command runs inside PaidBilling.During, and only the common pack flag should
        // flip while the uncommon one stays false.
        PaidBilling.During(() => host.Run("call GameManager unlockAllCommon"));
        Assert.True(Game.GM.dataConfig.buyAllCommon);
        Assert.False(Game.GM.dataConfig.buyAllUncommon);
    }

    [Fact]
    public void TheSpeakersFreeHourIsFreeOnce()
    {
        var host = Played.Start(0);
        // Seeds the label with the free wording so the assertion can see EndShowAdsLoa replace it
        // with the other wording.
        Game.GM.uIControl.txtBtnTivi.text = "Free to Extent";
        host.Run("call GameManager EndShowAdsLoa");
        Assert.Equal("View to Extent", Game.GM.uIControl.txtBtnTivi.text);
    }

    [Fact]
    public void TheAirConditionersFullMessageGoesToItsOwnLabel()
    {
        var host = Played.Start(0);
        // Captured before the loop, so the last check shows the nine calls wrote only to
        // txtAskAir.
        string rain = Game.GM.uIControl.txtAskRain.text;
        for (int i = 0; i < 9; i++) host.Run("call GameManager EndShowAdsAir");
        Assert.Equal("View a short video ads active Air and 2x get Exp drop by 15m!", Game.GM.uIControl.txtAskAir.text);
        Assert.Equal(rain, Game.GM.uIControl.txtAskRain.text);
    }

    [Fact]
    public void TheSeedTripleProfitItemBoostsItsOwnPlot()
    {
        var host = Played.Start(0);
        var item = Game.GM.listGroundData.itemSeedList.First(s => s.idItem == 14 && s.index == 0);
        // Seed is set to exactly the item's price before buying.
        Game.GM.Seed = item.price;
        Game.GM.buyItemSeed(item);
        // Only plot 0, the item's index, should end at a scale of 3, and every other plot stays at
        // 1.
        Assert.Equal(3, Game.GM.listGroundData.data[0].ScaleProfit);
        Assert.All(Game.GM.listGroundData.data.Skip(1), d => Assert.Equal(1, d.ScaleProfit));
    }

    [Fact]
    public void TheSeedAllProfitsItemOffersTheNextSeedLevel()
    {
        var host = Played.Start(0);
        var item = Game.GM.listGroundData.itemSeedList.First(s => s.idItem == 15);
        int next = Game.GM.listGroundData.maxIndexScaleAllProfitSeed;
        Game.GM.Seed = item.price;
        Game.GM.buyItemSeed(item);
        var offer = Game.GM.listGroundData.itemSeedList.Last(s => s.index == next);
        var seedItem = Game.GM.baseScaleAllProfitsSeed;
        Assert.Equal(seedItem.idTypeItem, offer.idItem);
        // With next at 10, the level read is level[10 % 13], which is level[10], and the price
        // exponent is 10 + 2 = 12.
        Assert.Equal(seedItem.level[next % 13], offer.value);
        Assert.Equal(10, next);
        Assert.Equal(seedItem.basePrice * System.Math.Pow(seedItem.scaleValue, next + 2), offer.price);
    }

    [Fact]
    public void TheAirConditionerRunsAfterARestartWhileItsBoostDoes()
    {
        // The same prefs object feeds both starts, so the second Game.Start reads what quit saved.
        var prefs = Game.NewPrefs();
        var host = Played.Start(0, prefs);
        host.Run("call GameManager EndShowAdsAir");
        host.Run("quit");
        Game.Start(prefs);
        Assert.True(dieuhoa.active);
        Assert.False(maybom.active);
    }
}
