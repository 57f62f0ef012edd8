/*
 * Runs a purple dragon enemy that picks one of eight actions at random and cross-fades the
 * animator to the state of that name. Awake caches the body collider and five attack colliders
 * from the Attacks child. FlyReady turns the body collider off and Land turns it back on. Attack
 * methods record their hitbox in nowCol so that ColDestroy can disable it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;


public class Purple : MonoBehaviour
{
    GameObject player;
    Enemy enemy;
    Animator anim;

    Collider biteC;
    Collider clawC;
    Collider breathC;
    Collider roarC;
    Collider flyC;

    Collider nowCol;

    Collider mycol;
    
    enum AttackEnum
    {
        Bite,Claw,Run,Fly,Breath,Roar,Walk,FlyMove
    }
    AttackEnum ae;

    [SerializeField] ParticleSystem roarPs;
    [SerializeField] ParticleSystem breathPs;
    [SerializeField] ParticleSystem flyBreathPs;

    bool walking;

    private void Awake()
    {
        enemy = GetComponent<Enemy>();
        player = GameObject.FindGameObjectWithTag("Player");
        anim = GetComponent<Animator>();
        // The body collider is cached apart from the attack hitboxes so FlyReady can disable it
        // and Land can re-enable it.
        mycol = GetComponent<Collider>();
        foreach (Transform tra in transform)
        {
            if (tra.name=="Attacks")
            {
                foreach (Transform attack in tra.transform)
                {
                    if (attack.name=="bite")
                    {
                        biteC = attack.GetComponent<Collider>();
                    }
                    else if (attack.name=="claw")
                    {
                        clawC = attack.GetComponent<Collider>();
                    }
                    else if (attack.name == "breath")
                    {
                        breathC = attack.GetComponent<Collider>();
                    }
                    else if (attack.name == "fly")
                    {
                        flyC = attack.GetComponent<Collider>();
                    }else if (attack.name == "roar")
                    {
                        roarC = attack.GetComponent<Collider>();
                    }
                }
            }
        }
    }

    public void Waiting()
    {
        var pos = player.transform.position;
        pos.y = 0;
        enemy.etw = transform.DOLookAt(pos, 1f, AxisConstraint.None);
    }

    

    public void AnimRandomChange()
    {
        enemy.etw.Kill();
        // Range(0, 8) covers every enum value, so Run, Fly, Roar and FlyMove are chosen as well;
        // only Walk starts a movement coroutine here.
        int m = UnityEngine.Random.Range(0, 8);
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

    public void Bite()
    {
        biteC.enabled = true;
        nowCol = biteC;
    }

    public void Claw()
    {
        clawC.enabled = true;
        nowCol = clawC;
    }

    public void Breath()
    {
        breathPs.Play();
        breathC.enabled = true;
        nowCol = breathC;
    }

    public void FlyReady()
    {
        mycol.enabled = false;
        // In the Fly state the x tween stops 5 units short of the player on the facing side, so a
        // player at x 10 with the dragon facing +x gives x 5 after 3 s; otherwise x moves to 5
        // times the facing x over 5 s.
        if (anim.GetCurrentAnimatorStateInfo(0).fullPathHash==Animator.StringToHash("Base Layer.Fly"))
        {
            transform.DOMoveX(player.transform.position.x - transform.forward.x * 5, 3f);
        }
        else
        {
            transform.DOMoveX(transform.forward.x * 5, 5f);
        }
    }

    public void Fly()
    {
        flyC.enabled = true;
        nowCol = flyC;
        flyBreathPs.Play();
    }

    public void Land()
    {
        // Re-enables the body collider that FlyReady switched off.
        mycol.enabled = true;
    }

    public void Roar()
    {
        roarC.enabled = true;
        nowCol = roarC;
        roarPs.Play();
    }
    
    public void AwakeRoar()
    {
        // Plays only the roar particles, with no hitbox and no change to nowCol, unlike Roar.
        roarPs.Play();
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
        // Walk lasts 5 s here, and the wait matches the tween, so the return to Wait comes as the
        // move ends.
        enemy.etw = transform.DOMoveX(5 * transform.forward.x, 5).SetEase(Ease.Linear);
        yield return new WaitForSeconds(5f);
        var info = anim.GetCurrentAnimatorStateInfo(0);
        if (info.fullPathHash != Animator.StringToHash("Base Layer.Die"))
        {

            anim.CrossFadeInFixedTime("Wait", 0.3f);
        }
    }

    public void Die()
    {
        Destroy(this);
    }
}
