using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    // J1 start
    [Fact]
    public void StartBuildsTheSingletonLoadsValidDataAndPlaysTheMusic()
    {
        Play.Start();

        Assert.True(Singleton.IsReady());
        Assert.True(GVar.Data.Cards.Values.All(group => group.IsValid()));
        Assert.Contains("Single4x4", Play.Screen());
        Assert.Contains("bgm=Sounds/bgm", Play.Screen());
    }
}
