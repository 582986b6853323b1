/*
 * Checks a new game's starting state, and checks that a save written on quit is loaded by the next
 * start with the same prefs.
 */
using Farm;
using Xunit;

public class StartTests
{
    [Fact]
    public void NewGameStartsOnTheFirstTutorialStep()
    {
        var host = Game.Start();
        Assert.Equal(0, Game.GM.dataConfig.indexTur);
        Assert.Equal(0, Game.GM.Profit);
        Assert.Equal(9, Game.GM.listGroundData.data.Count);
        Assert.All(Game.GM.productControl, p => Assert.True(p.objLock.activeSelf));
        Assert.True(Game.Find<ButtonTur>().gameObject.activeSelf);
        Assert.Equal("0", Game.GM.uIControl.ProfitTxt.text);
    }

    [Fact]
    public void QuitSavesAndTheNextStartLoadsTheSave()
    {
        var prefs = Game.NewPrefs();
        var host = Game.Start(prefs);
        Game.PlantFirstCrop(host);
        // The wait lets the planted crop produce before product 0 is collected, so profit must
        // then be above zero.
        host.Run("wait 2");
        host.Run("call ProductControl#0 OnClickNormal");
        double profit = Game.GM.Profit;
        Assert.True(profit > 0);
        host.Run("quit");

        // Restarting with the same prefs must restore the profit, the first plot's crop and level,
        // and its unlocked state.
        Game.Start(prefs);
        Assert.Equal(profit, Game.GM.Profit);
        Assert.Equal("californiakush", Game.GM.listGroundData.data[0].idProduct);
        Assert.Equal(1, Game.GM.listGroundData.data[0].levelProduct);
        Assert.False(Game.GM.productControl[0].objLock.activeSelf);
    }
}
