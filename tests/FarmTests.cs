/*
 * Plays the farm through its host, one text command at a time, and checks the money rules:
 * collecting crops, buying plots, the three upgrade modes, milestones, harvests for seeds, timed
 * boosts, the bin's hold reward and the shop's upgrade mark. Each test starts its own game on a
 * new prefs file and reads results from the static GameManager.Instance; the assembly attribute
 * runs the tests one at a time.
 */
using System;
using Xunit;

public class FarmTests
{
    [Fact]
    public void ACropCycleEarnsItsProfitWhenCollected()
    {
        var host = Game.Start();
        Game.PlantFirstCrop(host);
        var plot = Game.GM.productControl[0];
        // A crop pays in two steps: this click leaves Profit at 0, after 1.1 seconds currentProfit
        // holds the whole GetProfit, and the next click moves it into Profit and zeroes
        // currentProfit.
        host.Run("call ProductControl#0 OnClickNormal");
        Assert.Equal(0, Game.GM.Profit);
        host.Run("wait 1.1");
        Assert.Equal(plot.GetProfit(), plot.currentProfit);
        host.Run("call ProductControl#0 OnClickNormal");
        Assert.Equal(plot.GetProfit(), Game.GM.Profit);
        Assert.Equal(0, plot.currentProfit);
    }

    [Fact]
    public void BuyingAPlotChargesItsPriceAndPlantsTheChosenCrop()
    {
        var host = Played.Start(1000);
        var ground = Game.GM.productControl[1].groundSpr;
        // This test and the next tie the lock sprite to affordability: with 1000 profit plot 1
        // shows lockSpr[1] and can be bought, with 10 it shows lockSpr[0] and stays locked.
        Assert.Same(ground.lockSpr[1], ground.render.sprite);
        host.Run("call ProductControl#1 OnClickLock");
        Assert.True(Game.GM.choseProductControl.gameObject.activeSelf);
        host.Run("call ItemChoseProduct#0 ClickMe");
        Assert.False(Game.GM.choseProductControl.gameObject.activeSelf);
        Assert.Equal(1000 - Game.GM.priceUnlock[1], Game.GM.Profit);
        Assert.Equal("skywalkerOG", Game.GM.listGroundData.data[1].idProduct);
        Assert.Equal(1, Game.GM.listGroundData.data[1].levelProduct);
    }

    [Fact]
    public void APlotTooDearStaysLocked()
    {
        var host = Played.Start(10);
        var ground = Game.GM.productControl[1].groundSpr;
        Assert.Same(ground.lockSpr[0], ground.render.sprite);
        host.Run("call ProductControl#1 OnClickLock");
        Assert.False(Game.GM.choseProductControl.gameObject.activeSelf);
        Assert.Equal(0, Game.GM.listGroundData.data[1].levelProduct);
        Assert.Equal(10, Game.GM.Profit);
    }

    /// <summary>
    /// One upgrade is a press then a release on plot 0's upgrade control.
    /// </summary>
    static void Upgrade(Farm.Host host)
    {
        host.Run("call ProductControl#0 UpgradeProductOn");
        host.Run("call ProductControl#0 UpgradeProductOut");
    }

    [Fact]
    public void UpgradesByOneByTenAndToTheNextMilestone()
    {
        // Upgrade mode first buys one level (1 to 2 for baseValue1); each ChangeTypeUpgrade moves
        // on to ten levels, then to the next milestone, expected here at levelDecreaseCoolDown[0].
        var host = Played.Start(1e6);
        var crop = Game.GM.productControl[0].baseProduct;
        double r = crop.baseValue2[0];
        host.Run("call GameManager UpGradeButton");
        Upgrade(host);
        Assert.Equal(2, Game.GM.listGroundData.data[0].levelProduct);
        Assert.Equal(1e6 - crop.baseValue1, Game.GM.Profit, 6);

        host.Run("call GameManager ChangeTypeUpgrade");
        double before = Game.GM.Profit;
        Upgrade(host);
        Assert.Equal(10, Game.GM.listGroundData.data[0].levelProduct);
        double tenPrice = 0;
        // The price of leaving a level is baseValue1 * r^(level - 1), so each level costs r times
        // the one before; with baseValue1 = 10 and r = 2, going from 2 to 10 costs 10 * (2 + 4 +
        // ... + 256) = 5100.
        for (int level = 2; level < 10; level++) tenPrice += crop.baseValue1 * Math.Pow(r, level - 1);
        Assert.Equal(before - tenPrice, Game.GM.Profit, 6);

        host.Run("call GameManager ChangeTypeUpgrade");
        Upgrade(host);
        Assert.Equal(crop.levelDecreaseCoolDown[0], Game.GM.listGroundData.data[0].levelProduct);
    }

    [Fact]
    public void MaxBuysOnlyTheLevelsThatProfitPays()
    {
        var host = Played.Start(0);
        var crop = Game.GM.productControl[0].baseProduct;
        // Two levels cost baseValue1 + baseValue1 * r, so with baseValue1 = 10 and r = 2 Profit is
        // 30.5; the third mode, two ChangeTypeUpgrade calls on, must stop at level 3 with 0.5
        // left.
        double twoLevels = crop.baseValue1 * (1 + crop.baseValue2[0]);
        Game.GM.Profit = twoLevels + 0.5;
        host.Run("call GameManager UpGradeButton");
        host.Run("call GameManager ChangeTypeUpgrade");
        host.Run("call GameManager ChangeTypeUpgrade");
        Upgrade(host);
        Assert.Equal(3, Game.GM.listGroundData.data[0].levelProduct);
        Assert.Equal(0.5, Game.GM.Profit, 6);
    }

    [Fact]
    public void AMilestoneDoublesTheCropsProfit()
    {
        var host = Played.Start(1e9);
        // With 1e9 profit the third mode lands on level 25, and the expected profit is 25 levels'
        // worth of single, doubled once by the milestone.
        double single = Game.GM.productControl[0].GetProfit();
        host.Run("call GameManager UpGradeButton");
        host.Run("call GameManager ChangeTypeUpgrade");
        host.Run("call GameManager ChangeTypeUpgrade");
        Upgrade(host);
        Assert.Equal(25, Game.GM.listGroundData.data[0].levelProduct);
        Assert.Equal(single * 25 * 2, Game.GM.productControl[0].GetProfit(), 6);
    }

    [Fact]
    public void HarvestPaysSeedsAndTheReloadedGameStartsANewSeason()
    {
        var host = Played.Start(1e9);
        host.Run("call GameManager HarvestNow");
        for (int i = 0; i < 4; i++) host.Run("call ProductControl#0 OnClickReset");
        host.Run("wait 1.5");
        Assert.True(Game.GM.uIControl.confirmMarketObj.activeSelf);
        host.Run("call GameManager ConfirmMarket");
        host.Run("call XeControl EndMove");
        Assert.True(ReloadControl.Instance.loadObj.activeSelf);
        host.Run("call AnimLoadControl OnLoad");
        host.Run("call AnimLoadControl OutLoad");
        Assert.False(ReloadControl.Instance.loadObj.activeSelf);
        host.Run("wait 2.5");
        Assert.Equal(Game.GM.GetTextUnit(Game.GM.Seed * 2) + "%", Game.GM.uIControl.txtScaleHarvest.text);
        Assert.Equal("popuoout", Game.GM.uIControl.endHarvest.playing);
        // Played.Start set 1e9 profit, and seeds come out as floor(cbrt(1e9) * 0.1f): about 1000
        // times 0.1f, a float just above 0.1, is about 100.0000015, which floors to the 100 shown.
        Assert.Equal(Math.Floor(Math.Pow(1e9, 1.0 / 3) * 0.1f), Game.GM.Seed);
        Assert.Equal("100", Game.GM.uIControl.seedTxt.text);
        Assert.Equal(1, Game.GM.dataConfig.countReset);
        Assert.Equal("Harvest Season #1", Game.GM.uIControl.txtCountHarvest.text);
        Assert.All(Game.GM.listGroundData.data, d => Assert.Equal("", d.idProduct));
        Assert.Equal(0, Game.GM.Profit);
    }

    [Fact]
    public void TheFreeHarvestComesOnceADay()
    {
        var host = Played.Start(1e9);
        host.Run("call GameManager HarvestNow");
        Assert.Equal(GameManager.StateGame.reset, Game.GM.stateGame);
        Assert.True(Game.GM.ReadTimestamp(Game.GM.dataConfig.timeHarvest) > UnbiasedTime.Instance.Now().AddHours(23));
    }

    [Fact]
    public void ThePumpDoublesProfitForFourHours()
    {
        var host = Played.Start(0);
        double single = Game.GM.productControl[0].GetProfit();
        host.Run("call GameManager RainClick");
        host.Run("call GameManager EndShowAdsRain");
        Assert.Equal(single * 2, Game.GM.productControl[0].GetProfit());
        Assert.Equal("04:00:00", Game.GM.uIControl.rainTimeTxt.text);
        Assert.True(maybom.active && voiPhunNuoc.active);
    }

    [Fact]
    public void TheSpeakerDoublesProfitForAnHour()
    {
        var host = Played.Start(0);
        double single = Game.GM.productControl[0].GetProfit();
        host.Run("call GameManager LoaClick");
        host.Run("call GameManager EndShowAdsLoa");
        Assert.Equal(single * 2, Game.GM.productControl[0].GetProfit());
        Assert.Equal("01:00:00", Game.GM.uIControl.loaTimeTxt.text);
        Assert.True(loaTivi.loaBat);
    }

    [Fact]
    public void HoldingTheBinFourSecondsPaysItsRewardAndEmptiesIt()
    {
        var host = Played.Start(0);
        var bin = Game.GM.ThungRac[0];
        // The hold reward is plot 0's profit per second times rewardSeconds: 6 every 1.5 seconds
        // with rewardSeconds = 60 pays 240. A positive value lets the Profit checks tell a payment
        // from none.
        double expected = Game.GM.productControl[0].GetProfit() / Game.GM.productControl[0].GetCoolDown() * bin.rewardSeconds;
        Assert.True(expected > 0);
        // A 4.2-second hold pays and starts the bin's cooldown of cooldownHours; the release after
        // it opens no shop, and a second hold during the cooldown pays nothing more.
        host.Run("press touchButton");
        host.Run("wait 4.2");
        Assert.Equal(expected, Game.GM.Profit);
        Assert.True(Game.GM.uIControl.timeThungRactxt.gameObject.activeSelf);
        Assert.Equal(bin.cooldownHours, Game.GM.timeCountThungRac.Hours);
        host.Run("release touchButton");
        host.Run("wait 0.1");
        Assert.False(Game.GM.panelShopTrash.activeSelf);
        host.Run("press touchButton");
        host.Run("wait 4.2");
        Assert.Equal(expected, Game.GM.Profit);
    }

    [Fact]
    public void AShortPressOnTheBinOpensItsShop()
    {
        var host = Played.Start(0);
        host.Run("press touchButton");
        host.Run("wait 2");
        host.Run("release touchButton");
        host.Run("wait 0.1");
        Assert.Equal(0, Game.GM.Profit);
        Assert.True(Game.GM.panelShopTrash.activeSelf);
    }

    [Fact]
    public void TheUpgradeMarkShowsWhileAnOfferCanBePaidUntilTheShopIsSeen()
    {
        var host = Played.Start(0);
        Assert.False(Game.GM.uIControl.redCheckUpgrade.activeSelf);
        // The mark lights at exactly the offer's price, as soon as Profit is set; opening and
        // closing the shop with two OpenShop 0 calls keeps it off even when profit rises.
        Game.GM.Profit = Game.GM.listGroundData.structItemList[0].price;
        Assert.True(Game.GM.uIControl.redCheckUpgrade.activeSelf);
        host.Run("call GameManager OpenShop 0");
        host.Run("call GameManager OpenShop 0");
        Game.GM.Profit += 1;
        Assert.False(Game.GM.uIControl.redCheckUpgrade.activeSelf);
    }

    [Fact]
    public void AHarvestForGemsNeedsFiftyGems()
    {
        var host = Played.Start(1e9);
        // 49 gems do nothing; 50 start the harvest and spend all 50.
        Game.GM.Gem = 49;
        host.Run("call GameManager HarvestNow50");
        Assert.Equal(GameManager.StateGame.normal, Game.GM.stateGame);
        Game.GM.Gem = 50;
        host.Run("call GameManager HarvestNow50");
        Assert.Equal(GameManager.StateGame.reset, Game.GM.stateGame);
        Assert.Equal(0, Game.GM.Gem);
    }
}
