/*
 * Exercises the Menu scene and one Title-to-Battle run through Play: tap effects, panels opening
 * one at a time, level unlocks from ES2 saves, the shop, wallpapers, video rewards, tips, tutorial
 * pages and the ad banner. Saved state is seeded before the scene loads through the Action given
 * to Play.Start, and results are read back from UI components, ES2 keys and the printed output.
 * Many checks rely on 0.3 and 0.4 second waits so that panel scale animations have finished.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Lets a test tell which pooled effect a tap started, by keeping only the active particle
    /// systems that are playing.
    /// </summary>
    static List<ParticleSystem> PlayingEffects()
    {
        return EngineLoop.Active<ParticleSystem>().FindAll(p => p.isPlaying);
    }

    [Fact]
    public void TapPlaysAPooledHitEffectAndMenusOpenOneAtATime()
    {
        Play.Start("Menu");
        Assert.Equal(Color.black, Play.Get<Image>("Panel").color);
        // The tap at 960,540 must start exactly one effect, placed at world 4.44, 2.5 and depth
        // -15.
        Play.Run("wait 0.1\ntap 960 540");
        ParticleSystem effect = Assert.Single(PlayingEffects());
        Assert.Equal(4.44f, effect.transform.position.x, 2);
        Assert.Equal(2.5f, effect.transform.position.y, 2);
        Assert.Equal(-15f, effect.transform.position.z);

        // Opening panel 1 after panel 0 shrinks LevelSelect to scale 0 and brings Shop to full
        // scale at x -150.
        Play.Run("send Menu MenuNarabe 0\nwait 0.3\nsend Menu MenuNarabe 1\nwait 0.3");
        GameObject levels = GameObject.Find("LevelSelect");
        Assert.Equal(0f, levels.transform.localScale.x);
        Assert.Equal(1f, GameObject.Find("Shop").transform.localScale.x);
        Assert.Equal(-150f, GameObject.Find("Shop").transform.localPosition.x, 3);

        // Sending the open index again closes that panel, and reopening 0 restores LevelSelect to
        // full scale.
        Play.Run("send Menu MenuNarabe 1\nwait 0.3");
        Assert.Null(GameObject.Find("Shop"));
        Play.Run("send Menu MenuNarabe 0\nwait 0.3");
        Assert.True(levels.activeSelf);
        Assert.Equal(1f, levels.transform.localScale.x);
        // Waits total 1.8 s, by which time the black start Panel has faded to alpha 0.
        Play.Run("wait 0.5");
        Assert.Equal(0f, Play.Get<Image>("Panel").color.a, 3);
    }

    /// <summary>
    /// A level counts as unlocked when its LevelN button is interactable.
    /// </summary>
    static bool Unlocked(int level) { return Play.Get<Button>("Level" + level).interactable; }

    [Fact]
    public void LevelButtonsFollowTheClearCountAndBattleStartLoadsTheLevel()
    {
        Play.Start("Menu");
        Play.Run("send Menu MenuNarabe 0");
        Assert.True(Unlocked(1));
        Assert.False(Unlocked(2));

        // With no save only level 1 opens; with clear saved as 3 levels up to 4 open, one past the
        // clear count.
        Play.Start("Menu", () => { ES2.Save(3, "clear"); ES2.Save(1, "2highMin"); ES2.Save(5, "2highSec"); });
        Play.Run("send Menu MenuNarabe 0");
        Assert.True(Unlocked(4));
        Assert.False(Unlocked(5));
        // Level 2's best time is saved as minutes 1 and seconds 5, and it is shown unpadded as
        // 1:5.
        Play.Run("send Menu LevelSelect 2");
        Assert.Equal("TIME 1:5", Play.Get<Text>("HighTime").text);
        Assert.Null(GameObject.Find("Monster0"));
        // Level 3 has no saved time, so the text is empty and its Monster3 model is shown.
        Play.Run("send Menu LevelSelect 3");
        Assert.Equal("", Play.Get<Text>("HighTime").text);
        Assert.NotNull(GameObject.Find("Monster3"));

        // The Battle3 load lands between 2.9 and 3.1 s after BattleStart.
        Play.Run("send Menu BattleStart\nwait 2.9");
        Assert.DoesNotContain("Battle3", Play.Output);
        Play.Run("wait 0.2");
        Assert.Contains("Loaded scene Battle3", Play.Output);
    }

    [Fact]
    public void ShopSeedsPointsSellsHealsAndFireAndRefusesWhatCannotBePaid()
    {
        Play.Start("Menu");
        // With no saved money the shop shows 100 points.
        Play.Run("send Menu MenuNarabe 1");
        Assert.Equal("100  P", Play.Get<Text>("Money").text);
        // Two heals and a fire purchase leave 40: each heal costs 30, and the 80-point fire item
        // is refused with 40 left, so no fire key is saved and its button stays enabled.
        Play.Run("send Menu HealItem\nsend Menu HealItem\nsend Menu FireItem");
        Assert.Equal("40  P", Play.Get<Text>("Money").text);
        Assert.Equal(2, ES2.Load<int>("heal"));
        Assert.False(ES2.Exists("fire"));
        Assert.True(Play.Get<Button>("FireButton").interactable);

        // With 100 saved the fire item is bought, leaving 20, and its button is disabled.
        ES2.Save(100, "money");
        Play.Run("send Menu FireItem");
        Assert.Equal(20, ES2.Load<int>("money"));
        Assert.True(ES2.Load<bool>("fire"));
        Assert.False(Play.Get<Button>("FireButton").interactable);
    }

    [Fact]
    public void WallpapersWrapOverTheUnlockedOnesAndTheChoiceIsKept()
    {
        // With these saves the menu announces Wallpaper 3 on entry; the banner is open at 0.5 s
        // and closed after 3.5 s.
        Play.Start("Menu", () => { ES2.Save(2, "clear"); ES2.Save(2, "kabegaming"); });
        Play.Run("wait 0.5");
        Assert.Equal("壁紙「Wallpaper 3」を手に入れた。", Play.Get<Text>("KabegamiText").text);
        Assert.Equal(1f, GameObject.Find("KabegamiBanner").transform.localScale.y);
        Play.Run("wait 3");
        Assert.Equal(0f, GameObject.Find("KabegamiBanner").transform.localScale.y);

        // One left lands on Wallpaper 3 and two rights on Wallpaper 1, so the index wraps in both
        // directions.
        Play.Run("send Menu MenuNarabe 2\nsend Kabegami InputLeft");
        Assert.Equal("Wallpaper 3", Play.Get<Text>("WallpaperTitle").text);
        Play.Run("send Kabegami InputRight\nsend Kabegami InputRight");
        Assert.Equal("Wallpaper 1", Play.Get<Text>("WallpaperTitle").text);

        // The reloaded menu shows Wallpaper1, the last choice, and the unlock banner stays closed.
        Play.Load("Menu");
        Play.Run("wait 0.5");
        Assert.Equal("Wallpaper1", Play.Get<Image>("Kabegami").sprite.name);
        Assert.Equal(0f, GameObject.Find("KabegamiBanner").transform.localScale.y);
    }

    [Fact]
    public void WatchedVideoPaysOnlyWhenNotFailedAndLinksOpen()
    {
        Play.Start("Menu");
        // A played video shows 200 points.
        Play.Run("send Menu MenuNarabe 3\nsend Other MovieParmi\nwait 0.4");
        Assert.Equal(1f, GameObject.Find("MoviePanel").transform.localScale.x);
        Play.Run("send Other MoviePlay");
        Assert.Equal("200  P", Play.Get<Text>("Point").text);
        // With the result set to Failed, the next MoviePlay leaves saved money at 200; then the
        // movie panel closes, OtherOthers opens and OpenWeb prints an OpenURL line.
        Advertisement.result = ShowResult.Failed;
        Play.Run("send Other MoviePlay\nsend Other CancelMovie\nsend Other OpenOtOt\nwait 0.4\nsend Other OpenWeb");
        Assert.Equal(200, ES2.Load<int>("money"));
        Assert.Equal(0f, GameObject.Find("MoviePanel").transform.localScale.x);
        Assert.Equal(1f, GameObject.Find("OtherOthers").transform.localScale.x);
        Assert.Contains("OpenURL https://", Play.Output);
    }

    [Fact]
    public void TipsWrapBothWaysAndOpenAndClose()
    {
        Play.Start("Menu");
        // One left shows Tip 4 and two rights then show Tip 1, so the tip index wraps both ways.
        Play.Run("send Menu MenuNarabe 4\nsend Tips InputLeft");
        Assert.Equal("Tip 4", Play.Get<Text>("TipTitle").text);
        Play.Run("send Tips InputRight\nsend Tips InputRight\nsend Tips InputTips\nwait 0.4");
        Assert.Equal("Tip 1", Play.Get<Text>("TipTitle").text);
        Assert.NotNull(GameObject.Find("Tip1"));
        Assert.Equal(1f, GameObject.Find("TipViewer").transform.localScale.x);
        // Finish removes the shown tip and scales the viewer to 0.
        Play.Run("send Tips Finish\nwait 0.4");
        Assert.Null(GameObject.Find("Tip1"));
        Assert.Equal(0f, GameObject.Find("TipViewer").transform.localScale.x);
    }

    [Fact]
    public void TutorialTurnsPagesByTheSliderOrArrowsAndEndsInTheMenu()
    {
        Play.Start("Menu");
        Transform pages = GameObject.Find("TutorialPages").transform;
        // Pages advance on their own: after 10.5 s the strip sits at x -1200.
        Play.Run("wait 10.5");
        Assert.Equal(-1200f, pages.localPosition.x, 3);
        // A right and two lefts net one page back, moving the strip 1000 to -200.
        Play.Run("send Tutorial InputRight\nsend Tutorial InputLeft\nsend Tutorial InputLeft\nwait 0.4");
        Assert.Equal(-200f, pages.localPosition.x, 3);
        // After nine rights Menu has been loaded only once, by Play.Start; the tenth right loads
        // it again at the next frame.
        for (int i = 0; i < 9; i++) Play.Run("send Tutorial InputRight");
        Assert.Equal(1, Play.Count("Loaded scene Menu"));
        Play.Run("send Tutorial InputRight\nwait 0.1");
        Assert.Equal(2, Play.Count("Loaded scene Menu"));

        // Falsing removes the panel and the Tutrial component from Tutorial.
        Play.Run("send Tutorial Falsing\nwait 0.1");
        Assert.Null(GameObject.Find("TutorialPanel"));
        Assert.Null(GameObject.Find("Tutorial").GetComponent<Tutrial>());
    }

    [Fact]
    public void OneBannerFromTheTitleLastsTheRunAndHideAdsSavesTheChoice()
    {
        // One run goes from Title through Menu and Battle1 and back to Menu, keeping a single
        // AdmobManager and printing the bottom banner request only once across both Menu loads.
        Play.Start("Title");
        Play.Run("wait 2\ntap 640 360\nwait 3.5\nsend Menu MenuNarabe 0\nwait 0.3\nsend Menu LevelSelect 1\nsend Menu BattleStart\nwait 3.5");
        Assert.Contains("Loaded scene Battle1", Play.Output);
        // DisableAds saves adsDisable as true, and the last printed line is the banner being
        // hidden.
        Play.Run("send Score Home\nwait 2.5\nsend Menu MenuNarabe 1\nwait 0.3\nsend HideAds DisableAds");
        Assert.Equal(2, Play.Count("Loaded scene Menu"));
        Assert.Single(EngineLoop.Active<AdmobManager>());
        Assert.Equal(1, Play.Count(" Banner at Bottom"));
        Assert.Equal(1, Play.Count("/0000000000 shown"));
        Assert.True(ES2.Load<bool>("adsDisable"));
        Assert.EndsWith("hidden", Play.Output.TrimEnd());
    }
}
