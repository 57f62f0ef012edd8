/*
 * Runs the Unka boss enemy. AnimRandomChange kills the Enemy tween, picks one of eight actions and
 * cross-fades the animator to the state of that name. Attack methods enable a hitbox cached in
 * Awake and store it in nowCol for ColDestroy. Shot, Stump and FlyMeteo drive separate serialized
 * objects: a projectile, a barrier and a meteor. FlyStart disables the body collider and
 * FlyMeteoEnd restores it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;


public class Unka : MonoBehaviour
{
    GameObject player;
    Enemy enemy;
    Animator anim;

    Collider biteC;
    Collider clawC;
    Collider breathC;
    Collider wingC;
    Collider stumpC;

    Collider shotcol;

    Collider nowCol;

    Collider mycol;
    
    enum AttackEnum
    {
        Bite,Claw,Fly,Breath,Wing,Stump,Shot,Walk
    }
    AttackEnum ae;

    [SerializeField] ParticleSystem breathPs;
    [SerializeField] GameObject shot;
    [SerializeField] GameObject meteo;
    [SerializeField] GameObject barriar;

    bool walking;

    private void Awake()
    {
        enemy = GetComponent<Enemy>();
        player = GameObject.FindGameObjectWithTag("Player");
        anim = GetComponent<Animator>();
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
                    else if (attack.name == "wing")
                    {
                        wingC = attack.GetComponent<Collider>();
                    }
                    else if (attack.name == "stump")
                    {
                        stumpC = attack.GetComponent<Collider>();
                    }
                }
            }
        }
        // shot must be assigned in the inspector, because its collider is read here once and then
        // reused by ShotCor.
        shotcol = shot.GetComponent<Collider>();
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
        // Range(0, 8) spans all eight values, from Bite through Walk.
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
        // Lunges 5 units along the facing x in 0.3 s, so at x 2 facing +x it moves to x 7.
        transform.DOMoveX(transform.position.x + transform.forward.x * 5, 0.3f);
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

    public void Wing()
    {
        enemy.EndParryable();
        wingC.enabled = true;
        nowCol = wingC;
    }

    public void Stump()
    {
        stumpC.enabled = true;
        nowCol = stumpC;
        // Turns on the barrier object as well as the stump hitbox; nowCol tracks only the hitbox,
        // so ColDestroy leaves the barrier active.
        barriar.SetActive(true);
    }

    public void ShotStart()
    {
        // Steps back 2 units along the facing x over 0.5 s.
        transform.DOMoveX(transform.position.x - transform.forward.x * 2, 0.5f);
    }

    public void Shot()
    {
        StartCoroutine(ShotCor());
    }

    IEnumerator ShotCor()
    {
        // The projectile starts at the breath particle position, flies 20 units along the facing
        // direction over 2 s and is hidden after the same 2 s; its collider is not in nowCol, so
        // ColDestroy does not affect it.
        shot.SetActive(true);
        shot.transform.position = breathPs.transform.position;
        shotcol.enabled = true;
        shot.transform.DOMove(shot.transform.position + transform.forward * 20, 2f);
        yield return new WaitForSeconds(2f);
        shot.SetActive(false);
    }

    public void ColDestroy()
    {
        if (nowCol!=null)
        {
            nowCol.enabled = false;
        }
    }

    public void FlyStart()
    {
        mycol.enabled = false;
        // Moves to the world origin and turns to a fixed yaw of -125 degrees over 2 s while the
        // body collider is off.
        transform.DOMove(Vector3.zero, 2f);
        transform.DORotate(new Vector3(0, -125, 0), 2f,RotateMode.Fast);
    }

    public void FlyMeteo()
    {
        breathPs.Play();
        meteo.SetActive(true);
    }

    public void FlyMeteoEnd()
    {
        // Only restores the body collider; the meteor object is not hidden here.
        mycol.enabled = true;
    }

    IEnumerator WalkCor()
    {
        enemy.etw = transform.DOMoveX(5 * transform.forward.x, 2).SetEase(Ease.Linear);
        yield return new WaitForSeconds(2f);
        var info = anim.GetCurrentAnimatorStateInfo(0);
        if (info.fullPathHash != Animator.StringToHash("Base Layer.Die"))
        {
            anim.CrossFadeInFixedTime("Wait", 0.3f);
        }
    }

    public void Die()
    {
        // Removes only this script component, leaving the GameObject in the scene.
        Destroy(this);
    }
}
