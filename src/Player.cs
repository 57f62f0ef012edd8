/*
 * Turns one held pointer into the player's actions. While the enemy allows play, each held frame
 * sorts the drag from its start point into a neutral, horizontal, up or down kind, in a short,
 * long or charged hard form, and Action charges, walks, runs or guards at the same time. Releasing
 * the pointer queues that kind for Update, and Attack only picks an Animator state. Animation
 * events then call the Func methods, which start Slash coroutines or enable pooled Shot objects,
 * and Slash writes back into attacking, muteki, nowCol and myTw. Enemy projectiles reach Damaged
 * through the trigger, which lowers the HP slider, knocks the player back and, at zero health,
 * runs the game-over sequence that ends with time scale 0.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/*
* 
* プレイヤーの挙動を制御するクラス
* 1.タッチ座標を受けての操作
* 2.攻撃のタイミングとGearの回転数で決まる攻撃ダメージ
*
*
*/
public class Player : MonoBehaviour
{
    #region 変数宣言

    // 16方向の攻撃判定を一つずつ有効化するための配列
    Slash[] sl;

    // Animatorコンポーネント
    Animator anim;
    // Rigidbodyコンポーネント
    Rigidbody rb;
    // ゲームオーバーになったかどうか
    bool gameOvered;
    // TrailRendererコンポーネント
    TrailRenderer tr;
    // 現在有効な攻撃判定
    public Collider nowCol;
    // チャージ完了までに数字が赤くなる処理
    [SerializeField]
    Color[] color;

    // タッチした座標を格納する構造体
    struct Touches
    {
        /// <summary>
        /// Current pointer position in screen pixels, refreshed on every held frame.
        /// </summary>
        public Vector3 nowPos;
        /// <summary>
        /// Screen position where the current press began; it is reset only on the frame the button
        /// goes down.
        /// </summary>
        public Vector3 startPos;
        /// <summary>
        /// nowPos minus startPos in pixels. Action divides its magnitude by 100, so a 250 pixel
        /// drag counts as 2.5, and on release Update passes only its x to Attack.
        /// </summary>
        public Vector3 dir;
        /// <summary>
        /// Drag line drawn in world space from the start point to the current point; it is enabled
        /// on press and disabled on release.
        /// </summary>
        public LineRenderer lr;
        /// <summary>
        /// Kind chosen on the latest held frame; the value left at release is the one Attack plays.
        /// </summary>
        public AttackEnum atkEnum;
    }
    // 攻撃の種類
    enum AttackEnum
    {
        /// <summary>
        /// Each name is also an Animator state name, because Attack plays t.atkEnum.ToString().
        /// ShortN alone gets a combo digit appended, giving ShortN0 to ShortN4.
        /// </summary>
        ShortN, HardN, ShortUp, LongUp, HardUp,
        /// <summary>
        /// TouchManagement never produces a long neutral kind, because any drag under 1 world unit
        /// is treated as neutral whatever its length in pixels.
        /// </summary>
        ShortHor, LongHor, HardHor, ShortDown, LongDown, HardDown
    }
    // タッチした座標
    // プライベートにしとくと構造体のフィールドが未使用扱いになる謎挙動
    Touches t;

    // チャージ時間(攻撃モーションによって変えたい)
    [SerializeField]
    int chargeTimePub;
    /// <summary>
    /// Frames of charge counted by Action, one per held frame while the player is free to act.
    /// Reaching chargeTimePub turns every kind into its Hard form, and Attack resets the count to
    /// 0. With chargeTimePub at 60, the hard form is ready after about 60 held frames.
    /// </summary>
    int chargeTime;


    // 攻撃から手を離してしばらく新しく攻撃できない
    bool cached;
    // 攻撃中は攻撃できない
    public bool attacking;

    // チャージ中のエフェクト
    ParticleSystem chargingPar;
    // チャージ完了時のエフェクト
    ParticleSystem chargeFinishPar;

    // ロングダウンの判定取得用
    Collider hardDownCol;


    // ハードアップの終端の判定取得用
    Collider hardUpEndCol;


    // ロングダウンのエフェクト生成用
    public GameObject shortDownShot;
    /// <summary>
    /// Prefabs copied ten times each in Awake; FuncShortDown and FuncLongDown reuse those copies
    /// instead of instantiating new ones.
    /// </summary>
    public GameObject LongDownShot;

    // ロングダウンのエフェクトを複数事前に呼び出しておく
    GameObject[] priShort;
    /// <summary>
    /// Pools of ten copies. An inactive copy counts as free, and Shot deactivates itself when its
    /// lifetime ends, which returns it to the pool.
    /// </summary>
    GameObject[] priLong;

    // DOTweenを止めるために取得

    // 突進攻撃のTween
    public Tweener myTw;
    /// <summary>
    /// Set by Slash.HorAttack during its dash and cleared at the end of the dash or on the next
    /// press; while it is true, OnTriggerStay ignores enemy attacks.
    /// </summary>
    public bool muteki;
    /// <summary>
    /// Set on an unguarded hit and cleared when Damaged recovers after 0.3 seconds with health
    /// left.
    /// </summary>
    bool knockBacked;

    // 被ダメエフェクト
    GameObject damageEf;

    // タッチ時の操作アシストUI
    GameObject touchAssist;

    /// <summary>
    /// Assist images found by child name in Awake. AssistColorChange highlights the four arrows and
    /// the centre ring, and Action scales chargeAs to show charge progress.
    /// </summary>
    Image leftAs;
    Image rightAs;
    Image upAs;
    Image downAs;
    Image centorAs;
    Image chargeAs;
    // いま光ってるやつ
    Image nowImage;

    // Tweenを止めるための変数
    Tweener assistTw;

    // 敵の状態を取得するため
    Enemy enemy;

    // カメラを揺らすために必要なメソッドを持つクラスを持つゲームオブジェクトの取得
    CameraControll cc;

    //ショートダウンのギアの減速用
    Rigidbody2D gearRb;

    // プレイヤーのヘルス
    Slider playerHP;
    // ガード用バリア
    GameObject guardBarrier;

    // ガード中のプレイヤー
    bool guarding;

    // 無敵時の演出
    public GameObject mutekiImage;

    // ゲームオーバー演出
    [SerializeField]
    GameObject gameOver;
    /// <summary>
    /// Found under the child named GameOverPar and played only when health reaches zero.
    /// </summary>
    ParticleSystem gameOverPar;


    SocialConnector.Pause pause;

    // ゲームオーバー演出
    CameraEffectController cec;

    // 火力効果
    [SerializeField]
    ParticleSystem flameEffect;

    // ショートダウンの回数に合わせてモーション変化
    struct ShortDownCountup
    {
        /// <summary>
        /// Frames since the last ShortN attack; Update adds one each frame and Attack resets it to
        /// 0.
        /// </summary>
        public int countUp;
        /// <summary>
        /// Combo digit for the next ShortN state, cycling from 0 to 4.
        /// </summary>
        public int shortNHow;
    }
    ShortDownCountup sdc;


    // audioセット
    AudioSource suburi;
    /// <summary>
    /// Each source is looked up by child name under Audios in Awake; a child with a missing name
    /// leaves its field null.
    /// </summary>
    AudioSource damageAudio;
    AudioSource chargingSE;
    AudioSource chargeEndSE;
    AudioSource guardSE;
    AudioSource gameoverSE;
    #endregion

    // Use this for initialization
    #region Awake
    /// <summary>
    /// 初期化
    /// </summary>
    void Awake()
    {
        // The advertisement API is initialised once here; MoviePlay later shows a video only when
        // the API reports one ready.
        Advertisement.Initialize("rewardedVideo");
        // Sixteen slots indexed by the child names 0 to 15 under Slashes; animation events pass
        // these indices to FuncAttack and FuncHor.
        sl = new Slash[16];
        anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody>();
        t.lr = GetComponent<LineRenderer>();
        gearRb = GameObject.FindWithTag("Gear").GetComponent<Rigidbody2D>();
        // このゲームオブジェクトの直下の子オブジェクトをすべて参照する
        foreach (Transform tr in transform)
        {
            // Children are matched by exact name. A child with any other name is ignored, and a
            // field whose child is missing stays null.
            if (tr.name == "Slashes")
            {
                // 16方向の攻撃判定にコンポーネント取得
                for (int i = 0; i < 16; i++)
                {
                    // For each index, every child of Slashes is scanned, so a child named 3 lands
                    // in sl[3] whatever its order in the hierarchy.
                    foreach (Transform res in tr)
                    {
                        // iが16になると存在しないため
                        if (res.name == i.ToString())
                        {
                            sl[i] = res.GetComponent<Slash>();
                        }
                    }
                }
            }
            else if (tr.name == "ChargingPar")
            {
                chargingPar = tr.GetComponent<ParticleSystem>();
            }
            else if (tr.name == "ChargeFinishPar")
            {
                chargeFinishPar = tr.GetComponent<ParticleSystem>();
            }
            else if (tr.name == "GameOverPar")
            {
                gameOverPar = tr.GetComponent<ParticleSystem>();
            }
            else if (tr.name == "Audios")
            {
                foreach (Transform au in tr)
                {
                    if (au.name == "suburi")
                    {
                        suburi = au.GetComponent<AudioSource>();
                    }
                    else if (au.name == "damage")
                    {
                        damageAudio = au.GetComponent<AudioSource>();
                    }
                    else if (au.name == "charging")
                    {
                        chargingSE = au.GetComponent<AudioSource>();
                    }
                    else if (au.name == "chargeEnd")
                    {
                        chargeEndSE = au.GetComponent<AudioSource>();
                    }
                    else if (au.name == "guard")
                    {
                        guardSE = au.GetComponent<AudioSource>();
                    }
                    else if (au.name == "gameover")
                    {
                        gameoverSE = au.GetComponent<AudioSource>();
                    }
                }
            }
        }

        // 敵を探す
        enemy = GameObject.FindWithTag("Enemy").GetComponent<Enemy>();

        // アシスト取得
        touchAssist = GameObject.FindWithTag("Assist");
        foreach (Transform tr in touchAssist.transform)
        {
            // アシストを変化させていく
            if (tr.name == "left")
            {
                leftAs = tr.GetComponent<Image>();
            }
            if (tr.name == "right")
            {
                rightAs = tr.GetComponent<Image>();
            }
            if (tr.name == "up")
            {
                upAs = tr.GetComponent<Image>();
            }
            if (tr.name == "down")
            {
                downAs = tr.GetComponent<Image>();
            }
            if (tr.name == "centorRing")
            {
                centorAs = tr.GetComponent<Image>();
            }
            if (tr.name == "charge")
            {
                chargeAs = tr.GetComponent<Image>();
            }
        }

        // カメラシェイクを含むスクリプトを持つゲームオブジェクトの取得
        GameObject system = GameObject.FindWithTag("System");
        // The object tagged System supplies the camera shake, the pause component and the
        // screen-effect controller that the game-over sequence uses.
        cc = system.GetComponent<CameraControll>();
        pause = system.GetComponent<SocialConnector.Pause>();
        cec = system.GetComponent<CameraEffectController>();

        // The Slider doubles as the health store: Damaged subtracts from its value and compares it
        // with 0.
        playerHP = GameObject.Find("PlayerUI").GetComponent<Slider>();

        // プレイヤーの体力初期化
        playerHP.maxValue = 100;
        playerHP.value = 100;

        // The damage panel and the guard barrier are found while still active and hidden
        // afterwards, since GameObject.Find only locates active objects.
        damageEf = GameObject.Find("DamagedPanel");
        // 被ダメエフェクトオフ
        damageEf.SetActive(false);
        guardBarrier = GameObject.Find("Guard");
        guardBarrier.SetActive(false);

        // ショートダウンのゲームオブジェクトの事前に呼び出しておく
        priShort = new GameObject[10];
        priLong = new GameObject[10];
        // Ten copies of each are created up front, so at most ten short and ten long shots can be
        // live at once; an event that finds no free copy spawns nothing.
        for (int i = 0; i < 10; i++)
        {
            priShort[i] = Instantiate(shortDownShot);
            priShort[i].SetActive(false);
            priLong[i] = Instantiate(LongDownShot);
            priLong[i].SetActive(false);
        }
    }
    #endregion

    private void Start()
    {
        // The saved fire flag is read only if its key exists; Slash applies the same flag as a 1.2
        // damage multiplier.
        if (ES2.Exists("fire") && ES2.Load<bool>("fire"))
        {
            flameEffect.Play();
        }
        anim.speed = 1;
    }


    // Update is called once per frame
    void Update()
    {

        // ガードエフェクト削除
        if (guardBarrier.activeInHierarchy)
        {
            // The barrier is hidden at the start of every frame. Guard, reached later in this same
            // Update through TouchManagement and Action, enables it again, so it stays visible
            // only on frames where the guard drag is held.
            guardBarrier.SetActive(false);
        }
        // エネミーのステートがどうなっているかの判定により操作の可否を判定する
        if (enemy.playable && Time.timeScale > 0)
        {
            // Input is read only while the enemy reports playable and time is running, so a time
            // scale of 0 skips it.
            TouchManagement();
        }

        // 攻撃が始まっていない状態でタッチしを離した場合は攻撃を行う
        if (Time.timeScale > 0 && !attacking && cached)
        {
            // A release sets cached. The attack starts here on that same frame if nothing is
            // attacking; otherwise it waits until Slash or Damaged clears attacking, which makes
            // cached a one-attack buffer. Clearing cached first lets Action resume on later
            // frames.
            cached = false;
            attacking = true;
            // Only the sign of the drag's x matters to Attack; a perfectly vertical drag, with x
            // equal to 0, keeps the current facing.
            Attack(t.dir.x);
        }


        // 画面端から抜けられないようにフィールド制御
        if (Camera.main != null)
        {
            // Viewport corners (0,0) and (1,1) give the world x of the left and right screen
            // edges. The player's x is clamped between them every frame, and the clamped position
            // also gets z 0.
            var screenLeft = Camera.main.ViewportToWorldPoint(Vector2.zero);
            var screenRight = Camera.main.ViewportToWorldPoint(Vector2.one);

            if (transform.position.x < screenLeft.x)
            {
                transform.position = new Vector3(screenLeft.x, transform.position.y, 0);
            }
            else if (transform.position.x > screenRight.x)
            {
                transform.position = new Vector3(screenRight.x, transform.position.y, 0);
            }
        }
        // レーンの深度がずれるバグは承知で、いったんここに3軸初期化する処理を挟む
        if (transform.position.z != 0)
        {
            // Any drift off the z=0 lane is removed every frame.
            transform.position = new Vector3(transform.position.x, transform.position.y, 0);
        }
        // Counts frames for the ShortN combo timeout that Attack checks.
        sdc.countUp++;
    }

    #region TouchManagement()
    /// <summary>
    /// タッチ管理
    /// </summary>
    void TouchManagement()
    {
        // Runs on every frame the primary button or touch is held, but not after game over; the
        // button-down branch inside runs only on the first of those frames.
        if (!gameOvered && Camera.main != null && Input.GetMouseButton(0))
        {
            t.nowPos = Input.mousePosition;
            Vector3 worldPos = Camera.main.ScreenToWorldPoint(t.nowPos);


            // ドラッグ開始位置にして視覚エフェクト起動を始める
            if (Input.GetMouseButtonDown(0))
            {
                // A new press restarts the drag line at the touch point, re-centres the assist
                // with a grow tween, cancels any dash invulnerability and starts the charging
                // sound.
                t.lr.enabled = true;
                // ドラッグ始点をタッチし始めた場所にする
                t.startPos = t.nowPos;
                // 何も起きない時のエフェクトの視点起動時に始点と終点を同じにしておく
                t.lr.SetPosition(0, worldPos);
                // 前回のエフェクトを取ることの抑止
                if (assistTw != null)
                {
                    // Killing the previous scale tween stops an unfinished one from competing with
                    // the new tween on the same transform.
                    assistTw.Kill();
                }
                // 攻撃アシスト用オブジェクトを移動
                touchAssist.transform.position = worldPos;
                touchAssist.transform.localScale = Vector3.zero;
                assistTw = touchAssist.transform.DOScale(1.5f, 0.3f).SetEase(Ease.InOutExpo);


                // 無敵状態解除
                muteki = false;
                mutekiImage.SetActive(false);
                chargingSE.Play();
            }
            // The start and current points are both converted to world space so that the distance
            // thresholds below are in world units, while dir stays in screen pixels.
            Vector3 startWorldPos = Camera.main.ScreenToWorldPoint(t.startPos);
            // 終点をたす
            t.lr.SetPosition(1, worldPos);
            // 今の座標から始点座標を引いて方向ベクトルに入れる
            t.dir = t.nowPos - t.startPos;
            // 移動距離の取得
            float dist = Vector3.Distance(worldPos, startWorldPos);
            // 長距離フラグなくす
            bool longDistance;
            // 距離の長短により始点と終点の色を変更する
            if (dist > 3f)
            {
                // A drag beyond 3 world units counts as long and the line end takes color[1];
                // otherwise it takes color[0]. For example, 2.4 units is short and 3.5 is long.
                t.lr.endColor = color[1];
                longDistance = true;
            }
            else
            {
                t.lr.endColor = color[0];
                longDistance = false;
            }

            // タッチして気をためる動作(距離とるので始点中心で気を込める
            if (dist < 1.0f)
            {
                // Under 1 world unit the drag is neutral whatever its direction. The highlight
                // change is skipped when the ring is already lit, so AssistColorChange runs only
                // when the lit image changes.
                if (nowImage != centorAs)
                {
                    AssistColorChange(centorAs);
                }
                // チャージ時間を超えていればハードに遷移
                if (chargeTime >= chargeTimePub)
                {
                    // The charge test comes first in every branch, so once chargeTime reaches
                    // chargeTimePub the Hard kind wins over both short and long.
                    t.atkEnum = AttackEnum.HardN;
                }
                else
                {
                    t.atkEnum = AttackEnum.ShortN;
                }

            }
            // 左右のどちらかに傾ければ横攻撃、上下どちらかに傾ければ下攻撃か回避行動
            else if (Mathf.Abs(t.dir.x) > Mathf.Abs(t.dir.y))
            {
                // Reached when |dir.x| is larger than |dir.y| in pixels; a tie such as (50, 50)
                // goes to the vertical branches instead. The sign of x picks which arrow lights.
                if (t.dir.x > 0)
                {
                    if (nowImage != rightAs)
                    {
                        AssistColorChange(rightAs);
                    }
                }
                else
                {
                    if (nowImage != leftAs)
                    {
                        AssistColorChange(leftAs);
                    }
                }
                // チャージ時間を超えていればハードに遷移
                if (chargeTime >= chargeTimePub)
                {
                    t.atkEnum = AttackEnum.HardHor;
                }
                else if (!longDistance)
                {
                    t.atkEnum = AttackEnum.ShortHor;

                }
                else
                {
                    t.atkEnum = AttackEnum.LongHor;
                }
            }
            else if (t.dir.y > 0)
            {
                // Upward drag: dir.y is above 0 and |y| is at least |x|.
                if (nowImage != upAs)
                {
                    AssistColorChange(upAs);
                }

                // チャージ時間を超えていればハードに遷移
                if (chargeTime >= chargeTimePub)
                {
                    t.atkEnum = AttackEnum.HardUp;
                }
                else if (!longDistance)
                {
                    t.atkEnum = AttackEnum.ShortUp;
                }
                else
                {
                    t.atkEnum = AttackEnum.LongUp;

                }
            }
            else
            {
                // Remaining case is a downward drag, where dir.y is 0 or below and |y| is at least
                // |x|.
                if (nowImage != downAs)
                {
                    AssistColorChange(downAs);
                }
                // チャージ時間を超えていればハードに遷移
                if (chargeTime >= chargeTimePub)
                {
                    t.atkEnum = AttackEnum.HardDown;
                }
                else if (!longDistance)
                {
                    t.atkEnum = AttackEnum.ShortDown;
                }
                else
                {
                    t.atkEnum = AttackEnum.LongDown;
                }
            }
            // アクションを起こす
            Action(t.dir);
        }
        // タッチを離したときの動作
        if (Input.GetMouseButtonUp(0))
        {
            // Release clears the guard, hides the line and parks the assist far away along world
            // up. Setting cached makes Update start the attack whose kind was chosen last.
            guarding = false;
            // ガードしていない状態を見せるためにスケール下げる
            guardBarrier.transform.localScale = Vector3.one * 2;
            // エフェクトを消す
            t.lr.enabled = false;
            // 何も攻撃しなかったときに連続回転攻撃できないようにする
            cached = true;
            // 攻撃アシストを離す
            touchAssist.transform.position = Vector3.up * 1145141919;

            chargingSE.Stop();
        }
    }
    #endregion

    /// <summary>
    /// Dims the previously lit image to alpha 0.2 and lights img at 0.8. Callers compare nowImage
    /// first, so this runs only when the lit image changes.
    /// </summary>
    void AssistColorChange(Image img)
    {
        // 元々光ってたやつをもとに戻す
        if (nowImage != null) nowImage.color = new Color(1, 1, 1, 0.2f);
        // 今光ってるやつを変更する
        nowImage = img;
        img.color = new Color(1, 1, 1, 0.8f);
    }
    #region Action(Vector3)
    /// <summary>
    /// アクションを起こす
    /// </summary>
    /// <param name="dir"></param>
    public void Action(Vector3 dir)
    {
        // Skipped entirely while attacking or while a released attack is pending, so charging,
        // moving and guarding all pause during an attack.
        if (!attacking && !cached)
        {
            // 現在の攻撃の判定を無効化
            if (nowCol != null && nowCol.enabled)
            {
                // Turns off the hit collider left by the last Slash so that it does not stay
                // active while the player charges or moves.
                nowCol.enabled = false;
            }
            // チャージ中は気を込めるモーションをする
            if (dir.magnitude / 100 < 1.0f)
            {
                // Below 100 pixels of drag the Charge animation plays; checking the current state
                // first avoids restarting it every frame.
                if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Charge"))
                {
                    anim.CrossFadeInFixedTime("Charge", 0f);
                }
            }

            // 判定空間に突入したらガードフラグがはずれて攻撃できるように
            guarding = false;

            // タッチしている方向に回転させる
            if (dir.x > 0)
            {
                // A drag with x exactly 0 leaves the facing unchanged.
                transform.localRotation = Quaternion.Euler(0, 90, 0);

            }
            else if (dir.x < 0)
            {
                transform.localRotation = Quaternion.Euler(0, -90, 0);
            }

            // 気を溜めるエフェクトを起動
            if (!chargingPar.isPlaying)
            {
                chargingPar.Play();
            }

            // 気を溜める(溜め終わったときに何もしない状態になるのを防ぐために上4つと文を分ける
            chargeTime++;

            // The equality holds only on the frame the count reaches the threshold, so the finish
            // effect and sound play once per charge.
            if (chargeTime == chargeTimePub)
            {
                // Calling Stop before Play restarts the effect from the beginning even if it is
                // still running.
                chargeFinishPar.Stop();
                chargeFinishPar.Play();

                chargeEndSE.Play();
            }

            // チャージ量に応じて円を膨らます
            if (chargeTime < chargeTimePub)
            {
                // The scale grows linearly: with chargeTimePub at 60, a chargeTime of 30 gives
                // 0.5. From the threshold onwards the else branch stops the charging particles,
                // and the ring keeps its last scale.
                chargeAs.transform.localScale = Vector3.one * ((float)chargeTime / chargeTimePub);
            }


            // 気を溜め終わったらチャージングエフェクト削除
            else
            {
                if (chargingPar.isPlaying)
                {
                    chargingPar.Stop();
                }
            }


            // 防御判定のため、y/xの移動変化が激しいときのみ右か左の動作も行う
            if (dir.magnitude / 100 > 1.0f)
            {
                // Past 100 pixels, a steep drag (|y/x| above 1) that points up guards, and a steep
                // downward drag does neither. A flatter drag moves with speed equal to pixels/100:
                // 250 pixels gives 2.5, a walk, and 400 gives 4, a run. With dir.x at 0 the ratio
                // is infinite and counts as steep.
                if (Mathf.Abs(dir.y / dir.x) > 1.0f)
                {
                    if (dir.y > 0)
                    {
                        Guard(dir.x);

                    }
                }
                // 上方向じゃなかったらガード解除
                else
                {
                    MoveHor(dir.x, dir.magnitude / 100);
                    guarding = false;
                }
            }
        }
    }
    #endregion

    #region MoveHor(float, float)
    /// <summary>
    /// 横移動
    /// </summary>
    /// <param name="leftOrRight"></param>
    /// <param name="speed"></param>
    public void MoveHor(float leftOrRight, float speed)
    {
        // Each call moves one step, so speed is per frame: 0.2 units along camera right when speed
        // exceeds 3 (over 300 pixels), and 0.05 otherwise.
        Vector3 pos = transform.position;
        // 移動方向の回転と移動
        if (leftOrRight > 0)
        {
            // アニメーションする場合で判定形状が回転する場合
            if (speed > 3)
            {
                // Running turns the yaw to 150 for right and -30 for left, instead of the 90 and
                // -90 walking poses.
                transform.localRotation = Quaternion.Euler(0, 150, 0);
                pos += Camera.main.transform.right * 0.2f;
            }
            // アニメーションしない場合・判定形状が回転しない場合
            else
            {
                transform.localRotation = Quaternion.Euler(0, 90, 0);
                pos += Camera.main.transform.right * 0.05f;
            }
            transform.position = pos;
        }
        else if (leftOrRight < 0)
        {
            // アニメーションする場合で判定形状が回転する場合
            if (speed > 3)
            {
                transform.localRotation = Quaternion.Euler(0, -30, 0);
                pos -= Camera.main.transform.right * 0.2f;
            }
            // アニメーションしない場合・判定形状が回転しない場合
            else
            {
                transform.localRotation = Quaternion.Euler(0, -90, 0);
                pos -= Camera.main.transform.right * 0.05f;
            }
            transform.position = pos;
        }
        // アニメーション
        if (speed > 3)
        {
            if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Run"))
            {
                anim.CrossFadeInFixedTime("Run", 0f);
            }
        }
        else
        {
            if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Walk"))
            {
                anim.CrossFadeInFixedTime("Walk", 0f);
            }
        }
    }
    #endregion

    #region Guard(float)
    /// <summary>
    /// ガードす
    /// </summary>
    /// <param name="leftOrRight"></param>
    public void Guard(float leftOrRight)
    {
        // アニメーション
        if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Guard"))
        {
            anim.CrossFadeInFixedTime("Guard", 0f);

        }

        // 移動方向の回転と移動
        if (leftOrRight > 0)
        {
            // Guarding turns the yaw to 60 or -120 depending on the sign of the drag's x; an x of
            // exactly 0 keeps the current facing.
            transform.localRotation = Quaternion.Euler(0, 60, 0);

        }
        else if (leftOrRight < 0)
        {
            transform.localRotation = Quaternion.Euler(0, -120, 0);

        }

        // ガードフラグON
        if (!guardBarrier.activeSelf)
        {
            guardBarrier.SetActive(true);
        }
        // The barrier is placed 0.75 above the player at z -0.5; Update hides it again next frame
        // unless Guard runs again.
        guardBarrier.transform.position = new Vector3(transform.position.x, 0.75f + transform.position.y, -0.5f);
        // Damaged reads guarding to cut damage to one fifth; a release, a flatter drag or any
        // Action frame before the steep check clears it.
        guarding = true;
    }
    #endregion

    #region Attack(float)
    /// <summary>
    /// 攻撃を行う
    /// </summary>
    /// <param name="leftOrRight"></param>
    public void Attack(float leftOrRight)
    {
        // Releasing the attack always stops both charge effects and resets the charge count, so
        // the next press charges from zero.
        chargingPar.Stop();
        // チャージ完了開放エフェクトも消す
        chargeFinishPar.Stop();
        // 気をためている間のエフェクトを止める
        // 溜めた気を開放
        chargeTime = 0;
        // 切りかかる方向に回転させておく
        if (leftOrRight > 0)
        {
            transform.localRotation = Quaternion.Euler(0, 90, 0);
        }
        else if (leftOrRight < 0)
        {
            transform.localRotation = Quaternion.Euler(0, -90, 0);
        }

        // ショートを適当なタイミングで呼び出す
        if (t.atkEnum == AttackEnum.ShortN)
        {
            // ShortN chains through the states ShortN0 to ShortN4, and a gap of more than 20
            // frames since the last ShortN restarts the chain at 0. Example: with shortNHow at 4
            // it plays ShortN4, increments to 5 and wraps to 0.
            if (sdc.countUp > 20)
            {
                sdc.shortNHow = 0;
                anim.CrossFadeInFixedTime(t.atkEnum.ToString() + 0, 0f);
            }
            else
            {
                anim.CrossFadeInFixedTime(t.atkEnum.ToString() + sdc.shortNHow, 0f);
            }
            sdc.countUp = 0;
            sdc.shortNHow++;
            if (sdc.shortNHow > 4)
            {
                sdc.shortNHow = 0;
            }
        }
        else
        {
            // Every other kind plays the state with exactly the enum name, such as LongHor.
            anim.CrossFadeInFixedTime(t.atkEnum.ToString(), 0f);
        }
    }
    #endregion

    #region FuncAttack(int)
    /// <summary>
    /// アニメーションイベント用攻撃処理
    /// </summary>
    /// <param name="i"></param>
    public void FuncAttack(int i)
    {
        // Called from animation events with an index into sl. The chosen Slash runs its hit
        // window, and the swing sound plays with PlayOneShot alongside any sound already playing.
        StartCoroutine(sl[i].SlashFunction());
        suburi.PlayOneShot(suburi.clip);

    }
    #endregion

    #region FuncHardUp(int)
    /// <summary>
    /// アニメーションイベント用ハードアップ処理
    /// </summary>
    /// <param name="isfirst"></param>
    public void FuncHardUp(int isfirst)
    {
        // trueのとき(モーションの先端)に上に移動
        if (isfirst == 0)
        {
            // An isfirst of 0 tweens y up to 3 over 0.3 s, and any other value tweens back down to
            // 0 over 0.5 s. Both targets are absolute, so the starting height does not change
            // where the player ends up.
            transform.DOMoveY(3, 0.3f).SetEase(Ease.OutCirc);
        }
        // falseのとき(モーションの終端)に下に移動
        else
        {
            transform.DOMoveY(0, 0.5f).SetEase(Ease.Linear);
        }
    }
    #endregion

    #region FuncHor(int)
    /// <summary>
    /// アニメーションイベント用横攻撃
    /// </summary>
    /// <param name="kind"></param>
    public void FuncHor(int kind)
    {
        // 移動方向に突き進んでいく
        StartCoroutine(sl[kind].HorAttack(t.dir.x));
    }
    #endregion

    #region FuncShortDown()
    /// <summary>
    /// アニメーションイベント用ショートダウン処理
    /// </summary>
    public void FuncShortDown()
    {
        // Takes the first inactive pooled shot and activates it, which starts its lifetime in
        // Shot.OnEnable, then places it one unit above the player with the player's rotation. If
        // all ten copies are active, nothing fires.
        foreach (GameObject go in priShort)
        {
            if (!go.activeInHierarchy)
            {
                go.SetActive(true);
                go.transform.position = transform.position + Vector3.up;
                go.transform.rotation = transform.rotation;
                break;
            }
        }
    }
    #endregion

    #region FuncLongDown()
    /// <summary>
    /// アニメーションイベント用ロングダウン処理
    /// </summary>
    public void FuncLongDown()
    {

        // Same pooling as FuncShortDown, using the long-down copies.
        foreach (GameObject go in priLong)
        {
            if (!go.activeInHierarchy)
            {
                go.SetActive(true);
                go.transform.position = transform.position + Vector3.up;
                go.transform.rotation = transform.rotation;
                break;
            }
        }
    }
    #endregion

    /// <summary>
    /// Runs on every physics step while the colliders overlap. Disabling the projectile's collider
    /// first keeps the same projectile from hitting again on later steps. Hits during dash
    /// invulnerability or after game over are ignored.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        // 敵の投げた遠距離攻撃にぶつかったときダメージを受ける
        if (!gameOvered && !muteki && other.CompareTag("EnemyAttack"))
        {
            other.enabled = false;
            StartCoroutine(Damaged(other.GetComponent<EnemyAttack>().damage));
        }
    }

    /// <summary>
    /// ダメージを受ける処理
    /// </summary>
    /// <param name="damage"></param>
    /// <returns></returns>
    IEnumerator Damaged(float damage)
    {
        // An unguarded hit takes full damage, shows the red panel, shakes the camera and plays the
        // Damaged animation. A guarded hit takes one fifth, so 20 becomes 4, with a smaller shake.
        if (!guarding)
        {
            damageAudio.PlayOneShot(damageAudio.clip);
            // ダメージ受ける
            playerHP.value -= damage;
            // 画面が赤くなる
            damageEf.SetActive(true);
            // カメラが揺れる
            StartCoroutine(cc.Shaking(0.1f, 0.3f));

            // 多段ヒット回避
            knockBacked = true;
            anim.CrossFadeInFixedTime("Damaged", 0);
        }
        // ガードしてるとき
        else
        {
            guardSE.PlayOneShot(guardSE.clip);
            // ダメージ受ける
            playerHP.value -= damage / 5;
            // カメラが揺れる
            StartCoroutine(cc.Shaking(0.05f, 0.1f));
        }

        // 被ダメモーション中に左右どちらに逃げるかの判定
        int leftOrRight;
        // Knockback moves one unit away from the enemy along x over 0.3 s: an enemy to the right
        // gives 1, so the target x is the current x minus 1.
        if (enemy.transform.position.x - transform.position.x > 0)
        {
            leftOrRight = 1;
        }
        else
        {
            leftOrRight = -1;
        }
        transform.DOMoveX(transform.position.x - leftOrRight, 0.3f);

        // ヤられモーションになる前にヤられたのでモーションだけ終わらせる
        anim.speed = 1;
        // The outcome is decided after the 0.3 s knockback. The Slider keeps its value at or above
        // its minimum, so a hit larger than the remaining health leaves the minimum and takes the
        // else branch.
        yield return new WaitForSeconds(0.3f);
        // プレイヤーの体力が残っていればこれまでと同じように
        if (playerHP.value > 0)
        {

            // ノックバック解除
            knockBacked = false;
            // 攻撃できるように
            attacking = false;

            // 画面のダメージ表現を消す
            damageEf.SetActive(false);



        }
        // なければゲームオーバー発動
        else
        {
            // At zero health the player's collider is disabled so that no further trigger hits
            // arrive, and then the death effects run.
            GetComponent<Collider>().enabled = false;
            gameOverPar.Play();
            // カメラが揺れる
            StartCoroutine(cc.Shaking(1, 1));
            // 時間がすごく遅くなる
            Time.timeScale = 0.5f;
            // With time scale at 0.5, WaitForSeconds runs on scaled time, so the 0.1 s and 0.5 s
            // waits below take 0.2 s and 1 s of real time.
            cec.EnableEffect();
            cec.FadeChange(0.7f, 0.5f);
            cec.CorrectionChange(0.3f, 0.5f);

            

            // 少ししたら空に消えていく
            yield return new WaitForSeconds(0.1f);
            // Moves the player to y 1000, far above the stage.
            transform.position = new Vector3(transform.position.x, 1000, 0);
            // 余韻
            yield return new WaitForSeconds(0.5f);
            if (!gameOvered)
            {
                // gameOvered keeps a second overlapping Damaged coroutine from repeating this step
                // and stops TouchManagement from reading input; time scale 0 then freezes play.
                gameOvered = true;
                gameOver.SetActive(true);
                Time.timeScale = 0;
            }
        }
        // 多段ヒット防止
        yield return new WaitForSeconds(0.2f);

    }

    public void MovReady()
    {
        // Counts calls under the saved key ads. With no key it stores 1, a 1 becomes 2, and on 2
        // the count resets to 0 and a video is requested, so from a fresh save the third call and
        // every third call after it show one.
        if (ES2.Exists("ads"))
        {
            int nowAds = ES2.Load<int>("ads");
            if (nowAds >= 2)
            {
                nowAds = 0;
                ES2.Save(nowAds, "ads");
                MoviePlay();
            }
            else
            {
                nowAds++;
                ES2.Save(nowAds, "ads");
            }
        }
        else
        {
            ES2.Save(1, "ads");
        }
    }

    /// <summary>
    /// 広告動画を再生する
    /// </summary>
    public void MoviePlay()
    {

        // A video is shown only if no adsDisable key has been saved and the advertisement API
        // reports one ready; otherwise the call does nothing.
        if (!ES2.Exists("adsDisable") && Advertisement.IsReady())
        {
            Advertisement.Show("rewardedVideo");
        }
    }
}
