/*
 * Drives a second boss on the same pattern. While hp is above 1000, AnimRandomChange cross-fades
 * to a randomly chosen attack state, and below that it picks the Final state. The public methods
 * for each attack enable hitbox colliders found under "Attacks", play particle effects, and spawn
 * the claw ball, spark, thunder or tornado objects. Movement tweens are kept in enemy.etw so the
 * next pick can kill them. Final shakes the camera and fades a panel to white for ten seconds, and
 * Update hides that panel and stops its effect once hp reaches zero.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using DG.Tweening.Plugins;
using UnityEngine.UI;

public class DragonGod : MonoBehaviour
{
    enum AttackEnum { Bite, Claw, Run, Fly, Biim, Awake, Walk }

    GameObject player;
    Enemy enemy;
    Animator anim;
    Collider biteC;
    Collider clawC;
    Collider biimC;
    Collider tackleC;
    Collider flyC;
    Collider nowCol;

    AttackEnum ae;
    [SerializeField]
    ParticleSystem biimPs;
    [SerializeField]
    ParticleSystem clawPs;
    [SerializeField]
    ParticleSystem bitePs;
    [SerializeField]
    ParticleSystem tacklePs;
    [SerializeField]
    ParticleSystem flyPs;
    [SerializeField]
    ParticleSystem finalPs;
    [SerializeField]
    ParticleSystem[] roarPs;
    bool running;
    bool walking;

    [SerializeField]
    GameObject clawBall;
    [SerializeField]
    GameObject spark;
    [SerializeField]
    GameObject thunder;
    [SerializeField]
    GameObject tornade;
    [SerializeField]
    Image finalPanel;
    [SerializeField]
    Collider finalCol;

    private void Awake()
    {
        enemy = GetComponent<Enemy>();
        player = GameObject.FindGameObjectWithTag("Player");
        anim = GetComponent<Animator>();

        foreach (Transform tra in transform)
        {
            if (tra.name == "Attacks")
            {
                foreach (Transform attack in tra.transform)
                {
                    if (attack.name == "bite") biteC = attack.GetComponent<Collider>();
                    else if (attack.name == "claw") clawC = attack.GetComponent<Collider>();
                    else if (attack.name == "biim") biimC = attack.GetComponent<Collider>();
                    else if (attack.name == "tackle") tackleC = attack.GetComponent<Collider>();
                    else if (attack.name == "fly") flyC = attack.GetComponent<Collider>();
                }
            }
        }
    }

    public void Waiting()
    {
        Vector3 playerPos = player.transform.position;
        playerPos.y = 0;

        enemy.etw = transform.DOLookAt(playerPos, 0.35f, AxisConstraint.None);
    }

    public void AnimRandomChange()
    {
        enemy.etw.Kill();
        // At hp 1000 or below only Final is chosen; at 1001 the random attacks still run.
        if (enemy.hp > 1000)
        {
            // 0 to 6 covers all seven values, Awake and Walk included, and the state names are the
            // plain enum names with no index prefix.
            int rand = Random.Range(0, 7);
            ae = (AttackEnum)System.Enum.ToObject(typeof(AttackEnum), rand);

            switch (ae)
            {
                case AttackEnum.Walk:
                    StartCoroutine(WalkCor());
                    break;
            }

            anim.CrossFadeInFixedTime(ae.ToString(), 0.3f);
        }
        else
        {
            anim.CrossFadeInFixedTime("Final", 0.3f);
        }
    }

    public void Bite()
    {
        biteC.enabled = true;
        bitePs.Play();
        nowCol = biteC;
    }

    public void Claw()
    {
        clawC.enabled = true;
        clawPs.Play();
        nowCol = clawC;

        // The claw ball is placed at the claw effect before activation, so its OnEnable aims at
        // the player from there and its five-second lifetime starts over.
        clawBall.transform.position = clawPs.transform.position;
        clawBall.SetActive(true);
    }

    public void Biim()
    {
        StartCoroutine(BiimCor());
    }

    IEnumerator BiimCor()
    {
        biimPs.Play();

        // Eighteen 0.1 s steps keep the beam collider on for about 1.8 s, switching it back on
        // each step if it was turned off in between.
        for (int i = 0; i < 18; i++)
        {
            biimC.enabled = true;

            yield return new WaitForSeconds(0.1f);
        }
        biimC.enabled = false;
    }

    public void Tackle()
    {
        // Unlike RunCor, this target is relative: the boss lunges 5 units along its current facing
        // in 0.3 s.
        transform.DOMove(transform.position + transform.forward * 5, 0.3f);
        tackleC.enabled = true;
        nowCol = tackleC;

        tacklePs.Play();
    }

    public void FlyReady()
    {
        // Backs up 3 units over 2 s and starts the fly effect, which RunCor stops after the
        // charge.
        transform.DOMove(transform.position - transform.forward * 3, 2f);

        flyPs.Play();
    }

    public void Fly()
    {
        // The running flag keeps a second charge from starting while one is in progress.
        if (!running)
            StartCoroutine(RunCor());
    }

    public void Roar()
    {

        int rand = Random.Range(0, 3);

        // roarPs needs at least three entries, one for each outcome: 0 activates the spark, 1 the
        // thunder, and 2 the tornado after TornadeReady.
        roarPs[rand].Play();
        switch (rand)
        {
            case 0:
                spark.SetActive(true);
                break;

            case 1:
                thunder.SetActive(true);
                break;

            case 2:
                StartCoroutine(TornadeReady());
                break;
        }

    }

    IEnumerator TornadeReady()
    {
        // The boss is parryable for 1.5 s, and the tornado only appears if the boss is not in the
        // Downed state by then.
        enemy.BeParryable();
        yield return new WaitForSeconds(1.5f);

        enemy.EndParryable();

        AnimatorStateInfo info = anim.GetCurrentAnimatorStateInfo(0);

        if (info.fullPathHash != Animator.StringToHash("Base Layer.Downed"))
        {
            tornade.SetActive(true);
        }
    }

    public void ColDestroy()
    {
        if (nowCol != null)
        {
            nowCol.enabled = false;
        }
    }

    IEnumerator RunCor()
    {
        enemy.EndParryable();

        running = true;

        flyC.enabled = true;
        nowCol = flyC;

        // Absolute target again: facing +x the boss charges to x = 25 in 1.5 s, and the fly
        // collider stays on for the full 3 s.
        enemy.etw = transform.DOMoveX(25 * transform.forward.x, 1.5f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(3);

        flyPs.Stop();
        nowCol.enabled = false;

        Vector3 look = player.transform.position;
        look.y = 0;
        enemy.etw = transform.DOLookAt(look, 1f, AxisConstraint.None);

        AnimatorStateInfo info = anim.GetCurrentAnimatorStateInfo(0);
        if (info.fullPathHash != Animator.StringToHash("Base Layer.Die"))
        {
            anim.CrossFadeInFixedTime("Walk", 0);
        }

        running = false;

        enemy.etw = transform.DOMoveX(7 * transform.forward.x, 3f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(3);

        info = anim.GetCurrentAnimatorStateInfo(0);
        if (info.fullPathHash != Animator.StringToHash("Base Layer.Die"))
        {
            anim.CrossFadeInFixedTime("Wait", 0.3f);
        }
    }

    IEnumerator WalkCor()
    {
        // Walks to x = 5 times forward.x, not 5 units from where the boss stands.
        enemy.etw = transform.DOMoveX(5 * transform.forward.x, 3).SetEase(Ease.Linear);
        yield return new WaitForSeconds(3);

        AnimatorStateInfo info = anim.GetCurrentAnimatorStateInfo(0);
        if (info.fullPathHash != Animator.StringToHash("Base Layer.Die"))
        {
            anim.CrossFadeInFixedTime("Wait", 0.3f);
        }
    }

    public void Final()
    {
        StartCoroutine(FinalCor());
    }

    IEnumerator FinalCor()
    {
        finalPs.Play();
        // The shake lasts 10 s with strength 0.5, vibrato 20 and randomness 90, and does not fade
        // out.
        Camera.main.DOShakePosition(10, 0.5f, 20, 90, false).SetEase(Ease.Linear);
        finalPanel.DOColor(Color.white, 10);

        yield return new WaitForSeconds(10);
        // While the boss is alive, the body collider turns off and finalCol is re-enabled every 0.1
        // s without end, until the object is disabled.
        if(enemy.hp > 0)
        {
            GetComponent<Collider>().enabled = false;
            while (true)
            {
                finalCol.enabled = true;
                yield return new WaitForSeconds(0.1f);
            }
        }
    }

    private void Update()
    {
        // This runs every frame, so the panel and final effect are removed even while FinalCor's
        // loop is still going.
        if(enemy.hp <= 0)
        {
            if (finalPanel.enabled)
                finalPanel.enabled = false;

            if (finalPs.isPlaying)
                finalPs.Stop();
        }
    }
} 
