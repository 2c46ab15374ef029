/*
 * Walks the prepare scene with hero 2. The printed screen shows the hero's portrait, tooltip text,
 * ad badge and first skill, and the skill tooltip opens on a click and closes through Close or
 * Touch. Back and Escape return to the menu, and Start opens MainScene.
 */
using Xunit;

public class PrepareTests
{
    // Prepare: hero, ad badge and skill tooltip; Start, Back and Escape
    [Fact]
    public void PrepareShowsTheHeroAndSkillTooltipThenStartsOrGoesBack()
    {
        Play.Start();
        // Set before entering the scene, which reads the hero ID when it is built.
        GVar.Game.HeroID = 2;
        Play.Do("click Single4x4");
        var screen = Play.Screen();
        Assert.Contains("Portrait sprite=Sprites/Heroes/hero2p", screen);
        Assert.Contains(GVar.Data.PickHero(2).Tooltip.text, screen);
        Assert.Contains("Ad sprite=Sprites/UI/ad", screen);
        Assert.Contains("AdText", screen);
        Assert.Contains("Skill1 sprite=Sprites/Skills/dash\n", screen.ReplaceLineEndings("\n"));

        Play.Do("click Skill1");
        Assert.Contains("Icon sprite=Sprites/Skills/dash", Play.Screen());
        Play.Do("click Close");
        Assert.DoesNotContain("SkillTooltip", Play.Screen());
        Play.Do("click Skill1", "click Touch");
        Assert.DoesNotContain("SkillTooltip", Play.Screen());

        Play.Do("click Back");
        Assert.StartsWith("MenuScene", Play.Screen());
        Play.Do("click Single4x4", "key Escape");
        Assert.StartsWith("MenuScene", Play.Screen());
        Play.Do("click Single4x4", "click Start");
        Assert.StartsWith("MainScene", Play.Screen());
    }
}
