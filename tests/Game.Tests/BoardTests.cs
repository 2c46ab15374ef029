/*
 * Drives the game through Play's typed commands and checks the printed screen text: the 4x4 board
 * set up around the hero, the tutorial that stays hidden across a restart once ticked, the
 * long-press card info dialog, and the exit dialog that reports scores before returning to the
 * menu. Each test starts from its own fresh save folder through Play.Start, and later steps run on
 * that same game through Play.Do.
 */
using System.Text.RegularExpressions;
using GooglePlayGames;
using Xunit;

public class BoardTests
{
    // Board: 16 cards, hero at (2,2), the score texts; the tutorial until "do not show again"
    [Fact]
    public void BoardHas16CardsAroundTheHeroAndTheTutorialUntilTicked()
    {
        Play.Start("click Single4x4", "click Start");
        var screen = Play.Screen();
        // Each card is an instantiated prefab, so the copy name "CardPrefab(Clone)" appears once
        // per card in the screen text.
        Assert.Equal(16, Regex.Matches(screen, @"CardPrefab\(Clone\)").Count);
        var hero = Play.Find<CardHero>();
        Assert.Equal((2, 2), (hero.Row, hero.Col));
        foreach (var text in new[] { "\"스테이지 1\"", "\"턴 1\"", "\"점수 0\"", "\"골드 0\"", "Tutorial" })
            Assert.Contains(text, screen);

        // Leaves the board through the exit dialog and starts a new game without ticking the box,
        // so the tutorial must show again.
        Play.Do("click Close", "key Escape", "click Yes", "click Single4x4", "click Start");
        Assert.Contains("Tutorial", Play.Screen());
        Play.Do("click DoNotShowAgain", "click Close");
        // Restart reuses the same save folder, so the tutorial stays hidden only if the ticked
        // choice was saved there.
        Play.Restart();
        Play.Do("click Single4x4", "click Start");
        Assert.DoesNotContain("Tutorial", Play.Screen());
    }

    // Card info: a long press shows HP, armor, damage and tooltip; Touch or Escape closes it
    [Fact]
    public void HoldingACardShowsItsInfoUntilTouchOrEscape()
    {
        Play.Start("click Single4x4", "click Start", "click Close", "hold Button 16"); // the hero
        var screen = Play.Screen();
        foreach (var text in new[] { "\"HP : 10 / 10\"", "\"Armor : -\"", "\"Damage : 2\"", GVar.Data.PickHero(1).Tooltip.text })
            Assert.Contains(text, screen);
        Assert.Contains("\"턴 1\"", screen);

        Play.Do("click Touch");
        Assert.DoesNotContain("CardInfoDialog", Play.Screen());
        Play.Do("hold Button 16", "key Escape");
        screen = Play.Screen();
        // Escape closes only the info dialog; MainDialog being absent shows the same key press did
        // not also open the exit dialog.
        Assert.DoesNotContain("CardInfoDialog", screen);
        Assert.DoesNotContain("MainDialog", screen);
    }

    // Exit: Escape or the Exit button asks; Yes reports the scores and goes to the menu
    [Fact]
    public void ExitAsksThenReportsTheScoresAndGoesToTheMenu()
    {
        Play.Start("click Single4x4", "click Start", "click Close", "key Escape");
        Assert.Contains("MainDialog", Play.Screen());
        Play.Do("click No");
        Assert.DoesNotContain("MainDialog", Play.Screen());
        Play.Do("click Exit");
        Assert.Contains("MainDialog", Play.Screen());
        Play.Do("click Yes");
        Assert.StartsWith("MenuScene", Play.Screen());
        var boards = PlayGamesPlatform.Instance.Leaderboards;
        // After quitting on turn 1 with nothing earned, the turn board holds 1 and the gold and
        // score boards hold 0 for the local player.
        Assert.Equal(1, boards["YOUR_LEADERBOARD_ID_TURN"]["local_player"]);
        Assert.Equal(0, boards["YOUR_LEADERBOARD_ID_GOLD"]["local_player"]);
        Assert.Equal(0, boards["YOUR_LEADERBOARD_ID_SCORE_CHARACTER1"]["local_player"]);
    }
}
