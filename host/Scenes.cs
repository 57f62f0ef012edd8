// The host's scenes, in build order, each built as its scene file would lay it out.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        EngineLoop.AddScene("Title", Title);
        EngineLoop.AddScene("Menu", Menu);
        for (int i = 0; i < 9; i++)
        {
            int stage = i;
            EngineLoop.AddScene("Battle" + i, () => BattleScene.Build(stage));
        }
        EngineLoop.AddScene("Ending", Ending);
        EngineLoop.AddScene("SystemManager", TimedMode);
    }

    static void Title()
    {
        Make.MainCamera();
        GameObject title = Make.Obj("Title");
        title.AddComponent<ParticleSystem>();
        title.AddComponent<AudioSource>();
        title.AddComponent<CameraEffectController>();
        title.AddComponent<Title>();

        // The launch scene makes the one banner, which outlives every later scene.
        Make.Obj("AdmobManager").AddComponent<AdmobManager>();
    }

    static void Menu()
    {
        Make.MainCamera();
        GameObject panel = Make.Obj("Panel");
        panel.AddComponent<Image>();
        panel.AddComponent<Panel>();

        // The wallpaper is the menu's background, so it is there from the start.
        Image wallpaperImage = Make.With<Image>("Kabegami");
        Kabegami kabegami = wallpaperImage.gameObject.AddComponent<Kabegami>();
        GameObject banner = Make.Obj("KabegamiBanner", kabegami.gameObject);
        banner.transform.localScale = new Vector3(1, 0, 1);
        var sets = new Kabegami.SpriteSet[10];
        for (int i = 0; i < sets.Length; i++) sets[i] = new Kabegami.SpriteSet { sprite = new Sprite { name = "Wallpaper" + i }, str = "Wallpaper " + i };
        Make.Set(kabegami, "spriteSets", sets);
        Make.Set(kabegami, "image", wallpaperImage);
        Make.Set(kabegami, "kabegaming", banner);
        Make.Set(kabegami, "kabegamingTxt", Make.With<Text>("KabegamiText", banner));

        GameObject menu = Make.Obj("Menu");
        MenuScene menuScene = menu.AddComponent<MenuScene>();
        menu.AddComponent<CameraEffectController>();
        menu.AddComponent<AudioSource>();
        MonsterSelectScript select = menu.AddComponent<MonsterSelectScript>();

        // The sub-menus start closed; MenuNarabe opens them.
        GameObject levels = Make.Inactive(Make.Obj("LevelSelect"));
        GameObject shop = Make.Inactive(Make.Obj("Shop"));
        GameObject wallpapers = Make.Inactive(Make.Obj("Wallpapers"));
        GameObject other = Make.Inactive(Make.Obj("Other"));
        GameObject tips = Make.Inactive(Make.Obj("Tips"));
        Make.Set(menuScene, "menuChild", new[] { levels, shop, wallpapers, other, tips });

        var monsters = new GameObject[9];
        for (int i = 0; i < 9; i++)
        {
            GameObject level = Make.Obj("Level" + i, levels);
            level.AddComponent<Button>().interactable = false;
            Make.Set(level.AddComponent<AvailebleButton>(), "i", i);
            monsters[i] = Make.Obj("Monster" + i, levels);
            if (i > 0) monsters[i].SetActive(false);
        }
        Make.Set(select, "higeText", Make.With<Text>("HighTime", levels));
        Make.Set(select, "monsterSelectObj", monsters);
        Make.Set(select, "startSE", Make.With<AudioSource>("StartSE"));

        // The shop's script sits on the always-active Menu, so its Awake seeds the balance at launch.
        StoreSelct store = menu.AddComponent<StoreSelct>();
        Make.Set(store, "shojikinText", Make.With<Text>("Money", shop));
        Make.Set(store, "fireButton", Make.With<Button>("FireButton", shop));
        Make.With<Button>("HideAds", shop).gameObject.AddComponent<HideAds>();

        Make.Set(kabegami, "titleText", Make.With<Text>("WallpaperTitle", wallpapers));

        OtherSelect otherSelect = other.AddComponent<OtherSelect>();
        Make.Set(otherSelect, "pointText", Make.With<Text>("Point", other));
        Make.Set(otherSelect, "movieParmi", Closed(Make.Obj("MoviePanel", other)));
        Make.Set(otherSelect, "otherOthers", Closed(Make.Obj("OtherOthers", other)));

        Tips tipsScript = tips.AddComponent<Tips>();
        GameObject viewer = Closed(Make.Obj("TipViewer", tips));
        var tipPages = new GameObject[5];
        var tipTitles = new string[5];
        for (int i = 0; i < 5; i++)
        {
            tipPages[i] = Make.Inactive(Make.Obj("Tip" + i, viewer));
            tipTitles[i] = "Tip " + i;
        }
        Make.Set(tipsScript, "tips", tipPages);
        Make.Set(tipsScript, "parent", viewer);
        Make.Set(tipsScript, "TipsTitle", tipTitles);
        Make.Set(tipsScript, "titleText", Make.With<Text>("TipTitle", tips));

        GameObject tutorial = Make.Obj("Tutorial");
        Tutrial tutrial = tutorial.AddComponent<Tutrial>();
        GameObject tutorialPanel = Make.Obj("TutorialPanel", tutorial);
        Slider slider = Make.With<Slider>("TutorialSlider", tutorialPanel);
        slider.maxValue = 300;
        Make.Set(tutrial, "tutrial", Make.Obj("TutorialPages", tutorialPanel));
        Make.Set(tutrial, "slider", slider);
        Make.Set(tutrial, "parent", tutorialPanel);
    }

    static GameObject Closed(GameObject go)
    {
        go.transform.localScale = Vector3.zero;
        return go;
    }

    // The battle set-up whose enemy is the staff roll: slashing it skips the roll ahead.
    static void Ending()
    {
        GameObject target = BattleScene.Stage(8, 99999, "Staff Roll");
        Ending ending = target.AddComponent<Ending>();
        Make.Set(ending, "stuffRoll", Make.Obj("StuffRoll"));
        Image anten = Make.With<Image>("Anten");
        anten.color = Color.clear;
        Make.Set(ending, "anten", anten);
    }

    // The timed slash-count mode; "select" and "hige" come from PlayerPrefs.
    static void TimedMode()
    {
        Make.MainCamera();
        SystemManager manager = Make.Obj("SystemManager").AddComponent<SystemManager>();
        manager.scoreTxt = Make.With<Text>("ScoreText");
        manager.gameOverObj = Make.Inactive(Make.Obj("GameOver"));
        manager.gotxt = Make.With<Text>("GameOverText", manager.gameOverObj);
        manager.highScore = Make.With<Text>("HighScore", Make.Obj("HighScorePanel"));
        manager.lastTime = Make.With<Text>("LastTime");
        manager.timePlus = Make.With<Text>("TimePlus");
        manager.timePlus.enabled = false;
        manager.stops = Make.Inactive(Make.Obj("Stops"));
        Make.With<Button>("PlayButton", manager.stops);
        manager.creater = EngineLoop.MakePrefab(Make.Obj("Creater"));
        manager.spPar = Make.With<ParticleSystem>("SpecialPar");
        manager.spCol = Make.With<Collider>("SpecialCol");
        manager.spCol.enabled = false;
        manager.aS = Make.With<AudioSource>("SpecialSE");
        Make.With<Button>("SpecialButton");
    }
}
