/*
 * Drives the Ending and SystemManager scenes with Play's host commands and checks timing: the
 * staff roll's speed and skip, the fade before Title loads, the timed countdown with score and
 * pause, and the special attack's cooldown. Asserted values depend on the exact sequence of waits.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EndingAndTimedTests
{
    [Fact]
    public void StaffRollScrollsASlashSkipsAheadAndTitleFollowsTheFade()
    {
        Play.Start("Ending");
        Transform roll = GameObject.Find("StuffRoll").transform;
        Play.Run("wait 1");
        // After one second the roll has moved 30 * 1.7 = 51 units.
        Assert.Equal(30 * 1.7f, roll.localPosition.y, 2);
        // An attack 3 plus a Slashes/3 hit pushes the roll 100 further, from 51 to 151, with no
        // time passing.
        Play.Run("send Player FuncAttack 3\nhit Enemy Slashes/3");
        Assert.Equal(30 * 1.7f + 100, roll.localPosition.y, 2);

        // Elapsed waits bracket the fade: still clear at 72 s, black at 77.8 s, and Title loads
        // once within the next second.
        Play.Run("wait 71");
        Assert.Equal(Color.clear, Play.Get<Image>("Anten").color);
        Play.Run("wait 5.8");
        Assert.Equal(Color.black, Play.Get<Image>("Anten").color);
        Assert.DoesNotContain("Loaded scene Title", Play.Output);
        Play.Run("wait 1");
        Assert.Equal(1, Play.Count("Loaded scene Title"));
    }

    [Fact]
    public void TimedModeCountsDownKeepsTheBestCountAndPauses()
    {
        // Prefs are set before the scene loads: with select 2 the scene spawns two Creater clones,
        // and hige 2 is shown as the stored best count.
        Play.Start("SystemManager", () => { PlayerPrefs.SetInt("select", 2); PlayerPrefs.SetInt("hige", 2); });
        SystemManager manager = Play.Get<SystemManager>("SystemManager");
        Assert.Equal(2, EngineLoop.Active<Transform>().FindAll(t => t.name == "Creater(Clone)").Count);
        Play.Run("wait 0.1");
        Assert.Equal("最高記録：2体", manager.highScore.text);

        Play.Run("send SystemManager ScorePlus\nsend SystemManager ScorePlus\nsend SystemManager ScorePlus");
        Assert.Equal("撃破数：3体", manager.scoreTxt.text);
        Assert.True(manager.timePlus.enabled);
        Play.Run("wait 0.2");
        Assert.False(manager.timePlus.enabled);

        // While paused by the right click, the 5 s wait leaves the time scale at 0 and Stops on
        // screen.
        Play.Run("rclick\nwait 5");
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(GameObject.Find("Stops"));
        // Only 0.3 s ran before the pause, so 29.5 s more leaves 1 shown, which holds only if
        // paused time is not counted; 1.2 s later the game-over panel appears, time stops, and the
        // best count 3 is written to the save folder's PlayerPrefs.txt.
        Play.Run("send SystemManager Play\nwait 29.5");
        Assert.Equal("残り時間：1", manager.lastTime.text);
        Assert.Null(GameObject.Find("GameOver"));
        Play.Run("wait 1.2");
        Assert.Equal("撃破数：3体", Play.Get<Text>("GameOverText").text);
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("hige\t3", File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt")));
    }

    [Fact]
    public void SpecialAttackPulsesAndReArmsAndTheScreenShotModeAndSceneChangeWork()
    {
        Play.Start("SystemManager");
        Collider col = Play.Get<Collider>("SpecialCol");
        // The button is removed and the collider and particles start; the collider is off within
        // 1.5 s and the button is back within 10.5 s.
        Play.Run("send SystemManager SpecialAttack SpecialButton");
        Assert.Null(GameObject.Find("SpecialButton"));
        Assert.True(col.enabled);
        Assert.True(Play.Get<ParticleSystem>("SpecialPar").isPlaying);
        Play.Run("wait 1.5");
        Assert.False(col.enabled);
        Play.Run("wait 9");
        Assert.NotNull(GameObject.Find("SpecialButton"));

        // Screen-shot mode hides the high-score panel until any tap restores it.
        Play.Run("send SystemManager ScreenShotMode");
        Assert.Null(GameObject.Find("HighScorePanel"));
        Play.Run("tap 10 10");
        Assert.NotNull(GameObject.Find("HighScorePanel"));
        Play.Run("send SystemManager SceneChange 1\nwait 0.1");
        Assert.Contains("Loaded scene Menu", Play.Output);
    }
}
