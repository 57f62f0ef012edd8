/*
 * Drives a boss's attacks. AnimRandomChange picks one of eight attacks at random and cross-fades
 * to its animation state. The public attack methods switch on the matching hitbox collider found
 * under the "Attacks" child and record it in nowCol so ColDestroy can switch it off. Movement
 * attacks run as coroutines that tween the transform with DOTween and keep rotation and walk
 * tweens in enemy.etw so the next pick can kill them; each ends by cross-fading to "Wait" unless
 * the Die state is playing. The flight attack alternates between a dive and a landing through
 * flyAttackEnd, and running and flying stop Run and Fly from starting a second coroutine.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class Dragon : MonoBehaviour
{
    enum AttackEnum { Bite, Craw, Breath, Walk, Tail, Run, Fly, FlyBreath, None }

    GameObject player;
    Enemy enemy;
    Animator anim;
    Collider biteC;
    Collider crawC;
    Collider breathC;
    Collider tailC;
    Collider tackleC;
    Collider pressC;
    Collider flyBreathC;
    Collider nowCol;

    AttackEnum ae;
    [SerializeField]
    ParticleSystem breathPs;
    [SerializeField]
    ParticleSystem flyBreathPs;
    [SerializeField]
    ParticleSystem roar;

    bool running;
    bool walking;
    bool flying;
    bool flyAttackEnd;

    [SerializeField]
    AudioSource roarAudio;
    [SerializeField]
    AudioSource breathAudio;

    private void Awake()
    {
        enemy = GetComponent<Enemy>();
        player = GameObject.FindGameObjectWithTag("Player");
        anim = GetComponent<Animator>();

        // Only direct children named "Attacks" are searched, and only their direct children, so
        // each of the seven names must exist there for its attack method to find a collider.
        foreach (Transform tra in transform)
        {
            if (tra.name == "Attacks")
            {
                foreach (Transform attack in tra.transform)
                {
                    if (attack.name == "bite") biteC = attack.GetComponent<Collider>();
                    else if (attack.name == "craw") crawC = attack.GetComponent<Collider>();
                    else if (attack.name == "breath") breathC = attack.GetComponent<Collider>();
                    else if (attack.name == "tail") tailC = attack.GetComponent<Collider>();
                    else if (attack.name == "tackle") tackleC = attack.GetComponent<Collider>();
                    else if (attack.name == "press") pressC = attack.GetComponent<Collider>();
                    else if (attack.name == "flyBreath") flyBreathC = attack.GetComponent<Collider>();
                }
            }
        }
    }

    public void Waiting()
    {
        // The look target is put at ground height so the turn stays level while the dragon stands
        // at y = 0.
        Vector3 playerPos = player.transform.position;
        playerPos.y = 0;

        enemy.etw = transform.DOLookAt(playerPos, 0.5f,AxisConstraint.None);
    }

    public void AnimRandomChange()
    {
        // Stops any look or walk tween still running from the previous attack so it can't keep
        // moving the dragon into the new one.
        enemy.etw.Kill();

        // The upper bound is exclusive, so values run 0 to 7 and None (8) is never picked.
        int rand = Random.Range(0,8);
        ae = (AttackEnum)System.Enum.ToObject(typeof(AttackEnum), rand);

        switch (ae)
        {
            case AttackEnum.Walk:
                StartCoroutine(WalkCor());
                break;
            case AttackEnum.FlyBreath:
                StartCoroutine(FlyFireReady());
                break;
        }

        // State names carry the index as a prefix: rand 3 gives "3Walk" and rand 7 gives
        // "7FlyBreath", the name FlyFireCor checks for.
        anim.CrossFadeInFixedTime(rand.ToString() + ae.ToString(), 0.3f);
    }

    public void Bite()
    {
        biteC.enabled = true;
        nowCol = biteC;
    }

    public void Craw()
    {
        
        crawC.enabled = true;
        nowCol = crawC;
    }

    public void Breath()
    {
        breathC.enabled = true;
        nowCol = breathC;

        breathPs.Play();
    }

    /// <summary>
    /// Only the audio stops here; the breath collider stays on until ColDestroy, because Breath
    /// recorded it in nowCol.
    /// </summary>
    public void BreathStop()
    {
        breathAudio.Stop();
    }

    public void Tail()
    {
        tailC.enabled = true;
        nowCol = tailC;
    }

    public void Roar()
    {
        roar.Play();
        roarAudio.Play();
    }

    public void Fly()
    {
        // flying stays true for the whole FlyCor run, so calls during it are ignored.
        if(!flying)
        StartCoroutine(FlyCor());
    }

    public void Run()
    {
        if (!running)
        {
            StartCoroutine(RunCor());
        }
    }

    public void ColDestroy()
    {
        // Only the most recently recorded collider is disabled; each attack method overwrites
        // nowCol.
        if (nowCol != null)
        {
            nowCol.enabled = false;
        }
    }

    IEnumerator RunCor()
    {
        enemy.EndParryable();

        running = true;

        tackleC.enabled = true;
        nowCol = tackleC;

        // DOMoveX takes an absolute target, so facing +x (forward.x = 1) the charge ends at x = 20
        // wherever it started; the 2 s tween ends a second before the 3 s wait does.
        enemy.etw = transform.DOMoveX(20 * transform.forward.x, 2.0f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(3);

        nowCol.enabled = false;

        Vector3 look = player.transform.position;
        look.y = 0;
        enemy.etw = transform.DOLookAt(look, 1f, AxisConstraint.None);

        AnimatorStateInfo info = anim.GetCurrentAnimatorStateInfo(0);
        // The Die check keeps a dead dragon from being pulled back into a walk or idle state.
        if (info.fullPathHash != Animator.StringToHash("Base Layer.Die"))
        {
            anim.CrossFadeInFixedTime("3Walk", 0);
        }

        // running is cleared before the walk, so Run can start a new charge during it.
        running = false;

        enemy.etw = transform.DOMoveX(7 * transform.forward.x, 3).SetEase(Ease.Linear);
        yield return new WaitForSeconds(3);

        AnimatorStateInfo inf = anim.GetCurrentAnimatorStateInfo(0);
        if (inf.fullPathHash != Animator.StringToHash("Base Layer.Die"))
        {
            anim.CrossFadeInFixedTime("Wait", 0.3f);
        }
    }

    IEnumerator WalkCor()
    {
        enemy.etw = transform.DOMoveX(7 * transform.forward.x, 3).SetEase(Ease.Linear);
        yield return new WaitForSeconds(3);

        AnimatorStateInfo info = anim.GetCurrentAnimatorStateInfo(0);
        if (info.fullPathHash != Animator.StringToHash("Base Layer.Die"))
        {
            anim.CrossFadeInFixedTime("Wait", 0.3f);
        }
    }

    IEnumerator FlyCor()
    {
        flying = true;

        yield return new WaitForSeconds(1);

        // The target ignores the current position: with forward (1,0,0) the dragon flies to (30,
        // 5, 0).
        transform.DOMove(transform.forward * 30f + Vector3.up * 5f, 2.5f);

        yield return new WaitForSeconds(3);

        flying = false;

        // On the first pass flyAttackEnd is false, so the dragon dives; FlyPressCor then sets it,
        // so the next FlyCor run lands instead and clears it.
        if (!flyAttackEnd)
        {
            StartCoroutine(FlyPressCor());
        }
        else
        {
            // Landing drops y and z to 0 and keeps only x.
            transform.position = new Vector3(transform.position.x, 0, 0);

            Vector3 look = player.transform.position;
            look.y = 0;
            enemy.etw = transform.DOLookAt(look, 1f, AxisConstraint.None);

            AnimatorStateInfo landInfo = anim.GetCurrentAnimatorStateInfo(0);
            if (landInfo.fullPathHash != Animator.StringToHash("Base Layer.Die"))
            {
                anim.CrossFadeInFixedTime("3Walk", 0);
            }

            running = false;

            enemy.etw = transform.DOMoveX(7 * transform.forward.x, 3).SetEase(Ease.Linear);
            yield return new WaitForSeconds(3);

            AnimatorStateInfo info = anim.GetCurrentAnimatorStateInfo(0);
            if (info.fullPathHash != Animator.StringToHash("Base Layer.Die"))
            {
                anim.CrossFadeInFixedTime("Wait", 0.3f);
            }
            flyAttackEnd = false;
        }
    }

    IEnumerator FlyPressCor()
    {
        anim.CrossFadeInFixedTime("FlyPress", 0);
        // Animator speed 0 holds FlyPress on its first frame through the one-second pause before
        // the dive.
        anim.speed = 0;

        yield return new WaitForSeconds(1);

        // The dive always starts from (0, 50, 0), not from where the flight ended.
        transform.position = Vector3.up * 50f;

        pressC.enabled = true;
        // The player's position is read once, so the dive goes to where the player stood now, half
        // a unit above it; the collider stays on 0.2 s past the 1 s tween.
        transform.DOMove(player.transform.position + Vector3.up * 0.5f, 1f).SetEase(Ease.Linear);

        anim.speed = 1;

        yield return new WaitForSeconds(1.2f);

        pressC.enabled = false;

        flyAttackEnd = true;

        AnimatorStateInfo info = anim.GetCurrentAnimatorStateInfo(0);
        if (info.fullPathHash != Animator.StringToHash("Base Layer.Die"))
        {
            anim.CrossFadeInFixedTime("Fly", 0);
        }
    }

    IEnumerator FlyFireReady()
    {
        // The dragon is parryable during the three-second climb to the same fixed point FlyCor
        // uses, and stops being parryable before the fire run.
        enemy.BeParryable();

        transform.DOMove(transform.forward * 30f + Vector3.up * 5f, 2.5f);

        yield return new WaitForSeconds(3);

        enemy.EndParryable();

        StartCoroutine(FlyFireCor());
    }

    IEnumerator FlyFireCor()
    {
        AnimatorStateInfo info = anim.GetCurrentAnimatorStateInfo(0);
        // The breath sweep only runs if the animator is still in 7FlyBreath after the climb;
        // otherwise the dragon lands at once.
        if (info.fullPathHash == Animator.StringToHash("Base Layer.7FlyBreath"))
        {
            anim.CrossFadeInFixedTime("FlyBreath", 0.2f);

            // Turning 180° first flips forward.x, so the sweep heads back and ends at x = 20 times
            // the new forward.x, at y = 2.
            transform.Rotate(Vector3.up * 180);
            transform.DOMoveY(2, 3).SetEase(Ease.Linear);
            transform.DOMoveX(20 * transform.forward.x, 3).SetEase(Ease.Linear);

            flyBreathC.enabled = true;
            flyBreathPs.Play();
            breathAudio.Play();

            // The breath hitbox and effects last 0.5 s past the 3 s sweep.
            yield return new WaitForSeconds(3.5f);

            flyBreathPs.Stop();
            breathAudio.Stop();
            flyBreathC.enabled = false;
        }
        
            transform.position = new Vector3(transform.position.x, 0, 0);

            Vector3 look = player.transform.position;
            look.y = 0;
            enemy.etw = transform.DOLookAt(look, 1f, AxisConstraint.None);

            info = anim.GetCurrentAnimatorStateInfo(0);
            if (info.fullPathHash != Animator.StringToHash("Base Layer.Die"))
            {
                anim.CrossFadeInFixedTime("3Walk", 0);
            }

            running = false;

            // This walk takes 2 s but the wait is 3 s, so the dragon stands a second before
            // returning to Wait.
            enemy.etw = transform.DOMoveX(7 * transform.forward.x, 2).SetEase(Ease.Linear);

        yield return new WaitForSeconds(3);
            info = anim.GetCurrentAnimatorStateInfo(0);
            if (info.fullPathHash != Animator.StringToHash("Base Layer.Die"))
            {
                anim.CrossFadeInFixedTime("Wait", 0.3f);
            }
    }
}
