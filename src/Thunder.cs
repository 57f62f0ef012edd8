/*
 * Strikes five times per activation, each time at the player's current x: play the effect, wait
 * one second, keep the collider on for 0.1 s, then pause 0.4 s. That is 7.5 s in all before
 * deactivating.
 */
using DG.Tweening.Plugins;
using System.Collections;
using UnityEngine;

public class Thunder : MonoBehaviour
{
    GameObject player;

    Collider col;
    ParticleSystem ps;

    private void Awake()
    {
        col = GetComponent<Collider>();
        player = GameObject.FindWithTag("Player");
        ps = GetComponent<ParticleSystem>();
    }

    private void OnEnable()
    {
        StartCoroutine(Thundering());
    }

    IEnumerator Thundering()
    {
        for (int i = 0; i < 5; i++)
        {
            Vector3 pos = transform.position;
            ps.Play();
            // Only x follows the player, and the player can move away during the one-second
            // warning.
            pos.x = player.transform.position.x;
            transform.position = pos;
            yield return new WaitForSeconds(1);
            col.enabled = true;

            yield return new WaitForSeconds(0.1f);

            col.enabled = false;

            yield return new WaitForSeconds(0.4f);
        }
        gameObject.SetActive(false);
    }
}
