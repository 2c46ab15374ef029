/*
 * Drives the Config scene through Play's typed commands and checks the effects on the printed
 * screen, on GVar.Config and on later scenes. It covers the BGM and sound-effects toggles, the
 * language dropdown, and saving when the scene is left. Each test starts on a fresh save folder
 * through Play.Start, so every toggle begins at its default. The last test reopens that same
 * folder through Play.Restart to read back what was saved.
 */
using System.Linq;
using UnityEngine.UI;
using Xunit;

public class ConfigTests
{
    // BGM toggle
    [Fact]
    public void BgmButtonStopsAndStartsTheMusic()
    {
        Play.Start("click Config", "click BGM");
        var screen = Play.Screen();
        // The first click turns the music off. The button sprite switches, and the sound line
        // shows a dash for the track. The trailing space limits the match to the bgm field.
        Assert.Contains("BGM sprite=Sprites/UI/bgm_off", screen);
        Assert.Contains("sound: bgm=- ", screen);

        Play.Do("click BGM");
        screen = Play.Screen();
        Assert.Contains("BGM sprite=Sprites/UI/bgm_on", screen);
        Assert.Contains("sound: bgm=Sounds/bgm ", screen);
    }

    // Sound-effects toggle: its own click still sounds, the others are muted while off
    [Fact]
    public void SoundFxButtonMutesTheEffects()
    {
        Play.Start("click Config", "click SoundFX");
        Assert.Contains("SoundFX sprite=Sprites/UI/soundfx_off", Play.Screen());
        Play.Do("click BGM");
        // Line endings are normalised so EndsWith behaves the same on any platform. The fx field
        // ends the printed screen, so with effects off, clicking BGM leaves a dash there.
        Assert.EndsWith("fx=-\n", Play.Screen().ReplaceLineEndings("\n"));

        Play.Do("click SoundFX");
        Assert.Contains("SoundFX sprite=Sprites/UI/soundfx_on", Play.Screen());
        Play.Do("click BGM");
        Assert.EndsWith("fx=Sounds/click\n", Play.Screen().ReplaceLineEndings("\n"));
    }

    // Language: menu prompt, tooltips and stage texts follow the chosen language
    [Fact]
    public void ChoosingEnglishShowsTheTextsInEnglish()
    {
        Play.Start("click Config");
        // The option order matters: index 1 is ENG, which the later "select Language 1" picks.
        Assert.Equal(new[] { "KOR", "ENG" }, Play.Find<Dropdown>().options.Select(o => o.text));

        Play.Do("select Language 1", "click Back", "click Exit");
        Assert.Contains("\"Quit the game?\"", Play.Screen());
        Play.Do("click No", "click Single4x4");
        Assert.Contains("\"Knight: throws a dagger at a neighbouring monster.\"", Play.Screen());
        Play.Do("click Start");
        Assert.Contains("\"Stage 1\"", Play.Screen());
    }

    // Back and Escape: settings are saved and kept over a restart
    [Fact]
    public void SettingsAreSavedOnBackAndKeptAfterARestart()
    {
        // Back is the last command, so the settings are saved before the restart below.
        Play.Start("click Config", "click BGM", "click SoundFX", "select Language 1", "click Back");
        Assert.StartsWith("MenuScene", Play.Screen());

        // Restart reuses the same save folder, so these values come from what was saved, not from
        // memory.
        Play.Restart();
        Assert.Contains("bgm=- ", Play.Screen());
        Assert.False(GVar.Config.SoundFX);
        Assert.Equal("ENG", GVar.Config.Language);

        // Escape leaves Config like Back and also saves, so turning BGM back on survives the next
        // restart.
        Play.Do("click Config", "click BGM", "key Escape");
        Assert.StartsWith("MenuScene", Play.Screen());
        Play.Restart();
        Assert.True(GVar.Config.BGM);
    }
}
