/*
 * Each test starts a played game and sends text commands through host.Run. A command names its
 * target as a type, Type#index or Type@object. The test then asserts on Game.GM state, on
 * components found in the scene or on captured console output. A purchase succeeds only inside
 * PaidBilling.During; the drone and membership tests show the same call outside it leaving state
 * unchanged. Tests that check persistence quit and start again on the same prefs. Tests that
 * redirect the console restore it in a finally block.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Decorations, scenery, packs, social, settings and system jobs, each through the game's own code.</summary>
public class MoreJobTests
{
    /// <summary>
    /// Opens a decoration shop by panel name. It returns the host so that Played.Start can be
    /// wrapped inline.
    /// </summary>
    static Farm.Host Open(string panel, Farm.Host host)
    {
        host.Run("call GameManager showPanelTrangTri " + panel);
        return host;
    }

    // Job 26: a decoration bought with gems.
    [Fact]
    public void ADecorationIsBoughtWithGemsAndShown()
    {
        var host = Open("ShopHangRao", Played.Start(0));
        Game.GM.Gem = 100;
        // Gems fall from 100 to 40, so hangrao2 costs 60. unlockDecoration 2 goes with the button
        // reading "Selected", while the 0 in the next test means the item was not bought.
        host.Run("call shopDecoration@ShopHangRao buy hangrao2");
        Assert.Equal(40, Game.GM.Gem);
        Assert.Equal(2, Game.GM.GetBaseDecoration("hangrao2").unlockDecoration);
        Assert.True(Game.GM.listGameObjectDecoration.First(g => g.name == "hangrao2").activeSelf);
        Assert.Equal("Selected", Game.Find<shopDecoration>("shopDecoration@ShopHangRao").txtBtBuy[1].text);
    }

    [Fact]
    public void ADecorationTooDearForTheGemsAsksForGems()
    {
        var host = Open("ShopTuong", Played.Start(0));
        Game.GM.Gem = 10;
        // With 10 gems the buy changes nothing and shows thieuGemObj instead.
        host.Run("call shopDecoration@ShopTuong buy tuong1");
        Assert.Equal(10, Game.GM.Gem);
        Assert.Equal(0, Game.GM.GetBaseDecoration("tuong1").unlockDecoration);
        Assert.True(Game.GM.uIControl.thieuGemObj.activeSelf);
    }

    // Job 27: the car shop; car2 doubles the harvest's seeds.
    [Fact]
    public void TheSecondCarDoublesTheHarvestsSeeds()
    {
        var host = Open("ShopCar", Played.Start(1e9));
        // The seed info is opened to read "100" and then called again before buying. After the
        // 300-gem car is bought, x2Seed is set and the reopened info reads "200".
        host.Run("call GameManager OpenSeedInfo");
        Assert.Equal("100", Game.GM.uIControl.totalSeedReset.text);
        host.Run("call GameManager OpenSeedInfo");
        Game.GM.Gem = 300;
        host.Run("call ShopCar buy 1");
        Assert.Equal(0, Game.GM.Gem);
        Assert.True(Game.GM.dataConfig.x2Seed);
        Assert.Equal(1, Game.GM.GetBaseDecoration("car1").unlockDecoration);
        host.Run("call GameManager OpenSeedInfo");
        Assert.Equal("200", Game.GM.uIControl.totalSeedReset.text);
        var shop = Game.Find<ShopCar>();
        host.Run("call ShopCar nextCar");
        Assert.True(shop.car[3].activeSelf);
        Assert.False(shop.car[0].activeSelf);
        host.Run("call ShopCar previewCar");
        Assert.True(shop.car[0].activeSelf);
    }

    // Job 29: the drone shop, a purchase; the drone multiplies offline profit.
    [Fact]
    public void ThePaidDroneDoublesOfflineProfit()
    {
        var host = Played.Start(0);
        host.Run("call ShopDrone SetActive true");
        // Outside PaidBilling.During the buy leaves xOfflineProfit at 1; inside it the value
        // becomes 2.
        host.Run("call ShopDrone buy dronex2");
        Assert.Equal(1, Game.GM.dataConfig.xOfflineProfit);
        PaidBilling.During(() => host.Run("call ShopDrone buy dronex2"));
        Assert.Equal(2, Game.GM.dataConfig.xOfflineProfit);
        Assert.Equal(2, Game.GM.GetBaseDecoration("dronex2").unlockDecoration);
        // Plot 0 is set to auto so that it earns while the game is away. Its rate per second is
        // profit divided by cooldown. The offline text must equal that rate times 600 seconds
        // times the drone's 2.
        Game.GM.listGroundData.data[0].isAuto = true;
        double perSecond = Game.GM.productControl[0].GetProfit() / Game.GM.productControl[0].GetCoolDown();
        host.Run("pause");
        host.Run("away 600");
        host.Run("resume");
        Assert.Equal(Game.GM.GetTextUnit(perSecond * 600 * 2), Game.GM.getOffline.txtProfit.text);
        host.Run("call GetOffline Close");
        Assert.True(Game.GM.listGameObjectDecoration[27].activeSelf);
    }

    // Job 30: scenery and pets.
    [Fact]
    public void TappingTheSceneryAnimatesItAndCountsForMissions()
    {
        var host = Played.Start(0);
        // After a tap the "click" integer reads 0 again and the scenery's sound is playing. The
        // dog uses the same tap-then-check pattern.
        host.Run("call NgoaiCanh@sofa1 OnClickUI");
        Assert.Equal(0, Game.Find<NgoaiCanh>("NgoaiCanh@sofa1").anim.GetInteger("click"));
        Assert.True(Game.Find<NgoaiCanh>("NgoaiCanh@sofa1").audi.isPlaying);
        host.Run("call dogController@dog OnClick");
        Assert.Equal(0, Game.Find<dogController>("dogController@dog").anim.GetInteger("click"));
        host.Run("call vetController Onclick");
        Assert.Equal("Click", Game.Find<vetController>().anim.state);
        host.Run("call AnimControl OnIdle");
        Assert.Equal(1, Game.Find<AnimControl>().anim.GetInteger("change"));
    }

    [Fact]
    public void ADragMovesTheDraggableByTheMousesMoveInTheWorld()
    {
        var host = Played.Start(0);
        var draggable = Game.Find<Spine.Unity.Examples.DraggableTransform>();
        // The first drag, at screen point 0,0, fixes the starting position. The drag to 460,740
        // must then move the object by the world distance between those two points at depth 10,
        // checked to 4 decimals.
        host.Run("drag DraggableTransform 0 0");
        var start = draggable.transform.position;
        var from = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 10));
        host.Run("drag DraggableTransform 460 740");
        var moved = Camera.main.ScreenToWorldPoint(new Vector3(460, 740, 10)) - from;
        Assert.Equal(start.x + moved.x, draggable.transform.position.x, 4);
        Assert.Equal(start.y + moved.y, draggable.transform.position.y, 4);
    }

    [Fact]
    public void SceneryEffectsRunEveryFrame()
    {
        var host = Played.Start(0);
        var attractor = Game.Find<particleAttractorMove>();
        // The target is at the origin and one particle sits at x 1. After 0.1 seconds the particle
        // is expected at 0.5, halfway there.
        attractor.target.position = Vector3.zero;
        var ps = attractor.GetComponent<ParticleSystem>();
        ps.SetParticles(new[] { new ParticleSystem.Particle { position = new Vector3(1, 0, 0) } }, 1);
        host.Run("wait 0.1");
        var now = new ParticleSystem.Particle[1];
        ps.GetParticles(now);
        Assert.Equal(0.5f, now[0].position.x, 3);
        var chain = Game.Find<particleAttractorSelf>().GetComponent<ParticleSystem>();
        // Fills the chain to maxParticles with particles at x 1..n. After one frame the first
        // particle has moved while the last one is still at n.
        var full = new ParticleSystem.Particle[chain.main.maxParticles];
        for (int i = 0; i < full.Length; i++) full[i].position = new Vector3(i + 1, 0, 0);
        chain.SetParticles(full, full.Length);
        host.Run("wait 0.02");
        chain.GetParticles(full);
        Assert.NotEqual(1f, full[0].position.x);
        Assert.Equal(full.Length, full[full.Length - 1].position.x);
        // The Autoctive object is active at first and is expected to be inactive after 3 seconds.
        var hide = Game.Find<Autoctive>();
        Assert.True(hide.gameObject.activeSelf);
        host.Run("wait 3");
        Assert.False(hide.gameObject.activeSelf);
    }

    // Job 31: gold membership and the unlock-all packs, purchases.
    [Fact]
    public void PaidPacksUnlockTheirCropsAndMembershipItsDecorations()
    {
        var host = Played.Start(0);
        // Unpaid, buyGoldMember leaves the flag false. Inside the paid block all three packs are
        // bought in one go.
        host.Run("call GameManager buyGoldMember");
        Assert.False(Game.GM.dataConfig.buyGoldMember);
        PaidBilling.During(() =>
        {
            host.Run("call GameManager buyGoldMember");
            host.Run("call GameManager unlockAllUncommon");
            host.Run("call GameManager unlockAllVip");
        });
        Assert.True(Game.GM.dataConfig.buyGoldMember);
        Assert.Equal(2, Game.GM.GetBaseDecoration("dieuhoa2").unlockDecoration);
        Assert.Equal(1000, Game.GM.Gem);
        Assert.True(Game.GM.dataConfig.buyAllUncommon && Game.GM.dataConfig.buyAllvip);
        // Uncommon crops end at zigg index 1 and vip crops at index 2.
        Assert.All(Game.GM.baseProducts.Where(p => p.qualityItem == Quality.uncommon), p => Assert.Equal(1, Game.GM.GetDataZigg(p.idProduct).index));
        Assert.All(Game.GM.baseProducts.Where(p => p.qualityItem == Quality.vip), p => Assert.Equal(2, Game.GM.GetDataZigg(p.idProduct).index));
    }

    [Fact]
    public void TheOfferPanelPagesThroughThePacksNotBought()
    {
        var host = Played.Start(0);
        host.Run("call SalePlant SetActive true");
        var offers = Game.Find<SalePlant>();
        // Five packs are offered. NextSale and PreviewSale show one panel at a time.
        Assert.Equal(5, offers.panelShow.Count);
        Assert.True(offers.panel[0].activeSelf && !offers.panel[1].activeSelf);
        host.Run("call SalePlant NextSale");
        Assert.True(offers.panel[1].activeSelf && !offers.panel[0].activeSelf);
        host.Run("call SalePlant PreviewSale");
        Assert.True(offers.panel[0].activeSelf);
    }

    // Job 35: share, like and YouTube pay their gems once.
    [Fact]
    public void SharingLikingAndSubscribingPayGemsOnce()
    {
        var host = Played.Start(0);
        // The three social actions together pay 110 gems and hide their buttons. Repeating them
        // adds nothing.
        host.Run("call GameManager shareFB");
        host.Run("call GameManager likeFB btnLikeFB");
        host.Run("call GameManager yotube");
        Assert.Equal(110, Game.GM.Gem);
        Assert.False(Game.GM.btnShareFB.activeSelf || Game.GM.btnLikeFB.activeSelf || Game.GM.btnYoutube.activeSelf);
        host.Run("call GameManager shareFB");
        host.Run("call GameManager likeFB btnLikeFB");
        host.Run("call GameManager yotube");
        Assert.Equal(110, Game.GM.Gem);
    }

    // Jobs 36 and 37: rate the game, more games.
    [Fact]
    public void RatingShowsItsPopupAndMoreGamesOpensTheStore()
    {
        var host = Played.Start(0);
        // The game writes the URLs it opens to stdout as "[open url]" lines. Capturing Console.Out
        // lets the test check both store links.
        var output = new System.IO.StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            host.Run("call GameManager showRate");
            host.Run("call RateGameCallColtrol CallRate 1");
            host.Run("call GameManager OpenMoreGame");
            host.Run("call GameManager UpdateGameNow 0");
        }
        finally { Console.SetOut(console); }
        Assert.True(Game.GM.popupRate.activeSelf);
        Assert.Contains(Engine.Objects, g => g.name == "hc(Clone)");
        Assert.Contains("[open url] market://details?id=com.example.moregames", output.ToString());
        Assert.Contains("[open url] https://play.google.com/store/apps/details?id=com.example.idlefarm", output.ToString());
        host.Run("wait 2");
        Assert.Equal("rung", Game.Find<itemMoreGame>()._ani.state);
    }

    // Job 38: settings.
    [Fact]
    public void TheVolumesAreSetAndKept()
    {
        var prefs = Game.NewPrefs();
        var host = Played.Start(0, prefs);
        host.Run("call GameManager OpenFeedBack");
        Assert.True(Game.GM.uIControl.panelFeedBack.activeSelf);
        // The slider values are set directly, and ChangeSound and ChangeMusic copy them onto the
        // audio sources. The restart on the same prefs checks that the values were saved.
        host.Run("call Slider@soundSlider set_value 0.25");
        host.Run("call GameManager ChangeSound");
        host.Run("call Slider@musicSlider set_value 0.5");
        host.Run("call GameManager ChangeMusic");
        Assert.Equal(0.25f, Game.GM.audioControl.buttonSource.volume);
        Assert.Equal(0.5f, Game.GM.audioControl.bgSource.volume);
        host.Run("call GameManager CloseFeedBack");
        Assert.False(Game.GM.uIControl.panelFeedBack.activeSelf);
        host.Run("quit");
        Game.Start(prefs);
        Assert.Equal(0.25f, Game.GM.audioControl.buttonSource.volume);
        Assert.Equal(0.5f, Game.GM.audioControl.bgSource.volume);
    }

    // Job 39: exit.
    [Fact]
    public void EscapeAsksBeforeTheGameExits()
    {
        var host = Played.Start(0);
        // All popups are closed first, so escape brings up the exit panel.
        Game.GM.CloseAllPopUp();
        host.Run("escape");
        Assert.True(Game.GM.uIControl.panelExitGame.activeSelf);
        host.Run("call GameManager CloseExitGame");
        Assert.False(Game.GM.uIControl.panelExitGame.activeSelf);
        host.Run("call GameManager CommingSoon");
        Assert.Equal("Coming Soon!", Game.GM.uIControl.txtNoti.text);
        host.Run("call GameManager ExitGame");
        Assert.True(host.Quit);
        // ExitGame sets Application.QuitRequested. The flag is cleared here so later tests in the
        // same process don't start with a quit request.
        Application.QuitRequested = false;
    }

    // Job 40: a rewarded ad that no network has.
    [Fact]
    public void EveryThirtyFifthTapShowsAnAdBetweenTaps()
    {
        var host = Played.Start(0);
        int before = PlayerPrefs.GetInt("8tieng");
        // Setting indexAds to 34 makes the next tap the 35th. That tap shows an ad, indexAds wraps
        // to 0, and the "8tieng" pref changes.
        AdsControl.Instance.indexAds = 34;
        host.Run("call GameManager OpenShop 0");
        Assert.Equal(0, AdsControl.Instance.indexAds);
        Assert.NotEqual(before, PlayerPrefs.GetInt("8tieng"));
        int views = Game.GM.listGroundData.countAds;
        // RainClick followed by EndShowAdsRain counts as one ad view, so countAds rises by 1.
        host.Run("call GameManager RainClick");
        host.Run("call GameManager EndShowAdsRain");
        Assert.Equal(views + 1, Game.GM.listGroundData.countAds);
    }

    // Job 41: analytics and crash reports.
    [Fact]
    public void TheGameLogsItsEventsAndUserProperties()
    {
        var host = Played.Start(1e9);
        // Events is a shared list, so only entries added after count are searched. Events logged
        // by earlier tests can't match.
        var events = Firebase.Analytics.FirebaseAnalytics.Events;
        int count = events.Count;
        host.Run("call GameManager HarvestNow");
        // Plot 0 is reset four times after the harvest. The reset_time user property is read after
        // pause and is expected to be "1".
        for (int i = 0; i < 4; i++) host.Run("call ProductControl#0 OnClickReset");
        host.Run("wait 1.5");
        host.Run("call GameManager ConfirmMarket");
        host.Run("call XeControl EndMove");
        Assert.Contains(events.Skip(count), e => e.StartsWith("reset"));
        host.Run("pause");
        Assert.Equal("1", Firebase.Analytics.FirebaseAnalytics.UserProperties["reset_time"]);
    }
}
