// The battle scenes Battle0..Battle8: the player, the gear, the system object, the UI the scripts
// look up, and the stage's enemy with its attack script, hitboxes and hazards.
using UnityEngine;
using UnityEngine.UI;
using SocialConnector;

public static class BattleScene
{
    static readonly float[] hp = { 100, 300, 400, 600, 800, 1000, 1200, 1500, 3000 };
    static readonly string[] enemyNames = { "Bamboo", "Mini Dragon", "Mini Meca", "Hunter", "Dragon", "Demon", "Purple", "Unka", "Dragon God" };

    public static void Build(int stage)
    {
        GameObject enemy = Stage(stage, hp[stage], enemyNames[stage]);
        switch (stage)
        {
            case 1:
                MiniDragon miniDragon = enemy.AddComponent<MiniDragon>();
                Make.Set(miniDragon, "breathPs", Particle("BreathPs", enemy));
                Make.Set(miniDragon, "roar", Particle("Roar", enemy));
                Attacks(enemy, "breath", "tail");
                break;
            case 2:
                Make.Set(enemy.AddComponent<MiniMeca>(), "breathPs", Particle("BreathPs", enemy));
                Attacks(enemy, "feed", "fly", "biim");
                break;
            case 3:
                Hunter hunter = enemy.AddComponent<Hunter>();
                Make.Set(hunter, "breathPs", Particle("BreathPs", enemy));
                Make.Set(hunter, "roar", Particle("Roar", enemy));
                Attacks(enemy, "trypleAtk", "rolling", "doubleAtk", "walkingAtk", "cross");
                break;
            case 4:
                Dragon dragon = enemy.AddComponent<Dragon>();
                Make.Set(dragon, "breathPs", Particle("BreathPs", enemy));
                Make.Set(dragon, "flyBreathPs", Particle("FlyBreathPs", enemy));
                Make.Set(dragon, "roar", Particle("Roar", enemy));
                Make.Set(dragon, "roarAudio", Make.With<AudioSource>("RoarAudio", enemy));
                Make.Set(dragon, "breathAudio", Make.With<AudioSource>("BreathAudio", enemy));
                Attacks(enemy, "bite", "craw", "breath", "tail", "tackle", "press", "flyBreath");
                break;
            case 5:
                GameObject doku = EngineLoop.MakePrefab(Hazard("Doku"));
                Make.Set(enemy.AddComponent<Demon>(), "dokuObj", doku);
                Attacks(enemy, "chop", "swing", "spin", "heavy", "jump");
                break;
            case 6:
                Purple purple = enemy.AddComponent<Purple>();
                Make.Set(purple, "roarPs", Particle("RoarPs", enemy));
                Make.Set(purple, "breathPs", Particle("BreathPs", enemy));
                Make.Set(purple, "flyBreathPs", Particle("FlyBreathPs", enemy));
                Attacks(enemy, "bite", "claw", "breath", "fly", "roar");
                break;
            case 7:
                Unka unka = enemy.AddComponent<Unka>();
                Make.Set(unka, "breathPs", Particle("BreathPs", enemy));
                Make.Set(unka, "shot", Make.Inactive(Hazard("UnkaShot")));
                GameObject meteo = Hazard("UnkaMeteo");
                meteo.AddComponent<UnkaMeteo>();
                Make.Set(unka, "meteo", Make.Inactive(meteo));
                GameObject barriar = Hazard("UnkaBarriar");
                barriar.AddComponent<UnkaBarriar>();
                Make.Set(unka, "barriar", Make.Inactive(barriar));
                Attacks(enemy, "bite", "claw", "breath", "wing", "stump");
                break;
            case 8:
                DragonGod god = enemy.AddComponent<DragonGod>();
                foreach (string ps in new[] { "biimPs", "clawPs", "bitePs", "tacklePs", "flyPs", "finalPs" }) Make.Set(god, ps, Particle(ps, enemy));
                Make.Set(god, "roarPs", new[] { Particle("RoarPs0", enemy), Particle("RoarPs1", enemy), Particle("RoarPs2", enemy) });
                GameObject clawBall = Hazard("ClawBall");
                clawBall.AddComponent<ClawBall>().speed = 0.2f;
                Make.Set(god, "clawBall", Make.Inactive(clawBall));
                GameObject spark = Hazard("Spark");
                spark.AddComponent<Spark>();
                spark.GetComponent<Collider>().enabled = false;
                Make.Set(god, "spark", Make.Inactive(spark));
                GameObject thunder = Hazard("Thunder");
                thunder.AddComponent<ParticleSystem>();
                thunder.AddComponent<Thunder>();
                thunder.GetComponent<Collider>().enabled = false;
                Make.Set(god, "thunder", Make.Inactive(thunder));
                GameObject tornade = Hazard("Tornade");
                tornade.AddComponent<Tornade>();
                tornade.GetComponent<Collider>().enabled = false;
                Make.Set(god, "tornade", Make.Inactive(tornade));
                Image finalPanel = Make.With<Image>("FinalPanel");
                finalPanel.color = Color.clear;
                Make.Set(god, "finalPanel", finalPanel);
                Collider finalCol = Hazard("FinalCol").GetComponent<Collider>();
                finalCol.enabled = false;
                Make.Set(god, "finalCol", finalCol);
                Attacks(enemy, "bite", "claw", "biim", "tackle", "fly");
                break;
        }
    }

    /// <summary>The battle set-up without an attack script; gives the enemy.</summary>
    public static GameObject Stage(int stage, float enemyHp, string enemyName)
    {
        GameObject cam = Make.MainCamera();
        cam.AddComponent<CameraFilterPack_3D_Inverse>().enabled = false;

        GameObject gearObj = Make.Obj("Gear", null, "Gear");
        Rigidbody2D gearRb = gearObj.AddComponent<Rigidbody2D>();
        gearRb.angularDrag = 1;
        gearRb.inertia = 0.1f;
        gearObj.AddComponent<ParticleSystem>();

        Make.With<Slider>("PlayerUI").transform.localScale = new Vector3(1, 0, 1);
        Make.With<Slider>("EnemyUI").transform.localScale = new Vector3(1, 0, 1);
        Make.With<Text>("EnemyName");
        Make.Obj("DamageValue");
        Make.With<Image>("DamagedPanel");
        Make.Obj("Guard");
        Make.With<AudioSource>("ParrySE");
        Make.With<ParticleSystem>("SpecialBurstPar");
        Make.With<Slider>("SpecialGage").maxValue = 600;
        Make.With<TrailRenderer>("horTr").enabled = false;
        Make.With<Camera>("ScshoCam");
        Make.With<Camera>("ScshoCam2");
        GameObject assist = Make.Obj("Assist", null, "Assist");
        foreach (string part in new[] { "left", "right", "up", "down", "centorRing", "charge" }) Make.With<Image>(part, assist);

        GameObject scoreObj = Make.Obj("Score");
        Score score = scoreObj.AddComponent<Score>();
        GameObject result = Make.Inactive(Make.Obj("Result", scoreObj));
        Make.Set(score, "highText", Make.With<Text>("HighText", result));
        Make.Set(score, "nowText", Make.With<Text>("NowText", result));
        Make.Set(score, "monNameText", Make.With<Text>("MonsterName", result));
        Make.Set(score, "child", result);
        Make.Set(score, "stageInt", stage);

        Player player = PlayerObject();

        GameObject system = Make.Obj("System", null, "System");
        system.AddComponent<HitStop>();
        system.AddComponent<CameraControll>();
        system.AddComponent<Gear>().rb2D = gearRb;
        system.AddComponent<CameraEffectController>();
        Pause pause = system.AddComponent<Pause>();
        GameObject pauseCanvas = Make.Inactive(Make.Obj("PauseCanvas"));
        foreach (string b in new[] { "PlayButton", "HomeButton", "RestartButton", "ShareButton" }) Make.With<Button>(b, pauseCanvas);
        Make.Set(pause, "pauseCanvas", pauseCanvas);
        GameObject special = Make.Obj("Special", player.gameObject, "Slash");
        Make.Set(pause, "specialPar", special.AddComponent<ParticleSystem>());
        Collider specialCol = special.AddComponent<Collider>();
        specialCol.enabled = false;
        special.AddComponent<Slash>().damage = 5;
        Make.Set(pause, "specialCol", specialCol);
        Button healButton = Make.With<Button>("HealButton");
        healButton.interactable = false;
        Make.Set(pause, "healButton", healButton);
        Button spButton = Make.With<Button>("SpecialButton");
        spButton.interactable = false;
        Make.Set(pause, "spButton", spButton);
        Make.Set(pause, "healTxt", Make.With<Text>("HealText"));
        Make.Set(pause, "color", new[] { new Color(1, 0.5f, 0, 1), new Color(0, 0.5f, 1, 1), new Color(1, 0, 1, 1) });

        GameObject enemy = Make.Obj("Enemy", null, "Enemy");
        enemy.transform.position = new Vector3(3, 0, 0);
        enemy.transform.rotation = Quaternion.Euler(0, -90, 0);
        Enemy e = enemy.AddComponent<Enemy>();
        e.hp = enemyHp;
        e.enemyName = enemyName;
        enemy.AddComponent<Bamboo>();
        enemy.AddComponent<Animator>();
        enemy.AddComponent<Collider>();
        enemy.AddComponent<AudioSource>();
        Make.Obj("Parryable", enemy).AddComponent<ParticleSystem>();
        return enemy;
    }

    static Player PlayerObject()
    {
        GameObject go = Make.Obj("Player", null, "Player");
        go.transform.position = new Vector3(-3, 0, 0);
        go.transform.rotation = Quaternion.Euler(0, 90, 0);
        Player player = go.AddComponent<Player>();
        go.AddComponent<Animator>();
        go.AddComponent<Rigidbody>();
        go.AddComponent<LineRenderer>().enabled = false;
        go.AddComponent<Collider>();

        // Slash 1 is a multi-hit one; slash 15 can parry.
        GameObject slashes = Make.Obj("Slashes", go);
        for (int i = 0; i < 16; i++)
        {
            GameObject s = Make.Obj(i.ToString(), slashes, "Slash");
            s.transform.localPosition = new Vector3(0, 1, 1);
            Slash slash = s.AddComponent<Slash>();
            s.AddComponent<ParticleSystem>();
            s.AddComponent<Collider>().enabled = false;
            slash.damage = 10;
            slash.tadan = i == 1;
            slash.jizoku = i == 1 ? 0.3f : 0.1f;
            slash.zentaiFrame = 0.2f;
            slash.parry = i == 15;
            Make.Set(slash, "horDistance", 5f);
            Make.Set(slash, "horMoveTime", 0.3f);
            Make.Set(slash, "horMutekiTime", 0.3f);
        }
        foreach (string par in new[] { "ChargingPar", "ChargeFinishPar", "GameOverPar" }) Particle(par, go);
        GameObject audios = Make.Obj("Audios", go);
        foreach (string a in new[] { "suburi", "damage", "charging", "chargeEnd", "guard", "gameover" }) Make.With<AudioSource>(a, audios);

        GameObject sword = Make.Obj("Sword", go);
        sword.AddComponent<MeleeWeaponTrail>()._colors = new Color[2];
        Make.Obj("Blade", sword).transform.localPosition = new Vector3(0, 1, 1.5f);
        Make.Set(Make.With<HitFire>("HitFire", sword), "fire", Make.Inactive(Make.Obj("Fire", sword)));

        Make.Set(player, "color", new[] { Color.white, Color.black });
        Make.Set(player, "chargeTimePub", 30);
        player.shortDownShot = Shot("ShortDownShot", 0.5f);
        player.LongDownShot = Shot("LongDownShot", 1.5f);
        Make.Set(player, "gameOver", Make.Inactive(Make.Obj("GameOver")));
        Make.Set(player, "flameEffect", Particle("FlameEffect", go));
        player.mutekiImage = Make.Inactive(Make.With<Image>("MutekiImage").gameObject);
        return player;
    }

    // A pooled shot prefab; its Slash gives the damage the enemy takes from it.
    static GameObject Shot(string name, float lifeTime)
    {
        GameObject go = EngineLoop.MakePrefab(Make.Obj(name, null, "Slash"));
        Shot shot = go.AddComponent<Shot>();
        shot.lifeTime = lifeTime;
        shot.speed = 0.3f;
        shot.tadan = 0.1f;
        go.AddComponent<Collider>();
        go.AddComponent<ParticleSystem>();
        go.AddComponent<Slash>().damage = 5;
        return go;
    }

    static ParticleSystem Particle(string name, GameObject parent)
    {
        return Make.With<ParticleSystem>(name, parent);
    }

    // An enemy hitbox: off until its attack event opens it.
    static void Attacks(GameObject enemy, params string[] names)
    {
        GameObject attacks = Make.Obj("Attacks", enemy);
        foreach (string n in names) Hazard(n, attacks).GetComponent<Collider>().enabled = false;
    }

    static GameObject Hazard(string name, GameObject parent = null)
    {
        GameObject go = Make.Obj(name, parent, "EnemyAttack");
        go.AddComponent<Collider>();
        go.AddComponent<EnemyAttack>().damage = 10;
        return go;
    }
}
