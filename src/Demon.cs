/*
 * Drives a boss's attack pattern. AnimRandomChange picks one of seven attacks at random and
 * cross-fades the Animator into the state of the same name. The other public methods enable the
 * matching hit collider, shake the camera, dash forward or launch a dokuObj copy. Awake finds
 * those colliders by child name under an Attacks object. nowCol holds the last collider that was
 * enabled, so ColDestroy can disable it. Tweens stored in the shared Enemy.etw field are killed on
 * the next pick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Demon : MonoBehaviour
{
    /// <summary>
    /// The order matters: AnimRandomChange maps random integers 0 to 6 onto these members, and
    /// their names double as Animator state names.
    /// </summary>
    private enum AttackEnum { Chop, Swing, Spin, Heavy, Jump, Doku, Run}

    GameObject player;
    Enemy enemy;
    Animator anim;
    Collider chopC;
    Collider swingC;
    Collider spinC;
    Collider heavyC;
    Collider jumpC;
    Collider nowCol;

    AttackEnum ae;
    [SerializeField]
    GameObject dokuObj;
    bool running;

    void Awake()
    {
        enemy = GetComponent<Enemy>();
        player = GameObject.FindGameObjectWithTag("Player");
        anim = GetComponent<Animator>();
        // Only direct children named Attacks are searched. A collider whose child is missing stays
        // null, and its attack method would throw.
        foreach (Transform tra in transform)
        {
            if (tra.name == "Attacks")
            {
                foreach (Transform attack in tra.transform)
                {
                    if (attack.name == "chop")
                    {
                        chopC = attack.GetComponent<Collider>();
                    }
                    else if (attack.name == "swing")
                    {
                        swingC = attack.GetComponent<Collider>();
                    }
                    else if (attack.name == "spin")
                    {
                        spinC = attack.GetComponent<Collider>();
                    }
                    else if (attack.name == "heavy")
                    {
                        heavyC = attack.GetComponent<Collider>();
                    }
                    else if (attack.name == "jump")
                    {
                        jumpC = attack.GetComponent<Collider>();
                    }
                }
            }
        }
    }

    public void Waiting()
    {
        Vector3 lookPos = player.transform.position;
        lookPos.y = 0f;
        // Storing the turn tween in enemy.etw lets AnimRandomChange stop it and lets the hit stop
        // receive it on death.
        enemy.etw = transform.DOLookAt(lookPos, 0.5f);
    }

    public void AnimRandomChange()
    {
        enemy.etw.Kill();

        // Range gives 0 to 7. Folding 7 into 6 gives Run two chances in eight and every other
        // attack one in eight.
        int num = Random.Range(0, 8);
        if (num == 7) num = 6;

        ae = (AttackEnum)System.Enum.ToObject(typeof(AttackEnum), num);

        switch( ae )
        {
            case AttackEnum.Run:
                StartCoroutine(WalkCor());
                break;
        }

        // The state is played even for Run, so WalkCor's movement runs alongside the Run
        // animation.
        anim.CrossFadeInFixedTime(ae.ToString(), 0.3f);
    }

    public void Swing()
    {
        swingC.enabled = true;
        // Only the most recent collider is tracked. If two attacks enabled colliders without a
        // ColDestroy between them, the earlier one would stay on.
        nowCol = swingC;
    }

    public void Heavy()
    {
        Camera.main.DOShakePosition(0.5f, 2, 10, 90).SetEase(Ease.Linear);
        heavyC.enabled = true;
        nowCol = heavyC;
    }

    public void JumpStart()
    {
        // The step is relative: 5 units along the facing's X component, so facing fully left moves
        // it 5 units toward negative X.
        transform.DOMoveX(transform.position.x + 5f * transform.forward.x, 0.5f).SetEase(Ease.Linear);
    }

    public void Jump()
    {
        jumpC.enabled = true;
        nowCol = jumpC;
    }

    public void Spin()
    {
        spinC.enabled = true;
        nowCol = spinC;
    }

    public void Chop()
    {
        chopC.enabled = true;
        nowCol = chopC;
    }

    public void Doku()
    {
        // The copy spawns 2.5 units up and one unit forward, glides for 3 seconds toward a point 7
        // units ahead of the boss, and is destroyed when the glide ends.
        GameObject obj = Instantiate(dokuObj, transform.position + Vector3.up * 2.5f + transform.forward, transform.rotation);
        obj.transform.DOMove(transform.position + transform.forward * 7f, 3f).SetEase(Ease.Linear);
        Destroy(obj, 3f);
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
        // The tween goes in etw, so a new attack pick or the death hit stop can act on it
        // mid-walk.
        enemy.etw = transform.DOMoveX(5f * transform.forward.x, 2f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(2f);
        var info = anim.GetCurrentAnimatorStateInfo(0);
        // Returning to Wait is skipped once the Die state is playing, so the death animation is
        // not overridden after the 2-second walk.
        if (info.fullPathHash != Animator.StringToHash("Base Layer.Die"))
            anim.CrossFadeInFixedTime("Wait", 0.3f);
    }

    public void Die()
    {
        // Only this component is removed, so the GameObject, Animator and Enemy stay in place.
        Destroy(this);
    }
}
