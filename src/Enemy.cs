/*
 * Tracks an enemy's health and reacts to player slashes. A Slash trigger hit has its damage scaled
 * by the gear's spin. The hit lowers hp and the HP slider, plays a pooled hit particle and a
 * Bamboo damage number, shakes the camera and speeds up the gear. Start looks up the player,
 * System components, UI, gear body and blade by tag or name, so it must run before any hit.
 * BeParryable and EndParryable open and close a window in which a parrying slash causes a slowed
 * stagger. At zero hp, BeDied runs the death sequence and finally asks Score for the time score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SocialConnector;

public class Enemy : MonoBehaviour
{
    private Player player;
    private Slider hpSlider;
    private Text enemyNameText;
    private CameraEffectController cec;
    private CameraFilterPack_3D_Inverse parryCamera;

    [HideInInspector]
    public bool playable;
    public float hp;
    public string enemyName;
    private Collider col;
    private AudioSource aS;
    private Animator anim;
    private HitStop hitStopSc;
    private CameraControll cc;
    private Pause pause;
    private Bamboo bamboo;

    /// <summary>
    /// This tween is shared: Demon writes its turn and walk tweens here, and the death hit stop
    /// receives it.
    /// </summary>
    public Tweener etw;
    private GameObject damegeEffect;
    private List<ParticleSystem> damageParPool;

    private bool parryable;
    private bool parried;

    private GameObject enemyUI;
    private GameObject playerUI;

    private GameObject parryParticle;

    private Gear gear;
    private Rigidbody2D gearRb;
    private Transform bladeTra;

    private AudioSource parrySE;

    private Score score;

    private GameObject scshoCam;

    void Awake()
    {
        aS = GetComponent<AudioSource>();
        anim = GetComponent<Animator>();
        col = GetComponent<Collider>();
        bamboo = GetComponent<Bamboo>();
        anim.CrossFadeInFixedTime("awake", 0);

        damageParPool = new List<ParticleSystem>();
        damegeEffect = Resources.Load("HitEffect") as GameObject;
        // Thirty particle systems are created up front; HitEffect reuses whichever is stopped.
        for (int i = 0; i < 30; i++ )
        {
            ParticleSystem ps = Instantiate(damegeEffect).GetComponent<ParticleSystem>();
            damageParPool.Add(ps);
        }

        foreach( Transform tra in transform )
        {
            if ( tra.name == "Parryable" )
            {
                parryParticle = tra.gameObject;
                parryParticle.SetActive(false);
            }
        }
    }

    void Start()
    {
        GameObject sys = GameObject.FindGameObjectWithTag("System");
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        hitStopSc = sys.GetComponent<HitStop>();
        cc = sys.GetComponent<CameraControll>();
        gear = sys.GetComponent<Gear>();
        cec = sys.GetComponent<CameraEffectController>();
        pause = sys.GetComponent<Pause>();

        enemyUI = GameObject.Find("EnemyUI");
        hpSlider = enemyUI.GetComponent<Slider>();
        // The slider range comes from the inspector hp value at Start, so hp must be set before
        // then.
        hpSlider.maxValue = hp;
        hpSlider.value = hp;

        enemyNameText = GameObject.Find("EnemyName").GetComponent<Text>();
        enemyNameText.text = enemyName;
        bladeTra = GameObject.Find("Blade").transform;

        playerUI = GameObject.Find("PlayerUI");
        parryCamera = Camera.main.GetComponent<CameraFilterPack_3D_Inverse>();
        gearRb = GameObject.FindWithTag("Gear").GetComponent<Rigidbody2D>();
        parrySE = GameObject.Find("ParrySE").GetComponent<AudioSource>();
        score = GameObject.Find("Score").GetComponent<Score>();

        AwaikingCamera();

        scshoCam = GameObject.Find("ScshoCam2");
        scshoCam.SetActive(false);
    }

    public float Damage( float normalDamage )
    {
        float angularVel = gearRb.angularVelocity;

        // Spin raises damage linearly: 1000 angular velocity doubles it, and 500 turns 40 into 60.
        // A negative angular velocity lowers damage, and -1000 or below makes it zero or negative.
        float damage = normalDamage * ( 1 + angularVel / 1000f );

        return damage;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Slash"))
        {
            aS.PlayOneShot(aS.clip);
            Slash slash = other.GetComponent<Slash>();
            float damage = Damage(slash.damage);

            hp -= damage;
            hpSlider.value = hp;

            // The hit point is the spot on this collider's bounds nearest the blade, so effects
            // appear where the blade meets the body.
            Vector3 pos = col.ClosestPointOnBounds(bladeTra.position);

            // Particle size follows the scaled damage: 100 damage gives scale 2.
            HitEffect(damage / 50f, pos);

            // The raw slash damage is passed because DamageCor applies the gear scaling itself
            // through Damage.
            StartCoroutine(bamboo.DamageCor(slash.damage, pos));

            // BeDied disables this collider in its first step, which runs right away inside
            // StartCoroutine, so later slashes cannot retrigger the death.
            if ( hp <= 0f )
            {
                aS.PlayOneShot(aS.clip);
                StartCoroutine(hitStopSc.HitStopCor(2f, player.myTw, etw));
                StartCoroutine(BeDied());
            }
            // Shake strength grows with damage: 150 damage gives 0.5.
            StartCoroutine(cc.Shaking(0.1f, damage / 300f));

            gear.Accel(slash.damage);

            // The parry only counts while the window opened by BeParryable is active and the slash
            // has its parry flag set.
            if ( parryable && slash.parry )
            {
                StartCoroutine(Parried());
            }
        }
    }
    void HitEffect( float scale, Vector3 pos )
    {
        foreach( ParticleSystem ps in damageParPool )
        {
            // The first stopped system is reused. If all 30 are still playing, this hit shows no
            // particle.
            if ( ps.isStopped )
            {
                ps.Play();
                // Z is flattened to 0, so effects sit on the gameplay plane whatever the blade's
                // depth.
                pos.z = 0;
                ps.transform.position = pos;
                ps.transform.Rotate(Vector3.right * Random.Range(45f,135f));
                ps.transform.localScale = Vector3.one * scale;
                break;
            }
        }
    }

    IEnumerator Parried()
    {
        parrySE.PlayOneShot(parrySE.clip);
        parryable = false;
        anim.CrossFadeInFixedTime("Downed", 0);
        // WaitForSeconds uses scaled time, so at 0.5 the one-second wait below lasts about two
        // real seconds.
        Time.timeScale = 0.5f;

        parryCamera.enabled = true;
        parried = true;
        parryParticle.SetActive(false);

        yield return new WaitForSeconds(1f);
        Time.timeScale = 1f;
        parryCamera.enabled = false;
        parried = false;
    }

    public void BeParryable()
    {
        parryable = true;
        parryParticle.SetActive(true);
    }
    public void EndParryable()
    {
        parryable = false;
        parryParticle.SetActive(false);
    }

    private void AwaikingCamera()
    {
        cec.Clear(3f);

        StartCoroutine(cec.DestroyEffectCor(3f));
    }

    /// <summary>
    /// The UI is revealed by tweening its Y scale up to 1.
    /// </summary>
    public void BePlayable()
    {
        playable = true;

        enemyUI.transform.DOScaleY(1,0.5f);
        playerUI.transform.DOScaleY(1, 0.5f);
    }

    IEnumerator BeDied()
    {
        // Disabling the collider first keeps further slashes from landing during the death
        // sequence.
        GetComponent<Collider>().enabled = false;

        cec.EnableEffect();
        cec.FadeChange(1f, 0f);
        cec.CorrectionChange(1f, 0f);
        // The main camera is switched off and the screenshot camera on for a frame, so any capture
        // uses the screenshot camera's view.
        scshoCam.SetActive(true);

        Camera camMain = Camera.main;
        camMain.enabled = false;

        yield return null;

        if ( Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer )
        {
            // The capture happens only on Android and iPhone builds. A further frame passes before
            // the main camera comes back.
            ScreenCapture.CaptureScreenshot("image.png");
            yield return null;
        }

        camMain.enabled = true;
        scshoCam.SetActive(false);

        // The player's collider is disabled too, so nothing more can hit either side after the
        // kill.
        player.GetComponent<Collider>().enabled = false;

        yield return new WaitForSeconds(2f);

        cec.CorrectionChange(0f, 3f);
        cec.CornerChange(1f, 3f);
        anim.CrossFadeInFixedTime("Die", 0f);

        yield return new WaitForSeconds(3.5f);
        // The score is taken about 5.5 seconds after death, once the fade and the Die animation
        // have had time to play.
        score.TimeScore();
    }
}
