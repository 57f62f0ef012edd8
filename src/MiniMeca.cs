/*
 * Runs a small mech enemy on the same cycle. AnimRandomChange kills the Enemy tween, picks Feed,
 * Walk, Fly or Biim at random and cross-fades to the state of that name. Feed, Fly and Biim each
 * enable their cached hitbox and store it in nowCol for ColDestroy; Fly also dashes the body
 * forward, and Biim plays the beam particles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;


public class MiniMeca : MonoBehaviour
{
    GameObject player;
    Enemy enemy;
    Animator anim;

    Collider feedC;
    Collider biimC;
    Collider flyC;

    Collider nowCol;
    
    enum AttackEnum
    {
        Feed,Walk,Fly,Biim,None
    }
    AttackEnum ae;

    [SerializeField] ParticleSystem breathPs;

    bool running;

    private void Awake()
    {
        enemy = GetComponent<Enemy>();
        player = GameObject.FindGameObjectWithTag("Player");
        anim = GetComponent<Animator>();
        // Attack colliders are matched by the child names feed, fly and biim under Attacks, and
        // any other names are ignored.
        foreach (Transform tra in transform)
        {
            if (tra.name=="Attacks")
            {
                foreach (Transform attack in tra.transform)
                {
                    if (attack.name == "feed")
                    {
                        feedC = attack.GetComponent<Collider>();
                    }
                    else if (attack.name == "fly")
                    {
                        flyC = attack.GetComponent<Collider>();
                    }
                    else if(attack.name == "biim")
                    {
                        biimC = attack.GetComponent<Collider>();
                    }
                }
            }
        }
    }

    public void Waiting()
    {
        var pos = player.transform.position;
        pos.y = 0;
        enemy.etw = transform.DOLookAt(pos, 0.5f, AxisConstraint.None);
    }

    

    public void AnimRandomChange()
    {
        enemy.etw.Kill();
        // Range(0, 4) yields 0 to 3, which covers Feed through Biim, so None never comes up.
        int m = UnityEngine.Random.Range(0, 4);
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

    public void Feed()
    {
        feedC.enabled = true;
        nowCol = feedC;
    }

    public void Fly()
    {
        flyC.enabled = true;
        nowCol = flyC;
        // Moves 10 units along the facing direction over 2 s; this tween is not stored in
        // enemy.etw, so AnimRandomChange does not kill it.
        transform.DOMove(transform.position + transform.forward * 10, 2f).SetEase(Ease.Linear);
    }

    public void Biim()
    {
        biimC.enabled = true;
        nowCol = biimC;
        breathPs.Play();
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
        // The x tween lasts 3.5 s but Wait is cross-faded after 3 s, so the last half second of
        // movement overlaps the Wait state.
        enemy.etw = transform.DOMoveX(5 * transform.forward.x, 3.5f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(3f);
        var info = anim.GetCurrentAnimatorStateInfo(0);
        if (info.fullPathHash != Animator.StringToHash("Base Layer.Die"))
        {
            anim.CrossFadeInFixedTime("Wait", 0.3f);
        }
    }

    public void Die()
    {
        // Removes only this component; the GameObject and its other components stay.
        Destroy(this);
    }
}
