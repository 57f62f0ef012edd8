/*
 * Runs a small dragon enemy. AnimRandomChange kills the tween held on Enemy, picks a random action
 * and cross-fades the animator to the state with the same name. Breath and Tail each enable a
 * hitbox cached in Awake and record it in nowCol, so ColDestroy turns off only the most recent
 * one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;


public class MiniDragon : MonoBehaviour
{
    GameObject player;
    Enemy enemy;
    Animator anim;

    Collider breathC;
    Collider tailC;

    Collider nowCol;

    enum AttackEnum
    {
        Breath,Walk,Tail,None
    }
    AttackEnum ae;

    [SerializeField] ParticleSystem breathPs;
    [SerializeField] ParticleSystem roar;

    bool running;

    private void Awake()
    {
        enemy = GetComponent<Enemy>();
        player = GameObject.FindGameObjectWithTag("Player");
        anim = GetComponent<Animator>();
        // Searches only direct children named Attacks and, under them, only their direct children;
        // a missing breath or tail child leaves its field null, and Breath or Tail would then
        // throw.
        foreach (Transform tra in transform)
        {
            if (tra.name=="Attacks")
            {
                foreach (Transform attack in tra.transform)
                {
                    if (attack.name=="breath")
                    {
                        breathC = attack.GetComponent<Collider>();
                    }
                    else if (attack.name=="tail")
                    {
                        tailC = attack.GetComponent<Collider>();
                    }
                }
            }
        }
    }

    public void Waiting()
    {
        var pos = player.transform.position;
        pos.y = 0;
        // Target y is set to 0 before turning toward the player, and the tween is stored on Enemy
        // so the next AnimRandomChange can kill it.
        enemy.etw = transform.DOLookAt(pos, 0.5f, AxisConstraint.None);
    }



    public void AnimRandomChange()
    {
        enemy.etw.Kill();
        // Range(0, 3) returns 0 to 2, so None is never picked; the value maps by declaration
        // order, so 1 becomes Walk and cross-fades to the state named Walk.
        int m = UnityEngine.Random.Range(0, 3);
        ae = (AttackEnum)System.Enum.ToObject(typeof(AttackEnum), m);
        switch (ae)
        {
            case AttackEnum.Walk:
                StartCoroutine(WalkCor());
                break;
            default:
                break;
        }
        anim.CrossFadeInFixedTime(ae.ToString(), 0.3f);
    }

    public void Breath()
    {
        breathC.enabled = true;
        nowCol = breathC;
        breathPs.Play();
    }

    public void Tail()
    {
        tailC.enabled = true;
        nowCol = tailC;
    }

    public void Roar()
    {
        roar.Play();
    }

    public void ColDestroy()
    {
        if (nowCol!=null)
        {
            nowCol.enabled = false;
        }
    }

    IEnumerator WalkCor()
    {
        // Tweens x toward 5 times the facing x component over 3 s, so facing +x ends at x 5; after
        // 3 s the animator goes back to Wait unless it is already in Die.
        enemy.etw = transform.DOMoveX(5 * transform.forward.x, 3).SetEase(Ease.Linear);
        yield return new WaitForSeconds(3f);
        var info = anim.GetCurrentAnimatorStateInfo(0);
        if (info.fullPathHash != Animator.StringToHash("Base Layer.Die"))
        {
            anim.CrossFadeInFixedTime("Wait", 0.3f);
        }
    }
}
