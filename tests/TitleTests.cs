/*
 * Checks that Title ignores a tap at 1 s, while a tap at 2 s lowers the paper filter's
 * Pencil_Correction from 1.8 and loads Menu 2.8 to 3.1 s later.
 */
using UnityEngine;
using Xunit;

public class TitleTests
{
    [Fact]
    public void TapAfterOneAndAHalfSecondsLoadsMenuThreeSecondsLater()
    {
        Play.Start("Title");
        var paper = Play.Get<CameraFilterPack_Drawing_Paper3>("Main Camera");
        Play.Run("wait 1\ntap 100 100\nwait 1");
        Assert.NotNull(GameObject.Find("Title"));
        Assert.Equal(1.8f, paper.Pencil_Correction, 3);

        Play.Run("tap 100 100\nwait 1");
        Assert.InRange(paper.Pencil_Correction, 0.5f, 1.4f);
        Play.Run("wait 1.8");
        Assert.DoesNotContain("Loaded scene Menu", Play.Output);
        Play.Run("wait 0.3");
        Assert.Contains("Loaded scene Menu", Play.Output);
        Assert.Null(GameObject.Find("Title"));
    }
}
