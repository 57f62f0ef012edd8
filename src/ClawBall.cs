/*
 * A projectile that, on each activation, faces the Player-tagged object and flies straight along
 * that heading, deactivating itself when a Slash-tagged trigger hits it or after five seconds.
 */
using DG.Tweening.Plugins;
using System.Collections;
using UnityEngine;

public class ClawBall : MonoBehaviour
{
    GameObject player;
    public float speed;

    private void OnEnable()
    {
        player = GameObject.FindWithTag("Player");
        transform.LookAt(player.transform);

        StartCoroutine(SetFalse());
        GetComponent<Collider>().enabled = true;
    }

    IEnumerator SetFalse()
    {
        yield return new WaitForSeconds(5);
        gameObject.SetActive(false);
    }

    private void Update()
    {
        if (Time.timeScale > 0)
        {
            // speed is distance per frame, not per second, and nothing moves while the game is
            // paused.
            transform.position += transform.forward * speed;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Slash"))
        {
            gameObject.SetActive(false);
        }
    }
}
