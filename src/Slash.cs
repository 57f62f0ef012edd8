/*
 * Runs one directional hit window. SlashFunction, started by Player animation events, makes this
 * collider the player's only active hitbox, plays its particles and keeps the collider live for
 * jizoku seconds, either steadily or pulsed. Kouchoku meanwhile blocks new attacks for zentaiFrame
 * seconds, and HorAttack dashes the player with temporary invulnerability.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
/*
 * 
 * 各攻撃判定が持つ司令塔的なクラス
 * 1.どの程度貫通するか
 * 2.単発か連射か
 * 3.貫通時でも移動はしないのか
 * 
 * のフィールドを事前に設定し、
 * 16方向の攻撃判定に各パラメータを持たせて処理を呼び出す
 * 
 */


public class Slash : MonoBehaviour
{
    MeleeWeaponTrail mwt;
    public float damage;
    // 貫通かそれ以外か
    public bool tadan;
    // 貫通の度合い
    public float jizoku;
    // 貫通時に隙を減らす時間
    public float zentaiFrame;
    // 単発周期の度合い
    float emission;

    // 切り裂いているときのパーティクルの取得
    ParticleSystem particle;
    // 敵とぶつかるかどうかの判定
    Collider col;

    // 攻撃の可否を取得し、攻撃開始時にそれを封じるため
    Player player;

    Rigidbody2D gearRb;

    // パーティクルをジャストガードしたか、もしくは相殺したかの判定
    public bool parry;

    // 切りかかる前に横突進攻撃
    [SerializeField]
    float horDistance;
    [SerializeField]
    float horMoveTime;
    [SerializeField]
    float horMutekiTime;
    TrailRenderer horTr;

    // 初期化
    void Awake()
    {
        var em = GetComponent<ParticleSystem>().emission;
        // The base emission rate is captured once, so each swing scales from the original rate
        // rather than compounding.
        emission = em.rateOverTimeMultiplier;
        particle = GetComponent<ParticleSystem>();
        col = GetComponent<Collider>();
        player = GameObject.FindWithTag("Player").GetComponent<Player>();
        gearRb = GameObject.FindWithTag("Gear").GetComponent<Rigidbody2D>();
        horTr = GameObject.Find("horTr").GetComponent<TrailRenderer>();
        mwt = GameObject.Find("Sword").GetComponent<MeleeWeaponTrail>();


        // 火
        if (ES2.Exists("fire") && ES2.Load<bool>("fire"))
        {
            // The same saved fire flag that starts Player's flame effect raises damage by 20% for
            // each instance at load.
            damage *= 1.2f;
        }
    }

    // 切りかかる処理
    public IEnumerator SlashFunction()
    {
        mwt.Emit = true;
        // 切っているラグ中に攻撃できないようにする
        StartCoroutine(Kouchoku());
        // 複数同時に攻撃あたり判定が出現するのを防ぐ前の判定を切る
        if (player.nowCol != null)
        {
            player.nowCol.enabled = false;
        }
        // 現在の判定になる前の判定をいす
        player.nowCol = col;

        // 切るエフェクトを再生する
        // ギアの回転もぎりぎり取り込むことにする
        var em = particle.emission;
        // The rate grows with gear spin: a base of 50 at angular velocity 500 gives 50 × 1.5 = 75,
        // and a negative velocity lowers it.
        em.rateOverTime = emission * (1 + gearRb.angularVelocity / 1000);
        particle.Play();

        if (tadan)
        {
            float tdn = jizoku;

            // Pulsed mode switches the collider on and off every 0.05 s and removes 0.1 from tdn
            // per cycle, so a jizoku of 0.25 gives three hit pulses.
            while (tdn > 0)
            {
                col.enabled = true;
                yield return new WaitForSeconds(0.05f);
                col.enabled = false;
                yield return new WaitForSeconds(0.05f);
                tdn -= 0.1f;
            }
        }
        else
        {
            col.enabled = true;
            yield return new WaitForSeconds(jizoku);
            col.enabled = false;
        }
        mwt.Emit = false;
    }

    /// <summary>
    /// attacking stays true for zentaiFrame seconds, which also holds Player's buffered release in
    /// cached until this ends.
    /// </summary>
    IEnumerator Kouchoku()
    {
        // 攻撃できなくします
        player.attacking = true;

        // 貫通したときのモーションでは攻撃できない時間を減らして、隙を見せないようにする
        yield return new WaitForSeconds(zentaiFrame);

        // 攻撃できるようになります
        player.attacking = false;
    }
    // 横攻撃
    public IEnumerator HorAttack(float dir)
    {
        // 無敵にする
        player.muteki = true;
        player.mutekiImage.SetActive(true);

        horTr.enabled = true;
        horTr.Clear();

        int lorr;
        if (dir > 0) lorr = 1;
        else lorr = -1;

        // The dash target is horDistance along x, flipped by the drag's sign and scaled by the
        // camera's right.x; the tween is stored in player.myTw.
        player.myTw = player.transform.DOMoveX(player.transform.position.x + lorr * Camera.main.transform.right.x * horDistance, horMoveTime).SetEase(Ease.OutExpo);


        // 他の攻撃判定を遠距離攻撃で判定が出るのでここでは攻撃判定を無効にしておく
        yield return new WaitForSeconds(horMutekiTime);

        // Invulnerability lasts horMutekiTime, which is independent of horMoveTime, so it can end
        // before or after the dash tween.
        horTr.enabled = false;

        // 無敵を解除する
        player.muteki = false;
        player.mutekiImage.SetActive(false);
    }
}
