/*
 * Freezes the player and enemy for a hit-stop: both animators stop, and the player's tween pauses
 * and later resumes, while the enemy's tween is killed without completing. Afterwards both
 * animator speeds are set to 1 rather than restored to earlier values.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

using UnityEngine;

public class HitStop : MonoBehaviour {
    GameObject player;
    GameObject enemy;
    Player playerSc;

    Animator playerAnim;
    Animator enemyAnim;

    private void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        enemy = GameObject.FindGameObjectWithTag("Enemy");
        playerSc = player.GetComponent<Player>();
        playerAnim = player.GetComponent<Animator>();
        enemyAnim = enemy.GetComponent<Animator>();
    }

    public IEnumerator HitStopCor(float stopTime,Tweener ptw,Tweener etw)
    {
        playerAnim.speed = 0;
        enemyAnim.speed = 0;
        ptw.Pause();
        etw.Kill(false);

        yield return new WaitForSeconds(stopTime);
        ptw.Play();
        playerAnim.speed = 1;
        enemyAnim.speed = 1;
    }
}
