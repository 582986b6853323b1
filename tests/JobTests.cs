/*
 * Checks the game's other jobs through the same host and text commands: the version popup, offline
 * earnings, reminders on pause, a golden crop bought through billing, experience levels, seed
 * info, the air conditioner, party light and rainbow, the shop's gold, seed and gem research,
 * boxes and the tutorial's pay. Tests reach their cases by setting GameManager fields such as
 * Profit, Seed, Gem or the tutorial index directly, or by fixing the random seed, then read the
 * outcome from fields and UI text.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The jobs of the game that no other test file names, each through the game's own code.</summary>
public class JobTests
{
    // Job 1: the version check.
    [Fact]
    public void ANewerVersionShowsTheUpdatePopupOnce()
    {
        var prefs = Game.NewPrefs();
        Game.Start(prefs);
        Assert.False(Game.GM.popupUpdateGame.activeSelf);
        // The first start on a new prefs file shows no popup; saving 0 as GameVersion makes the
        // next Game.Start on the same file show it, and UpdateGameNow 1 closes it and stores 1.
        PlayerPrefs.SetInt("GameVersion", 0);
        PlayerPrefs.Save();
        var host = Game.Start(prefs);
        Assert.True(Game.GM.popupUpdateGame.activeSelf);
        host.Run("call GameManager UpdateGameNow 1");
        Assert.False(Game.GM.popupUpdateGame.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("GameVersion"));
    }

    // Jobs 2 and 3: away and back, offline earnings, x2 through an ad.
    [Fact]
    public void TimeAwayPaysOfflineEarningsDoubledByAnAd()
    {
        var host = Played.Start(0);
        // Plot 0 is set to auto before each absence, and the earnings expected are its profit per
        // second over the time away; 590 to 610 leaves ten seconds either side of the 600. The ad
        // doubles the shown amount, and a later absence shows doubleAds.
        Game.GM.listGroundData.data[0].isAuto = true;
        double perSecond = Game.GM.productControl[0].GetProfit() / Game.GM.productControl[0].GetCoolDown();
        host.Run("pause");
        host.Run("away 600");
        host.Run("resume");
        var offline = Game.GM.getOffline;
        Assert.True(offline.gameObject.activeSelf);
        double earned = double.Parse(offline.txtProfit.text);
        Assert.InRange(earned, perSecond * 590, perSecond * 610);
        host.Run("call GameManager ShowAdsx2Start");
        Assert.True(offline.collect.activeSelf);
        Assert.Equal(Game.GM.GetTextUnit(earned * 2), offline.txtProfit.text);
        host.Run("call GetOffline Close");
        Assert.False(offline.gameObject.activeSelf);
        host.Run("pause");
        host.Run("away 600");
        host.Run("resume");
        Assert.True(offline.doubleAds.activeSelf);
    }

    [Fact]
    public void AnAbsenceUnderAMinutePaysNothingAndOneOverEightHoursPaysEight()
    {
        var host = Played.Start(0);
        Game.GM.listGroundData.data[0].isAuto = true;
        host.Run("pause");
        // Away 50 seconds, under a minute, shows no popup. Away 36000 seconds, ten hours, pays
        // only 28800 seconds, eight hours: at 2 per second that is 57600, not 72000.
        host.Run("away 50");
        host.Run("resume");
        Assert.False(Game.GM.getOffline.gameObject.activeSelf);
        host.Run("pause");
        host.Run("away 36000");
        host.Run("resume");
        double perSecond = Game.GM.productControl[0].GetProfit() / Game.GM.productControl[0].GetCoolDown();
        Assert.Equal(Game.GM.GetTextUnit(perSecond * 28800), Game.GM.getOffline.txtProfit.text);
    }

    [Fact]
    public void PausingSchedulesTheRemindersAndResumingCancelsThem()
    {
        var host = Played.Start(0);
        var reminders = Assets.SimpleAndroidNotifications.NotificationManager.Scheduled;
        host.Run("pause");
        // The reminder's id is kept in PlayerPrefs under 24tieng, and
        // NotificationManager.Scheduled, keyed by id, holds it only between pause and resume.
        int id = PlayerPrefs.GetInt("24tieng");
        Assert.Contains(id, reminders.Keys);
        Assert.Equal("Your Bud farm has full of Coins, come and collect all of it", reminders[id].message);
        host.Run("resume");
        Assert.DoesNotContain(id, reminders.Keys);
    }

    // Job 6: a golden crop, bought.
    [Fact]
    public void APaidGoldenCropIsPlanted()
    {
        var host = Played.Start(1000);
        host.Run("call ProductControl#1 OnClickLock");
        // PaidBilling.During swaps in a store that approves every payment and restores the old one
        // afterwards, even if the call throws; with it, the golden item plants goldenskywalkerOG
        // on plot 1.
        PaidBilling.During(() => host.Run("call ItemChoseProduct#6 buyGoldenPlant"));
        Assert.Equal("goldenskywalkerOG", Game.GM.listGroundData.data[1].idProduct);
        Assert.Equal(2, Game.GM.GetDataZigg("goldenskywalkerOG").index);
    }

    // Job 8: experience and level.
    [Fact]
    public void EnoughExperienceRaisesTheLevelAndPaysGems()
    {
        var host = Played.Start(0);
        // 30 experience keeps level 1; 10 more, 40 in all, reach level 2 with 0 left over, pay 15
        // gems and update ExpControl's label.
        host.Run("call GameManager CollectExp ProductControl#0 30");
        Assert.Equal(1, Game.GM.dataConfig.level);
        Assert.Equal(30, Game.GM.dataConfig.exp);
        host.Run("call GameManager CollectExp ProductControl#0 10");
        Assert.Equal(2, Game.GM.dataConfig.level);
        Assert.Equal(0, Game.GM.dataConfig.exp);
        Assert.Equal(15, Game.GM.Gem);
        Assert.Equal("2", Game.Find<ExpControl>().lvTxt.text);
    }

    // Job 9: the crop card.
    [Fact]
    public void TheCropCardShowsTheCropsClassNameAndProfit()
    {
        var host = Played.Start(1000);
        host.Run("call ProductControl#1 OnClickLock");
        host.Run("call ItemChoseProduct#1 showStatus");
        Assert.True(Game.GM.panelStastPlant.activeSelf);
        Assert.Equal("2", Game.GM.txtnameClass.text);
        Assert.Equal("Skywalker OG 2", Game.GM.txtnamePlant.text);
        Assert.Equal("72", Game.GM.txtBaseProfit.text);
        Assert.True(Game.GM.khungava.activeSelf);
    }

    // Job 11: seed info.
    [Fact]
    public void TheSeedInfoShowsTheSeedsAHarvestWouldPay()
    {
        var host = Played.Start(1e9);
        // The seed info shows 100 for 1e9 profit, the same seeds a harvest from 1e9 pays in
        // FarmTests; a second OpenSeedInfo closes it.
        host.Run("call GameManager OpenSeedInfo");
        Assert.True(Game.GM.uIControl.seedInfo.activeSelf);
        Assert.Equal("100", Game.GM.uIControl.totalSeedReset.text);
        host.Run("call GameManager OpenSeedInfo");
        Assert.False(Game.GM.uIControl.seedInfo.activeSelf);
    }

    // Job 14: the air conditioner.
    [Fact]
    public void TheAirConditionerGivesFifteenMinutesOfDoubleExperienceDrops()
    {
        var host = Played.Start(0);
        host.Run("call GameManager AirClick");
        Assert.True(Game.GM.uIControl.AirAskObj.activeSelf);
        // Each ad's end sets scaleExp to 2 and adds fifteen minutes, so a second ad reads
        // 00:30:00.
        host.Run("call GameManager EndShowAdsAir");
        Assert.Equal(2, Game.GM.dataConfig.scaleExp);
        Assert.Equal("00:15:00", Game.GM.uIControl.airTimeTxt.text);
        host.Run("call GameManager EndShowAdsAir");
        Assert.Equal("00:30:00", Game.GM.uIControl.airTimeTxt.text);
    }

    // Job 15: the party light.
    [Fact]
    public void ThePartyLightPaysTheCollectedProfitTimesTheLight()
    {
        var host = Played.Start(0);
        // In the high state a collected crop goes to totalProfitHigh, not Profit; by 22.1 seconds
        // after ChangeToHigh the state is normal again, and 3 seconds later Profit holds the sum
        // times scaleSun: 50 collected with scaleSun = 3 gives 150.
        host.Run("call GameManager CallToHigh");
        Assert.True(Game.GM.uIControl.highObj.activeSelf);
        host.Run("call GameManager ChangeToHigh");
        Assert.Equal(GameManager.StateGame.high, Game.GM.stateGame);
        host.Run("wait 1.1");
        host.Run("call ProductControl#0 OnClickNormal");
        double collected = Game.GM.totalProfitHigh;
        Assert.True(collected > 0);
        Assert.Equal(0, Game.GM.Profit);
        host.Run("wait 21");
        Assert.Equal(GameManager.StateGame.normal, Game.GM.stateGame);
        host.Run("wait 3");
        Assert.Equal(collected * Game.GM.dataConfig.scaleSun, Game.GM.Profit);
    }

    // Job 16: the rainbow.
    [Fact]
    public void TheRainbowCutsEveryCropsTimeToAThird()
    {
        var host = Played.Start(0);
        float cool = Game.GM.productControl[0].GetCoolDown();
        // The rainbow divides plot 0's cooldown by three, compared to four places since
        // GetCoolDown is a float, and its button stops being interactable.
        host.Run("call GameManager ShowRainBow");
        Assert.True(Game.GM.rainbowObj.activeSelf);
        Assert.Equal(cool / 3, Game.GM.productControl[0].GetCoolDown(), 4);
        Assert.False(Game.GM.uIControl.rainBowBt.interactable);
    }

    // Job 17: the shop opens and closes.
    [Fact]
    public void TheShopOpensOnItsTabsAndCloses()
    {
        var host = Played.Start(0);
        // OpenShop 0 toggles: the second call closes the shop even from the cow tab and shows
        // uIControl.obj again.
        host.Run("call GameManager OpenShop 0");
        Assert.True(Game.GM.shop.activeSelf);
        Assert.True(Game.GM.shopItemNormal.activeSelf);
        host.Run("call GameManager OpenCowShop");
        Assert.True(Game.GM.shopCow.activeSelf);
        host.Run("call GameManager OpenShop 0");
        Assert.False(Game.GM.shop.activeSelf);
        Assert.True(Game.GM.uIControl.obj.activeSelf);
    }

    // Job 18: gold research.
    [Fact]
    public void GoldResearchIsPaidInGoldAndTakenFromTheOffers()
    {
        var host = Played.Start(0);
        // The offer with idItem 0 turns plot 0 to auto, and its row in structItemList is also its
        // ItemShopItem number. One gold short, Buy changes nothing; at exactly its price, Buy
        // spends all the profit, sets isAuto and drops the offer.
        var auto = Game.GM.listGroundData.structItemList.First(s => s.idItem == 0);
        Game.GM.Profit = auto.price - 1;
        host.Run("call GameManager OpenShop 0");
        host.Run("call GameManager OpenShopGold");
        int row = Game.GM.listGroundData.structItemList.IndexOf(auto);
        Assert.False(Game.GM.itemShopItems[row].bt.interactable);
        host.Run("call ItemShopItem#" + row + " Buy");
        Assert.False(Game.GM.listGroundData.data[0].isAuto);
        Game.GM.Profit = auto.price;
        host.Run("call GameManager OpenShopGold");
        host.Run("call ItemShopItem#" + row + " Buy");
        Assert.True(Game.GM.listGroundData.data[0].isAuto);
        Assert.Equal(0, Game.GM.Profit);
        Assert.DoesNotContain(auto, Game.GM.listGroundData.structItemList);
    }

    // Job 19: seed research, and the confirmation when it costs over half the seeds.
    [Fact]
    public void SeedResearchOverHalfTheSeedsAsksFirst()
    {
        var host = Played.Start(0);
        var item = Game.GM.listGroundData.itemSeedList[0];
        // Seed research asks first above half the seeds: price 100 with 150 seeds, 100 > 75, opens
        // the confirm; CloseConfrim keeps 150, ConfirmSeedOver50 leaves 50. One seed short, Buy
        // neither asks nor buys.
        Game.GM.Seed = item.price - 1;
        host.Run("call GameManager OpenShop 0");
        host.Run("call GameManager OpenShopSeed");
        host.Run("call ItemShopItem#0 Buy");
        Assert.False(Game.GM.uIControl.confirmSeedObj.activeSelf);
        Assert.Contains(item, Game.GM.listGroundData.itemSeedList);
        host.Run("call GameManager OpenShop 0");
        Game.GM.Seed = item.price * 1.5;
        host.Run("call GameManager OpenShop 0");
        host.Run("call GameManager OpenShopSeed");
        host.Run("call ItemShopItem#0 Buy");
        Assert.True(Game.GM.uIControl.confirmSeedObj.activeSelf);
        host.Run("call GameManager CloseConfrim");
        Assert.Equal(item.price * 1.5, Game.GM.Seed);
        host.Run("call ItemShopItem#0 Buy");
        host.Run("call GameManager ConfirmSeedOver50");
        Assert.Equal(item.price * 0.5, Game.GM.Seed, 6);
        Assert.DoesNotContain(item, Game.GM.listGroundData.itemSeedList);
    }

    [Fact]
    public void ASeedLevelItemAddsItsLevelsAcrossMilestones()
    {
        var host = Played.Start(0);
        var plot = Game.GM.listGroundData.data[0];
        // Items with idItem 16 add their value in levels: 24 plus 10 gives 34, 490 plus 25 gives
        // 515. The expected ScaleProfit takes baseLevels[6] as the milestone crossed, multiplying
        // by its value unless its type is 1.
        var items = Game.GM.listGroundData.itemSeedList.Where(s => s.idItem == 16).ToList();
        Game.GM.Seed = 1e6;
        plot.levelProduct = 24;
        Game.GM.buyItemSeed(items.First(s => s.value == 10));
        Assert.Equal(34, plot.levelProduct);
        plot.levelProduct = 490;
        double scale = plot.ScaleProfit;
        var milestone = Game.GM.listDataUpgradeGround[0].baseLevels[6];
        Game.GM.buyItemSeed(items.First(s => s.value == 25));
        Assert.Equal(515, plot.levelProduct);
        Assert.Equal(milestone.type == 1 ? scale : scale * milestone.value, plot.ScaleProfit);
    }

    // Job 20: gem items, and too few gems.
    [Fact]
    public void AGemItemIsConfirmedAndPaidInGems()
    {
        var host = Played.Start(0);
        Game.GM.Gem = 100;
        host.Run("call GameManager OpenShop 0");
        host.Run("call GameManager OpenGemShop");
        // With 100 gems, item 0 asks, then takes all 100, sets scaleProfitGem to 3 and adds 100 to
        // CashSpend. With no gems left, Buy opens thieuGemObj instead of the confirm.
        host.Run("call ItemShopItem#0 Buy");
        Assert.True(Game.GM.uIControl.confirmGemObj.activeSelf);
        host.Run("call GameManager ConfirmBuyItemGem");
        Assert.Equal(0, Game.GM.Gem);
        Assert.Equal(3, Game.GM.dataConfig.scaleProfitGem);
        Assert.Equal(100, Game.GM.CashSpend);

        host.Run("call ItemShopItem#0 Buy");
        Assert.False(Game.GM.uIControl.confirmGemObj.activeSelf);
        Assert.True(Game.GM.uIControl.thieuGemObj.activeSelf);
        host.Run("call GameManager ConfirmThieuGem");
        Assert.False(Game.GM.uIControl.thieuGemObj.activeSelf);
        Assert.Equal(Game.GM.baseItemIap[0].txtItem, Game.GM.itemShopItems[0].desTxt.text);
    }

    // Job 22: boxes.
    static int Pieces() => Game.GM.dataConfig.dataZiggProducts.Sum(d => d.normal.Sum() + d.Cu.Sum() + d.silver.Sum() + d.gold.Sum() + d.blue.Sum() + d.blue1.Sum());

    [Fact]
    public void FreeBoxesOpenAGoldBoxFirstEachRevealingAPiece()
    {
        var host = Played.Start(0);
        // InitState(7) makes the piece found the same each run. Each OpenBox spends a free box; a
        // waiting gold box opens first, shown with boxSpr[1], then plain ones with boxSpr[0].
        // Pieces sums every crop's counts, so one piece adds one.
        UnityEngine.Random.InitState(7);
        Game.GM.CountFreeBox = 2;
        Game.GM.CountGoldBox = 1;
        host.Run("call GameManager OpenBoxPanel");
        Assert.True(Game.GM.uIControl.openBoxObj.activeSelf);
        Assert.Equal("2", Game.GM.uIControl.itemOpenBox.txtFreeCount.text);
        int pieces = Pieces();
        host.Run("call GameManager OpenBox");
        Assert.Equal(Game.GM.uIControl.boxSpr[1], Game.GM.uIControl.uiRewardedOpenBox.imgBox.sprite);
        Assert.Equal(pieces + 1, Pieces());
        Assert.Equal((1, 0), (Game.GM.CountFreeBox, Game.GM.CountGoldBox));
        Assert.Equal("1", Game.GM.uIControl.itemOpenBox.txtFreeCount.text);
        host.Run("call UIRewardOpenBox Close");
        host.Run("call GameManager OpenBox");
        Assert.Equal(Game.GM.uIControl.boxSpr[0], Game.GM.uIControl.uiRewardedOpenBox.imgBox.sprite);
        Assert.True(Game.GM.uIControl.uiRewardedOpenBox.gameObject.activeSelf);
        Assert.Equal(0, Game.GM.CountFreeBox);
    }

    [Fact]
    public void WithNoFreeBoxABoxIsBoughtOnlyWhenProfitPaysItsPrice()
    {
        var host = Played.Start(0);
        // With no free box the price is 1e19: 9e18 profit buys nothing and shows no reward; 1.5e19
        // pays it, leaving 0.5e19, and the next box costs three times as much, 3e19.
        Game.GM.Profit = 9e18;
        host.Run("call GameManager OpenBoxPanel");
        Assert.Equal(Game.GM.GetTextUnit(1e19), Game.GM.uIControl.itemOpenBox.txtPrice.text);
        host.Run("call GameManager OpenBox");
        Assert.Equal(9e18, Game.GM.Profit);
        Assert.False(Game.GM.uIControl.uiRewardedOpenBox.gameObject.activeSelf);
        Game.GM.Profit = 1.5e19;
        host.Run("call GameManager OpenBox");
        Assert.Equal(0.5e19, Game.GM.Profit);
        Assert.True(Game.GM.uIControl.uiRewardedOpenBox.gameObject.activeSelf);
        Assert.Equal(Game.GM.GetTextUnit(3e19), Game.GM.uIControl.itemOpenBox.txtPrice.text);
    }

    [Fact]
    public void BoxesDropOnlyOnceTheNinthPlotIsOpen()
    {
        var host = Played.Start(0);
        // With the fixed seed 3, 2000 CreateBox calls give no free box before indexOpenLastGround
        // is set to 9; after it, the same calls drop some.
        UnityEngine.Random.InitState(3);
        for (int i = 0; i < 2000; i++) Game.GM.CreateBox(Game.GM.productControl[0].transform);
        Assert.Equal(0, Game.GM.CountFreeBox);
        Game.GM.dataConfig.indexOpenLastGround = 9;
        for (int i = 0; i < 2000; i++) Game.GM.CreateBox(Game.GM.productControl[0].transform);
        Assert.True(Game.GM.CountFreeBox > 0);
    }

    // Job 25: the tutorial.
    [Fact]
    public void TheTutorialPaysItsFirstStepAndMovesOn()
    {
        var host = Game.Start();
        Game.PlantFirstCrop(host);
        Assert.Equal(0, Game.GM.dataConfig.indexTur);
        // At tutorial index 0, setting Profit to 10 reads back 20, so the step's pay comes with
        // the assignment; ClickButton then moves to index 1 and the upgrade state, and 2.1 seconds
        // later handMoveObj is hidden.
        Game.GM.Profit = 10;
        Assert.Equal(20, Game.GM.Profit);
        Assert.True(Game.GM.uIControl.btnUpgrade.activeSelf);
        host.Run("call ButtonTur ClickButton");
        Assert.Equal(1, Game.GM.dataConfig.indexTur);
        Assert.Equal(GameManager.StateGame.upgrade, Game.GM.stateGame);
        host.Run("wait 2.1");
        Assert.False(Game.GM.uIControl.handMoveObj.activeSelf);
    }

    [Fact]
    public void TheTutorialsRewardsComeOnTopOfWhatItsStepsCost()
    {
        var host = Game.Start();
        Game.PlantFirstCrop(host);
        // Two taps from index 2 buy plot 1 and pay 500 on top: with priceUnlock[1] = 100, 200
        // becomes 600. From index 5 the taps buy the first offer and pay 40000.
        Game.GM.dataConfig.indexTur = 2;
        Game.GM.Profit = 200;
        host.Run("call ButtonTur ClickButton");
        host.Run("call ButtonTur ClickButton");
        Assert.Equal(200 - Game.GM.priceUnlock[1] + 500, Game.GM.Profit);

        Game.GM.dataConfig.indexTur = 5;
        Game.GM.Profit = 2000;
        double auto = Game.GM.listGroundData.structItemList[0].price;
        host.Run("call ButtonTur ClickButton");
        host.Run("call ButtonTur ClickButton");
        Assert.Equal(2000 - auto + 40000, Game.GM.Profit);
    }
}
