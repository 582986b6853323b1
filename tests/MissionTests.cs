/*
 * Drives the mission slots. Each test starts a played game with a large starting Profit and plants
 * the sixth plot so that six slots exist. Hold then forces a slot's mission, and
 * GameManager.CheckMission or real actions feed its progress. The assertions read the shared
 * Game.GM.dataConfig.listMission. In it, a baseMission under 100 is a live mission, 100 is a slot
 * cooling down after a claim, and 101 and 102 mark slots not yet in play; viewAds on a 101 slot
 * gives it a mission. Tests given prefs quit and call Game.Start on the same prefs to check what
 * persists.
 */
using System.Linq;
using Xunit;

public class MissionTests
{
    /// <summary>A played game whose sixth plot is planted, which opens the missions.</summary>
    static Farm.Host StartWithMissions(string prefs = null)
    {
        // When prefs are given, a later Game.Start(prefs) resumes this same save.
        var host = Played.Start(2e9, prefs);
        host.Run("call ProductControl#5 OnClickLock");
        host.Run("call ItemChoseProduct#0 ClickMe");
        return host;
    }

    static ListMission Slot(int i) => Game.GM.dataConfig.listMission[i];

    /// <summary>
    /// Sets the slot's mission with zero progress. Init(slot) then rebuilds that slot's UI from the
    /// changed data, so the texts checked afterwards match it.
    /// </summary>
    static void Hold(int slot, int mission)
    {
        Slot(slot).baseMission = mission;
        Slot(slot).currentValue = 0;
        Game.GM.uIControl.missionUI[slot].Init(slot);
    }

    [Fact]
    public void AFinishedMissionPaysAndItsSlotCoolsDown()
    {
        var host = StartWithMissions();
        Assert.Equal(6, Game.GM.dataConfig.listMission.Count);
        Assert.True(Slot(0).baseMission < 100 && Slot(1).baseMission < 100);
        Assert.NotEqual(Slot(0).baseMission, Slot(1).baseMission);
        Assert.Equal(new[] { 101, 101, 102, 102 }, Game.GM.dataConfig.listMission.Skip(2).Select(m => m.baseMission));
        Assert.Equal(Game.GM.baseMission[Slot(0).baseMission].TxtDes, Game.GM.uIControl.missionUI[0].txtDes.text);

        Hold(0, 5);
        Hold(1, 6);
        // Six OpenShop calls bring currentValue to 3, so only one call in each pair counts toward
        // mission 5. "3/3" shows that 3 is that mission's target.
        for (int i = 0; i < 3; i++)
        {
            host.Run("call GameManager OpenShop 0");
            host.Run("call GameManager OpenShop 0");
        }
        Assert.Equal(3, Slot(0).currentValue);
        Assert.Equal("3/3", Game.GM.uIControl.missionUI[0].txtCount.text);
        Assert.True(Game.GM.uIControl.redDailyMission.activeSelf);

        // Gem is read just before Claim, so the assertion isolates this one reward.
        double gem = Game.GM.Gem;
        host.Run("call MissionUIControl#0 Claim");
        Assert.Equal(gem + Game.GM.baseMission[5].gem, Game.GM.Gem);
        Assert.Equal(100, Slot(0).baseMission);
        Assert.False(Game.GM.uIControl.redDailyMission.activeSelf);
        Assert.True(Game.GM.uIControl.missionUI[0].lockObj.activeSelf);
        // The slot that was just claimed shows a one-hour cooldown.
        Assert.Equal("1h 0m 0s", Game.GM.uIControl.missionUI[0].txtTime.text);
    }

    [Fact]
    public void AfterARestartThePanelShowsEachSlotAndARowClaimsItsOwn()
    {
        // One fresh prefs store is used by both starts, so the restart reads what the first run
        // saved.
        var prefs = Game.NewPrefs();
        var host = StartWithMissions(prefs);
        // The ads open slots 2 and 3. Slot 3 then holds mission 5 alongside slot 0, and
        // CheckMission(5, 3) completes both. Only slot 0 is claimed before quitting.
        host.Run("call MissionUIControl#2 viewAds");
        host.Run("call MissionUIControl#3 viewAds");
        Hold(0, 5);
        Hold(3, 5);
        Game.GM.CheckMission(5, 3);
        host.Run("call MissionUIControl#0 Claim");
        // Snapshot of each slot's mission and reset time. After the restart the snapshot is
        // compared with every slot except 3, whose claim there changes it.
        var before = Game.GM.dataConfig.listMission.Select(m => m.baseMission + " " + m.timeReset).ToArray();
        host.Run("quit");
        // Game.Start reopens the saved state rather than setting up a new played game.
        host = Game.Start(prefs);

        host.Run("call GameManager OpenMissionPanel");
        var ui = Game.GM.uIControl;
        Assert.True(ui.missionObj.activeSelf);
        Assert.True(ui.missionUI[0].lockObj.activeSelf);
        Assert.Equal(Game.GM.baseMission[Slot(1).baseMission].TxtDes, ui.missionUI[1].txtDes.text);
        Assert.Equal(Game.GM.baseMission[5].TxtDes, ui.missionUI[3].txtDes.text);
        double gem = Game.GM.Gem;
        host.Run("call MissionUIControl#3 Claim");
        // Slot 3 was opened by an ad, so its claim pays twice the reward. Its finished progress
        // has survived the restart.
        Assert.Equal(gem + 2 * Game.GM.baseMission[5].gem, Game.GM.Gem);
        Assert.Equal(100, Slot(3).baseMission);
        var after = Game.GM.dataConfig.listMission.Select(m => m.baseMission + " " + m.timeReset).ToArray();
        Assert.Equal(before.Where((m, i) => i != 3), after.Where((m, i) => i != 3));
    }

    [Fact]
    public void ProgressCountsOnlyForTheSlotsHoldingThatMission()
    {
        var host = StartWithMissions();
        Hold(0, 5);
        Hold(1, 6);
        // Progress goes only to slots holding mission 5. Slot 1 stays at 0 and the unopened slot 2
        // keeps 101.
        Game.GM.CheckMission(5, 2);
        Assert.Equal(2, Slot(0).currentValue);
        Assert.Equal(0, Slot(1).currentValue);
        Assert.Equal(101, Slot(2).baseMission);
    }

    [Fact]
    public void AnUnfinishedMissionCannotBeClaimed()
    {
        var host = StartWithMissions();
        Hold(0, 5);
        // Progress reaches 2 of the 3 needed, so the Claim below must leave both Gem and the
        // mission unchanged.
        Game.GM.CheckMission(5, 2);
        double gem = Game.GM.Gem;
        host.Run("call MissionUIControl#0 Claim");
        Assert.Equal(gem, Game.GM.Gem);
        Assert.Equal(5, Slot(0).baseMission);
    }

    [Fact]
    public void AnAdUnlocksASlotWhoseMissionsPayDouble()
    {
        var host = StartWithMissions();
        host.Run("call MissionUIControl#2 viewAds");
        Assert.True(Slot(2).baseMission < 100);
        Hold(2, 5);
        // Progress of 3 finishes mission 5 in the slot opened by the ad.
        Game.GM.CheckMission(5, 3);
        double gem = Game.GM.Gem;
        host.Run("call MissionUIControl#2 Claim");
        Assert.Equal(gem + 2 * Game.GM.baseMission[5].gem, Game.GM.Gem);
    }

    [Fact]
    public void AResetGivesTheSlotAnotherMissionFromNothing()
    {
        var host = StartWithMissions();
        Hold(0, 5);
        Game.GM.CheckMission(5, 2);
        // Ress replaces the unfinished mission with another live one and resets progress to 0.
        host.Run("call MissionUIControl#0 Ress");
        Assert.NotEqual(5, Slot(0).baseMission);
        Assert.True(Slot(0).baseMission < 100);
        Assert.Equal(0, Slot(0).currentValue);
    }

    // Job 16 with 24: claimed missions light the rainbow's marks, then its button.
    [Fact]
    public void ClaimedMissionsUnlockTheRainbowWhichUsesThemUp()
    {
        var prefs = Game.NewPrefs();
        var host = StartWithMissions(prefs);
        var ui = Game.GM.uIControl;
        Assert.False(ui.rainBowBt.interactable);
        // Each pass rearms slot 0, finishes and claims it, and marks imgRainbow[i] with
        // checkRainbowSpr[0]. The button stays off until every mark is set.
        for (int i = 0; i < ui.imgRainbow.Length; i++)
        {
            Assert.False(ui.rainBowBt.interactable);
            Hold(0, 5);
            Game.GM.CheckMission(5, 3);
            host.Run("call MissionUIControl#0 Claim");
            Assert.Equal(ui.checkRainbowSpr[0], ui.imgRainbow[i].sprite);
        }
        Assert.True(ui.rainBowBt.interactable);
        // The unlocked rainbow survives a restart. ShowRainBow then uses it up: the button is
        // disabled and every mark becomes checkRainbowSpr[1].
        host.Run("quit");
        host = Game.Start(prefs);
        ui = Game.GM.uIControl;
        Assert.True(ui.rainBowBt.interactable);
        Assert.Equal(ui.rainbowSpr[1], ui.rainbowImg.sprite);
        host.Run("call GameManager ShowRainBow");
        Assert.False(ui.rainBowBt.interactable);
        Assert.All(ui.imgRainbow, m => Assert.Equal(ui.checkRainbowSpr[1], m.sprite));
    }

    [Fact]
    public void ASlotWhoseCoolDownEndedWhileAwayGetsAMissionAtStart()
    {
        var prefs = Game.NewPrefs();
        var host = StartWithMissions(prefs);
        Hold(0, 5);
        Game.GM.CheckMission(5, 3);
        host.Run("call MissionUIControl#0 Claim");
        host.Run("quit");
        // Moves the shared engine clock two hours ahead, past the one-hour cooldown set by the
        // claim, so the next start finds slot 0's cooldown over.
        UnityEngine.Engine.Clock = UnityEngine.Engine.Clock.AddHours(2);
        Game.Start(prefs);
        Assert.True(Slot(0).baseMission < 100);
    }
}
