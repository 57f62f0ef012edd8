/*
 * Exercises the battle scenes end to end: each test loads a stage with Play.Battle, sometimes
 * seeding saved ES2 values first, then drives it with Play.Run scripts whose newline-separated
 * commands tap, drag, right-click, send messages to named objects, report hits and wait. The tests
 * then check animator states, hp sliders, colliders, time scale, saved values and logged output.
 * One test steps EngineLoop by hand with SetMouse instead, to watch movement frame by frame. Waits
 * within a test add up on one timeline, so each expected time is the sum of the waits before it.
 */
using System.IO;
using SocialConnector;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BattleTests
{
    /// <summary>
    /// One frame at 30 frames per second; the hand-stepped test passes it to EngineLoop.Frame so
    /// each step advances time by 1/30 s.
    /// </summary>
    const float Frame = 1 / 30f;

    /// <summary>
    /// Both lookups run on every read, so after a later Play.Battle or scene reload they return the
    /// new scene's objects rather than ones found before.
    /// </summary>
    static Transform PlayerT { get { return GameObject.Find("Player").transform; } }
    static Enemy TheEnemy { get { return Play.Get<Enemy>("Enemy"); } }

    // Releases the attack lock the way an attack animation does, with its slash event.
    static void EndAttack()
    {
        Play.Run("send Player FuncAttack 0\nwait 0.3");
    }

    /// <summary>
    /// Each row is a gesture script and the player state it must end in: a tap, a 1.5 s hold in
    /// place, 100 px up or down, 300 px down, and 100 or 360 px to the right; y grows upward on
    /// screen, so 460 above 360 is an upward drag.
    /// </summary>
    [Theory]
    [InlineData("tap 100 100", "ShortN0")]
    [InlineData("drag 640 360 640 360 1.5", "HardN")]
    [InlineData("drag 640 360 640 460 0.2", "ShortUp")]
    [InlineData("drag 640 360 640 260 0.2", "ShortDown")]
    [InlineData("drag 640 360 640 60 0.3", "LongDown")]
    [InlineData("drag 640 360 740 360 0.2", "ShortHor")]
    [InlineData("drag 640 360 1000 360 0.5", "LongHor")]
    public void DragsPickTheAttack(string drag, string attack)
    {
        Play.Battle(1);
        Play.Run(drag);
        Assert.True(Play.InState("Player", attack));
    }

    [Fact]
    public void LongSidewaysDragsWalkOrRunAndSteepUpwardDragsGuard()
    {
        Play.Battle(1);
        // A 360 px drag held for 0.8 s moves the player while it lasts, so x ends past -2, yet the
        // state it ends in is still LongHor.
        Play.Run("drag 640 360 1000 360 0.8");
        Assert.True(PlayerT.position.x > -2);
        Assert.True(Play.InState("Player", "LongHor"));
        EndAttack();

        float x = PlayerT.position.x;
        // The button goes down at the center and stays down while later frames move the pointer,
        // so Walk, Run and Guard are chosen from where the held pointer is on each frame.
        EngineLoop.SetMouse(new Vector3(640, 360), true, false);
        EngineLoop.Frame(Frame);
        EngineLoop.SetMouse(new Vector3(800, 380), true, false);
        EngineLoop.Frame(Frame);
        Assert.True(Play.InState("Player", "Walk"));
        // A 160 px sideways offset walks 0.05 in one 1/30 s frame, 1.5 units per second; at 360 px
        // the next frame adds 0.2 more, 6 per second, for the 0.25 total.
        Assert.Equal(x + 0.05f, PlayerT.position.x, 3);
        EngineLoop.SetMouse(new Vector3(1000, 380), true, false);
        EngineLoop.Frame(Frame);
        Assert.True(Play.InState("Player", "Run"));
        Assert.Equal(x + 0.25f, PlayerT.position.x, 3);
        // 60 px right and 300 px up is steep enough to guard; the Guard object exists only while
        // the button is held, and letting go at that spot ends in LongUp.
        EngineLoop.SetMouse(new Vector3(700, 660), true, false);
        EngineLoop.Frame(Frame);
        Assert.True(Play.InState("Player", "Guard"));
        Assert.NotNull(GameObject.Find("Guard"));
        EngineLoop.SetMouse(new Vector3(700, 660), false, false);
        EngineLoop.Frame(Frame);
        Assert.Null(GameObject.Find("Guard"));
        Assert.True(Play.InState("Player", "LongUp"));
    }

    [Fact]
    public void AttackEventsOpenHitboxesDashRiseFallAndFireShots()
    {
        Play.Battle(1);
        Collider slash = Play.Get<Collider>("Slashes/3");
        // The slash collider opens on the FuncAttack event and has closed again within 0.15 s.
        Play.Run("drag 640 360 740 360 0.2\nsend Player FuncAttack 3");
        Assert.True(slash.enabled);
        Assert.True(Play.Get<Player>("Player").attacking);
        Play.Run("wait 0.15");
        Assert.False(slash.enabled);

        // FuncHor sets muteki and shows MutekiImage; 0.35 s later the player stands at x 2 with
        // muteki off again.
        Play.Run("send Player FuncHor 3");
        Assert.True(Play.Get<Player>("Player").muteki);
        Assert.NotNull(GameObject.Find("MutekiImage"));
        Play.Run("wait 0.35");
        Assert.Equal(2f, PlayerT.position.x, 2);
        Assert.False(Play.Get<Player>("Player").muteki);

        // The first FuncHardUp event lifts the player to y 3 within 0.35 s and the second brings
        // it back to y 0 within 0.55 s.
        Play.Run("send Player FuncHardUp 0\nwait 0.35");
        Assert.Equal(3f, PlayerT.position.y, 3);
        Play.Run("send Player FuncHardUp 1\nwait 0.55");
        Assert.Equal(0f, PlayerT.position.y, 3);

        // The shot is cloned at y 1, passes x 2.5 within 0.2 s and is gone 0.6 s after it spawned.
        Play.Run("send Player FuncShortDown");
        Transform shot = GameObject.Find("ShortDownShot(Clone)").transform;
        Assert.Equal(1f, shot.position.y, 3);
        Play.Run("wait 0.2");
        Assert.True(shot.position.x > 2.5f);
        Play.Run("wait 0.4");
        Assert.Null(GameObject.Find("ShortDownShot(Clone)"));
    }

    [Fact]
    public void SlashDamageScalesWithTheGearAndShowsOnScreen()
    {
        Play.Battle(1);
        Rigidbody2D gear = Play.Get<Rigidbody2D>("Gear");
        Play.Run("send Player FuncAttack 3");
        // The spin is set to a known 500 after the attack event so the gain can be checked: 10 /
        // 200 / 0.1 = 0.5, times 57.29578 (degrees per radian) adds 28.65, for 528.65.
        gear.angularVelocity = 500;
        Play.Run("hit Enemy Slashes/3");
        Assert.Equal(285f, TheEnemy.hp, 3);
        Assert.Equal(285f, Play.Get<Slider>("EnemyUI").value, 3);
        Assert.Equal(500 + 10 / 200f / 0.1f * 57.29578f, gear.angularVelocity, 2);
        Assert.Contains(EngineLoop.Active<Text>(), t => t.text == "15");
        Assert.Contains(EngineLoop.Active<ParticleSystem>(), p => p.isPlaying && p.name == "HitEffect(Clone)");
        // About one frame after the hit the camera is off its rest point (0, 0, -10) and 0.6 s
        // later it is back; comparing ToString strings compares the positions rounded to two
        // decimals, not exactly.
        Play.Run("wait 0.034");
        Assert.NotEqual(new Vector3(0, 0, -10).ToString(), Camera.main.transform.position.ToString());
        Play.Run("wait 0.6");
        Assert.Equal(new Vector3(0, 0, -10).ToString(), Camera.main.transform.position.ToString());
    }

    [Fact]
    public void OnlyAParrySlashInAParryWindowDownsTheEnemy()
    {
        Play.Battle(1);
        // During the window opened by BeParryable, the ordinary slash 3 leaves the enemy standing
        // and the Parryable marker up, while slash 15 downs it.
        Play.Run("send Enemy BeParryable\nsend Player FuncAttack 3\nhit Enemy Slashes/3");
        Assert.False(Play.InState("Enemy", "Downed"));
        Assert.NotNull(GameObject.Find("Enemy/Parryable"));

        Play.Run("send Player FuncAttack 15\nhit Enemy Slashes/15");
        Assert.True(Play.InState("Enemy", "Downed"));
        // The down halves time scale and turns on the camera filter component; both are back to
        // normal within 2.1 s.
        Assert.Equal(0.5f, Time.timeScale);
        Assert.True(Play.Get<CameraFilterPack_3D_Inverse>("Main Camera").enabled);
        Assert.Null(GameObject.Find("Enemy/Parryable"));
        Play.Run("wait 2.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Play.Get<CameraFilterPack_3D_Inverse>("Main Camera").enabled);
    }

    [Fact]
    public void AtZeroHpHitStopThenDeathThenTheResult()
    {
        Play.Battle(1);
        // With 10 hp the slash is lethal: both animators freeze at speed 0 and the enemy collider
        // closes; within 2.1 s image.png has been written, the enemy animator runs again in Die,
        // and Result is still absent.
        TheEnemy.hp = 10;
        Play.Run("wait 1\nsend Player FuncAttack 3\nhit Enemy Slashes/3");
        Assert.Equal(0f, Play.Get<Animator>("Player").speed);
        Assert.Equal(0f, Play.Get<Animator>("Enemy").speed);
        Assert.False(Play.Get<Collider>("Enemy").enabled);
        Play.Run("wait 2.1");
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "image.png")));
        Assert.Equal(1f, Play.Get<Animator>("Enemy").speed);
        Assert.True(Play.InState("Enemy", "Die"));
        Assert.Null(GameObject.Find("Result"));
        // After 3.5 s more, NowText reads 0:6 and EnemyUI is gone.
        Play.Run("wait 3.5");
        Assert.Equal("0:6", Play.Get<Text>("NowText").text);
        Assert.Null(GameObject.Find("EnemyUI"));
    }

    /// <summary>
    /// Per stage: the states a random change may pick, an attack message, the hitbox it opens under
    /// Enemy/Attacks, and a move message, null where no move is checked.
    /// </summary>
    [Theory]
    [InlineData(1, "Breath,Walk,Tail", "Tail", "tail", null)]
    [InlineData(2, "Feed,Walk,Fly,Biim", "Biim", "biim", "Fly")]
    [InlineData(3, "TrypleAttack,Rolling,DoubleAttack,WalkingAttack,Cross,Walk", "TrypleAtk", "trypleAtk", "Rolling")]
    [InlineData(4, "0Bite,1Craw,2Breath,3Walk,4Tail,5Run,6Fly,7FlyBreath", "Craw", "craw", "Run")]
    [InlineData(5, "Chop,Swing,Spin,Heavy,Jump,Doku,Run", "Chop", "chop", "JumpStart")]
    [InlineData(6, "Bite,Claw,Run,Fly,Breath,Roar,Walk,FlyMove", "Claw", "claw", "FlyReady")]
    [InlineData(7, "Bite,Claw,Fly,Breath,Wing,Stump,Shot,Walk", "Wing", "wing", "ShotStart")]
    [InlineData(8, "Bite,Claw,Run,Fly,Biim,Awake,Walk", "Bite", "bite", "Tackle")]
    public void EnemiesTurnPickAttacksOpenAndCloseHitboxesAndMove(int stage, string states, string attack, string hitbox, string move)
    {
        Play.Battle(stage);
        Transform enemy = GameObject.Find("Enemy").transform;
        // Euler(0, 90, 0) turns forward from +z to +x; after Waiting, 1.1 s must be enough for the
        // enemy to face -x, with forward.x below -0.99.
        enemy.rotation = Quaternion.Euler(0, 90, 0);
        Play.Run("send Enemy Waiting\nwait 1.1");
        Assert.True(enemy.forward.x < -0.99f);

        Play.Run("send Enemy AnimRandomChange");
        Assert.Contains(states.Split(','), s => Play.InState("Enemy", s));

        Collider col = Play.Get<Collider>("Enemy/Attacks/" + hitbox);
        // The attack message opens its hitbox and ColDestroy closes it again.
        Play.Run("send Enemy " + attack);
        Assert.True(col.enabled);
        Play.Run("send Enemy ColDestroy");
        Assert.False(col.enabled);

        if (move != null)
        {
            float x = enemy.position.x;
            Play.Run("send Enemy " + move + "\nwait 1");
            // The move must carry the enemy more than 0.5 along x within 1 s.
            Assert.True(System.Math.Abs(enemy.position.x - x) > 0.5f);
        }
    }

    [Fact]
    public void ADragonKilledInTheAirStaysDeadAfterItLands()
    {
        Play.Battle(4);
        // First case: the kill lands 1 s into a second Fly sent 6.3 s after the first; second
        // case: random changes repeat until 7FlyBreath comes up and the kill lands 0.5 s into it.
        // Either way Die must still hold after Kill's 5.6 s wait.
        Play.Run("send Enemy Fly\nwait 6.3\nsend Enemy Fly\nwait 1");
        Kill();
        Assert.True(Play.InState("Enemy", "Die"));

        Play.Battle(4);
        while (!Play.InState("Enemy", "7FlyBreath")) Play.Run("send Enemy AnimRandomChange");
        Play.Run("wait 0.5");
        Kill();
        Assert.True(Play.InState("Enemy", "Die"));
    }

    [Fact]
    public void DragonGodUnderAThousandHpPlaysFinal()
    {
        Play.Battle(8);
        // Below 1000 hp the next random pick is Final.
        TheEnemy.hp = 900;
        Play.Run("send Enemy AnimRandomChange");
        Assert.True(Play.InState("Enemy", "Final"));
        Collider finalCol = Play.Get<Collider>("FinalCol");
        // The enemy collider switches off between 9.9 and 10.1 s after Final starts, by which time
        // FinalCol is on and FinalPanel is fully white.
        Play.Run("send Enemy Final\nwait 9.9");
        Assert.True(Play.Get<Collider>("Enemy").enabled);
        Play.Run("wait 0.2");
        Assert.False(Play.Get<Collider>("Enemy").enabled);
        Assert.True(finalCol.enabled);
        Assert.Equal(Color.white, Play.Get<Image>("FinalPanel").color);
    }

    [Fact]
    public void DragonGodHazardsPulseAndSwitchThemselvesOff()
    {
        Play.Battle(8);
        DragonGod god = Play.Get<DragonGod>("Enemy");
        // ClawBall moves left of x 3 within 0.5 s, and a slash hit removes it.
        Play.Run("send Enemy Claw");
        Transform ball = GameObject.Find("ClawBall").transform;
        Play.Run("wait 0.5");
        Assert.True(ball.position.x < 3);
        Play.Run("send Player FuncAttack 3\nhit ClawBall Slashes/3");
        Assert.Null(GameObject.Find("ClawBall"));

        // Play.Field reads the enemy's spark, thunder and tornade fields by name so all three
        // hazards can be switched on together.
        GameObject spark = Play.Field<GameObject>(god, "spark");
        GameObject thunder = Play.Field<GameObject>(god, "thunder");
        GameObject tornade = Play.Field<GameObject>(god, "tornade");
        foreach (GameObject hazard in new[] { spark, thunder, tornade }) hazard.SetActive(true);
        Slider hp = Play.Get<Slider>("PlayerUI");
        // 0.3 s after switch-on neither collider is open, so both hits report no contact and hp
        // stays 100; by 1.05 s both are open, the thunder hit takes 10, and the thunder sits at
        // the player's x.
        Play.Run("wait 0.3\nhit Player Spark\nhit Player Thunder");
        Assert.Equal(2, Play.Count("no contact: Player "));
        Assert.Equal(100f, hp.value);
        Play.Run("wait 0.75");
        Assert.True(spark.GetComponent<Collider>().enabled);
        Assert.True(thunder.GetComponent<Collider>().enabled);
        Play.Run("hit Player Thunder");
        Assert.Equal(90f, hp.value);
        Assert.Equal(PlayerT.position.x, thunder.transform.position.x);
        // Counted from switch-on: spark is off by 6.15 s, thunder by 7.65 s with tornade still on,
        // and tornade by 11.15 s.
        Play.Run("wait 5.1");
        Assert.False(spark.activeSelf);
        Assert.False(spark.GetComponent<Collider>().enabled);
        Play.Run("wait 1.5");
        Assert.False(thunder.activeSelf);
        Assert.True(tornade.activeSelf);
        Play.Run("wait 3.5");
        Assert.False(tornade.activeSelf);
    }

    [Fact]
    public void UnkaAndDemonHazardsRunOutByThemselves()
    {
        Play.Battle(7);
        // The three hazards start together; UnkaShot crosses left of x 0 within 1 s and is gone by
        // 2.1 s, UnkaBarriar and UnkaMeteo by 5.1 s.
        Play.Run("send Enemy Stump\nsend Enemy FlyMeteo\nsend Enemy Shot");
        Assert.NotNull(GameObject.Find("UnkaBarriar"));
        Assert.NotNull(GameObject.Find("UnkaMeteo"));
        Transform shot = GameObject.Find("UnkaShot").transform;
        Play.Run("wait 1");
        Assert.True(shot.position.x < 0);
        Play.Run("wait 1.1");
        Assert.Null(GameObject.Find("UnkaShot"));
        Play.Run("wait 3");
        Assert.Null(GameObject.Find("UnkaBarriar"));
        Assert.Null(GameObject.Find("UnkaMeteo"));

        Play.Battle(5);
        // Doku spawns a clone at y 2.5 that crosses left of x 0 within 1.5 s and is gone by 3.1 s.
        Play.Run("send Enemy Doku");
        Transform doku = GameObject.Find("Doku(Clone)").transform;
        Assert.Equal(2.5f, doku.position.y, 3);
        Play.Run("wait 1.5");
        Assert.True(doku.position.x < 0);
        Play.Run("wait 1.6");
        Assert.Null(GameObject.Find("Doku(Clone)"));
    }

    [Fact]
    public void EnemyHitboxesHurtGuardingTakesAFifthAndZeroHpIsGameOver()
    {
        Play.Battle(1);
        Slider hp = Play.Get<Slider>("PlayerUI");
        // The breath hit takes 10 and the breath hitbox is closed after that one hit; 0.35 s later
        // the player stands at x -4 and DamagedPanel is gone.
        Play.Run("send Enemy Breath\nhit Player Enemy/Attacks/breath");
        Assert.Equal(90f, hp.value);
        Assert.False(Play.Get<Collider>("Enemy/Attacks/breath").enabled);
        Assert.NotNull(GameObject.Find("DamagedPanel"));
        Play.Run("wait 0.35");
        Assert.Equal(-4f, PlayerT.position.x, 3);
        Assert.Null(GameObject.Find("DamagedPanel"));

        // A steep upward drag from (640, 300) to (660, 560), kept down by hold until release,
        // guards through the tail hit, which costs only 2 against the breath's 10 above.
        Play.Run("drag 640 300 660 560 0.3 hold\nsend Enemy Tail\nhit Player Enemy/Attacks/tail\nrelease");
        Assert.Equal(88f, hp.value);

        // From 5 hp the next breath reaches 0: time slows to 0.5, and GameOver appears only after
        // 1.3 s more, with time stopped at 0.
        hp.value = 5;
        Play.Run("wait 0.5\nsend Enemy Breath\nhit Player Enemy/Attacks/breath\nwait 0.4");
        Assert.Equal(0f, hp.value);
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Null(GameObject.Find("GameOver"));
        Play.Run("wait 1.3");
        Assert.NotNull(GameObject.Find("GameOver"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void PauseWaitsForTheTransitionAndPlayHomeRestartLeaveIt()
    {
        Play.Battle(1);
        // A right-click at the very start does not pause; 3 s in it does, setting time scale to 0
        // and showing PauseCanvas.
        Play.Run("rclick");
        Assert.Equal(1f, Time.timeScale);
        Play.Run("wait 3\nrclick");
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(GameObject.Find("PauseCanvas"));
        Play.Run("send System Play");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(GameObject.Find("PauseCanvas"));

        // Restart from the pause logs a second Battle1 load within 2.1 s; Home then loads Menu.
        Play.Run("rclick\nsend System Restart\nwait 2.1");
        Assert.Equal(2, Play.Count("Loaded scene Battle1"));
        Play.Run("send System Home\nwait 2.1");
        Assert.Contains("Loaded scene Menu", Play.Output);
    }

    [Fact]
    public void BoughtHealsHealAndRunOutAndBoughtFireBurnsHarder()
    {
        // The setup action seeds two bought heals and fire.
        Play.Battle(1, () => { ES2.Save(2, "heal"); ES2.Save(true, "fire"); });
        Button heal = Play.Get<Button>("HealButton");
        Assert.True(heal.interactable);
        Assert.Equal("残り 2", Play.Get<Text>("HealText").text);
        Slider hp = Play.Get<Slider>("PlayerUI");
        hp.value = 50;
        // The first Heal adds 30 (50 to 80) and leaves one saved heal; the second stops at 100
        // rather than 110 and, with none left, turns the button off.
        Play.Run("send System Heal");
        Assert.Equal(80f, hp.value);
        Assert.Equal(1, ES2.Load<int>("heal"));
        Play.Run("send System Heal");
        Assert.Equal(100f, hp.value);
        Assert.False(heal.interactable);

        // With fire bought, FlameEffect plays, Fire is present, and the slash that leaves 285
        // without fire leaves the enemy at 288 here.
        Assert.True(Play.Get<ParticleSystem>("FlameEffect").isPlaying);
        Assert.NotNull(GameObject.Find("Fire"));
        Play.Run("send Player FuncAttack 3\nhit Enemy Slashes/3");
        Assert.Equal(288f, TheEnemy.hp, 3);
    }

    [Fact]
    public void SpecialGaugeFillsIn600FramesAndSpecialPulsesItsHitbox()
    {
        Play.Battle(1);
        Button sp = Play.Get<Button>("SpecialButton");
        // The special button turns on between 19.5 and 19.8 s of waiting, with the Gear effect
        // playing.
        Play.Run("wait 19.5");
        Assert.False(sp.interactable);
        Play.Run("wait 0.3");
        Assert.True(sp.interactable);
        Assert.True(Play.Get<ParticleSystem>("Gear").isPlaying);

        Play.Run("send System Special");
        Assert.False(sp.interactable);
        Assert.True(Play.Get<Player>("Player").muteki);
        // Special sets muteki, and its first hit leaves the enemy at 295.
        Play.Run("hit Enemy Special");
        Assert.Equal(295f, TheEnemy.hp, 3);
        Collider special = Play.Get<Collider>("Special");
        // Over 60 steps of 0.034 s, about 2.04 s, a pulse counts each time the collider is open
        // before a step and closed after it; 16 are expected, then muteki ends and SpecialGage
        // reads 60.
        int pulses = 0;
        for (int i = 0; i < 60; i++)
        {
            bool on = special.enabled;
            Play.Run("wait 0.034");
            if (on && !special.enabled) pulses++;
        }
        Assert.Equal(16, pulses);
        Assert.False(Play.Get<Player>("Player").muteki);
        Assert.Equal(60f, Play.Get<Slider>("SpecialGage").value);
    }

    /// <summary>
    /// Sets 1 hp, lands a lethal slash, then waits 5.6 s, the 2.1 s plus 3.5 s the zero-hp test
    /// needs to reach the result, so callers can check saves, texts and states afterwards.
    /// </summary>
    static void Kill()
    {
        TheEnemy.hp = 1;
        Play.Run("send Player FuncAttack 3\nhit Enemy Slashes/3\nwait 5.6");
    }

    [Fact]
    public void AClearSavesProgressUsesFireKeepsTheBestTimeAndCountsAds()
    {
        // Clearing stage 3 with clear 1 saved raises clear and kabegaming to 3, uses up fire, and
        // stores 0 min 5 s as a new best.
        Play.Battle(3, () => { ES2.Save(1, "clear"); ES2.Save(true, "fire"); });
        Kill();
        Assert.Equal(3, ES2.Load<int>("clear"));
        Assert.Equal(3, ES2.Load<int>("kabegaming"));
        Assert.False(ES2.Load<bool>("fire"));
        Assert.Equal("New Record!", Play.Get<Text>("HighText").text);
        Assert.Equal(0, ES2.Load<int>("3highMin"));
        Assert.Equal(5, ES2.Load<int>("3highSec"));
        // Restart from the result counts one ad and reloads Battle3; a second clear after
        // BePlayable shows the kept best 0:5 and leaves clear at 3, and Home counts a second ad.
        Play.Run("send Score Restart\nwait 1.6");
        Assert.Equal(1, ES2.Load<int>("ads"));
        Assert.Equal(2, Play.Count("Loaded scene Battle3"));

        Play.Run("send Enemy BePlayable");
        Kill();
        Assert.Equal("0:5", Play.Get<Text>("HighText").text);
        Assert.Equal(3, ES2.Load<int>("clear"));
        Play.Run("send Score Home\nwait 1.6");
        Assert.Equal(2, ES2.Load<int>("ads"));
        Assert.Contains("Loaded scene Menu", Play.Output);

        Play.Battle(8);
        Kill();
        // After the stage 8 kill, Ending loads between 7.4 and 7.6 s later, 13.0 to 13.2 s after
        // the slash once Kill's 5.6 s is added.
        Play.Run("wait 7.4");
        Assert.DoesNotContain("Loaded scene Ending", Play.Output);
        Play.Run("wait 0.2");
        Assert.Contains("Loaded scene Ending", Play.Output);
    }

    [Fact]
    public void BattleAndResultSharesReachTheShareSheet()
    {
        Play.Battle(1);
        string image = Path.Combine(Application.persistentDataPath, "image.png");
        // Share writes image.png and logs its caption with a link and the image path, separated by
        // |, and no ScshoCam is left afterwards.
        Play.Run("send System Share\nwait 0.2");
        Assert.Contains("Share: 戦闘中！", Play.Output);
        Assert.Contains(" | https://", Play.Output);
        Assert.Contains(" | " + image, Play.Output);
        Assert.True(File.Exists(image));
        Assert.Null(GameObject.Find("ScshoCam"));

        Play.Run("send Score Share\nwait 0.1");
        Assert.Contains("Share: Mini Dragon撃破！", Play.Output);
    }

    [Fact]
    public void EveryThirdMovReadyShowsTheVideoUnlessAdsAreDisabled()
    {
        // Only the third MovReady logs an ad, of rewardedVideo; once adsDisable is saved, three
        // more leave the count at 1.
        Play.Battle(1);
        Play.Run("send Player MovReady\nsend Player MovReady");
        Assert.Equal(0, Play.Count("Ad shown"));
        Play.Run("send Player MovReady");
        Assert.Equal(1, Play.Count("Ad shown: rewardedVideo"));

        ES2.Save(true, "adsDisable");
        Play.Run("send Player MovReady\nsend Player MovReady\nsend Player MovReady");
        Assert.Equal(1, Play.Count("Ad shown"));
    }
}
