/*
 * Each activation waits one second, keeps its collider on through 25 steps of 0.2 s (about 5 s),
 * then switches it off and deactivates.
 */
using DG.Tweening.Plugins;
using System.Collections;
using UnityEngine;

public class Spark : MonoBehaviour
{
    Collider col;

    private void Awake()
    {
        col = GetComponent<Collider>();
    }

    private void OnEnable()
    {
        StartCoroutine(Sparking());
    }

    IEnumerator Sparking()
    {
        yield return new WaitForSeconds(1);
        for (int i = 0; i < 25; i++)
        {
            col.enabled = true;

            yield return new WaitForSeconds(0.2f);
        }
        col.enabled = false;
        gameObject.SetActive(false);
    }
}
