/*
 * Checks the branches the jobs rely on: reaching the end with crystals left, home buttons ignored
 * during play, and the theme step that avoids a repeated colour.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches the jobs rest on.</summary>
public class RuleTests
{
    const string Play = "tap TouchPlayStart.loadPlayGame";

    [Fact]
    public void EndRoad_WithCrystalsLeft_ShowsTheReminderAndUnlocksNothing()
    {
        using var g = new GameRun();
        g.Do("wait 1", Play, "wait 1");
        int crystals = GameObject.FindGameObjectsWithTag("Collect").Length;
        // Rolling 0.4 units off-centre reaches the end tile but passes every crystal.
        g.RollAlongRoad(side: -0.4f);
        Assert.Equal(crystals, GameObject.FindGameObjectsWithTag("Collect").Length);
        var gui = GameRun.Find<Gui>();
        Assert.Equal($"Collect {crystals} Crystals", gui.gameTitleText.text);
        Assert.True(gui.gameTitleObj.activeSelf);
        // Nothing is unlocked: the level stays 1 and the next-level area stays hidden.
        Assert.Equal(1, Prefs.GameLevel);
        Assert.False(gui.gameNextAreaObj.activeSelf);
    }

    [Fact]
    public void WhilePlaying_TheHomeButtonsDoNothing()
    {
        using var g = new GameRun();
        // Every home-screen tap is made while playing, so none should open a screen or write to
        // the log.
        g.Do("wait 1", Play, "tap Gui.OpenBallScreen", "tap Share.ShareButton", "tap GameManager.ShowLeaderboads", "tap IapManager.BuyNoAds", "wait 0.1");
        Assert.False(GameRun.Find<Gui>().ballScreen.activeSelf);
        Assert.DoesNotContain("Shared", g.Output);
        Assert.DoesNotContain("Leaderboards", g.Output);
        Assert.DoesNotContain("Store:", g.Output);
    }

    [Fact]
    public void Theme_ARepeatIsMovedOneStep()
    {
        using var g = new GameRun();
        g.Do("wait 1", "tap Color.ChangeThemeColor true");
        var color = GameRun.Find<Color>();
        int first = color.activeColor;
        g.Do("tap Color.ChangeThemeColor true");
        // The second call must give 1 when the first gave 0, and 0 otherwise; e.g. first 2 gives
        // 0.
        Assert.Equal(first == 0 ? 1 : 0, color.activeColor);
        // Material 3 takes the new theme's road colour, matched as its text form.
        Assert.Equal(color.roadColors1[color.activeColor], color.objectsMatarials[3].GetColor("_Color").ToString());
    }
}
