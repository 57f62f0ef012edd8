/*
 * Drives a third enemy with the same structure as the dragon bosses. AnimRandomChange kills the
 * stored tween, picks one of six moves at random and cross-fades to the state named exactly after
 * it. The public methods switch on the matching hitbox under "Attacks", record it in nowCol for
 * ColDestroy, and step the enemy forward with DOTween. WalkCor returns to Wait unless Die is
 * playing.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class Hunter : MonoBehaviour
{
    enum AttackEnum { TrypleAttack,Rolling,DoubleAttack,WalkingAttack, Cross,Walk , None }

    GameObject player;
    Enemy enemy;
    Animator anim;
    Collider trypleAtkC;
    Collider rollingC;
    Collider doubleAtkC;
    Collider walkingAtkC;
    Collider crossC;
    Collider nowCol;

    AttackEnum ae;
    [SerializeField]
    ParticleSystem breathPs;
    [SerializeField]
    ParticleSystem roar;

    bool running;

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
                    if (attack.name == "trypleAtk") trypleAtkC = attack.GetComponent<Collider>();
                    else if (attack.name == "rolling") rollingC = attack.GetComponent<Collider>();
                    else if (attack.name == "doubleAtk") doubleAtkC = attack.GetComponent<Collider>();
                    else if (attack.name == "walkingAtk") walkingAtkC = attack.GetComponent<Collider>();
                    else if (attack.name == "cross") crossC = attack.GetComponent<Collider>();
                }
            }
        }
    }

    public void Waiting()
    {
        Vector3 playerPos = player.transform.position;
        playerPos.y = 0;

        enemy.etw = transform.DOLookAt(playerPos, 0.5f, AxisConstraint.None);
    }

    public void AnimRandomChange()
    {
        enemy.etw.Kill();

        // The upper bound is exclusive, so values 0 to 5 never reach None.
        int rand = Random.Range(0, 6);
        ae = (AttackEnum)System.Enum.ToObject(typeof(AttackEnum), rand);

        switch(ae)
        {
            case AttackEnum.Walk:
                StartCoroutine(WalkCor());
                break;
            case AttackEnum.WalkingAttack:
                // The walking attack gets its own 3-unit step before its animation starts; this
                // target and those in the attack methods add to the current x.
                transform.DOMoveX(transform.position.x + transform.forward.x * 3, 1).SetEase(Ease.Linear);
                break;
        }

        anim.CrossFadeInFixedTime(ae.ToString(), 0.3f);
    }

    public void Rolling()
    {
        // Relative target: at x = 2 facing +x the roll ends at x = 7, easing out so most of the
        // distance is covered early.
        transform.DOMoveX(transform.position.x + transform.forward.x * 5, 1).SetEase(Ease.OutCubic);
        rollingC.enabled = true;
        nowCol = rollingC;
    }

    public void TrypleAtk()
    {

        trypleAtkC.enabled = true;
        nowCol = trypleAtkC;
    }

    public void DoubleAtk()
    {
        doubleAtkC.enabled = true;
        nowCol = doubleAtkC;
    }

    public void WalAtkStart()
    {
        // A slower 5-unit advance over 2 s, separate from the 3-unit step AnimRandomChange gave.
        transform.DOMoveX(transform.position.x + transform.forward.x * 5, 2).SetEase(Ease.Linear);
    }

    public void WalkingAtk()
    {
        walkingAtkC.enabled = true;
        nowCol = walkingAtkC;
    }

    public void Cross()
    {
        transform.DOMoveX(transform.position.x + transform.forward.x * 1, 0.3f).SetEase(Ease.OutSine);
        crossC.enabled = true;
        nowCol = crossC;
    }

    public void ColDestroy()
    {
        if (nowCol != null)
        {
            nowCol.enabled = false;
        }
    }

    IEnumerator WalkCor()
    {
        // Absolute target, unlike the attack steps: facing +x the enemy walks to x = 5 from any
        // start, taking the whole 5 s wait.
        enemy.etw = transform.DOMoveX(5 * transform.forward.x, 5).SetEase(Ease.Linear);
        yield return new WaitForSeconds(5);

        AnimatorStateInfo info = anim.GetCurrentAnimatorStateInfo(0);
        if (info.fullPathHash != Animator.StringToHash("Base Layer.Die"))
        {
            anim.CrossFadeInFixedTime("Wait", 0.3f);
        }
    }
}
