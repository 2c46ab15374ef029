/*
 * Checks the menu as a player sees it. Starting builds the singleton, loads valid card data and
 * plays the music, and each menu button leads to its own scene or stays put. Exit and Escape open
 * the same dialog: No closes it, and Yes asks the engine host to quit.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    // Start
    [Fact]
    public void StartBuildsTheSingletonLoadsValidDataAndPlaysTheMusic()
    {
        Play.Start();

        Assert.True(Singleton.IsReady());
        Assert.True(GVar.Data.Cards.Values.All(group => group.IsValid()));
        Assert.Contains("Single4x4", Play.Screen());
        Assert.Contains("bgm=Sounds/bgm", Play.Screen());
    }

    // Menu: Single4x4 sets the game type, Config opens, Shop/Score are refused, Exit/Escape ask
    [Fact]
    public void MenuButtonsOpenTheirScenesAndExitAsksBeforeQuitting()
    {
        Play.Start("click Config");
        Assert.StartsWith("ConfigScene", Play.Screen());

        Play.Start();
        // The game type is cleared first, so the check proves the Single4x4 button sets it.
        GVar.Game.GameType = eGameType.None;
        Play.Do("click Single4x4");
        Assert.StartsWith("PrepareScene", Play.Screen());
        Assert.Equal(eGameType.Single4x4, GVar.Game.GameType);

        // Shop and Score leave the menu in place, and only Exit's dialog appears.
        Play.Start("click Shop", "click Score", "click Exit");
        Assert.StartsWith("MenuScene", Play.Screen());
        Assert.Contains("MainDialog", Play.Screen());
        Play.Do("click No");
        Assert.DoesNotContain("MainDialog", Play.Screen());
        Play.Do("key Escape");
        Assert.Contains("MainDialog", Play.Screen());
        Assert.False(EngineHost.QuitRequested);
        Play.Do("click Yes");
        Assert.True(EngineHost.QuitRequested);
    }
}
