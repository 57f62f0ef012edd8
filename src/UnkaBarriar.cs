/*
 * Keeps the barrier collider on for about 5 s after each activation by re-enabling it every 0.1 s
 * for 50 steps, then deactivates the object.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class UnkaBarriar : MonoBehaviour
{
    Collider mycol;

    private void Awake()
    {
        mycol = GetComponent<Collider>();
    }

    private void OnEnable()
    {
        StartCoroutine(Fire());
    }

    IEnumerator Fire()
    {
        for (int i = 0; i < 50; i++)
        {
            mycol.enabled = true;
            yield return new WaitForSeconds(0.1f);
        }
        gameObject.SetActive(false);
    }
}
