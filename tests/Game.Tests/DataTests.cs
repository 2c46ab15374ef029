/*
 * Reloads all game data once in each language and checks that every group validates, including all
 * 13 card-type groups. The final assertion runs after the loop, so it reads the English texts.
 */
using System.Linq;
using Xunit;

public class DataTests
{
    [Fact]
    public void EveryDataGroupLoadsValidInBothLanguages()
    {
        Play.Start();
        foreach (var language in new[] { "KOR", "ENG" })
        {
            GVar.Config.Language = language;
            GVar.Data.Load();
            var data = GVar.Data;

            Assert.True(data.Stages.IsValid() && data.Texts.IsValid() && data.Tooltips.IsValid());
            Assert.True(data.Skills.IsValid() && data.Loots.IsValid() && data.Trashes.IsValid());
            Assert.Equal(13, data.Cards.Count);
            Assert.True(data.Cards.Values.All(group => group.IsValid()));
        }
        Assert.Equal("Stage {0}", GVar.Data.Texts.Find("stage_format"));
    }
}
