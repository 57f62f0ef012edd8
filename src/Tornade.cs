using DG.Tweening.Plugins;
using System.Collections;
using UnityEngine;

public class Tornade : MonoBehaviour
{
    Collider col;

    private void Awake()
    {
        col = GetComponent<Collider>();
    }

    private void OnEnable()
    {
        StartCoroutine(Tornading());
    }

    /// <summary>
    /// After a 1 s delay, pulses 50 × 0.2 s (about 10 s). The collider is turned off before
    /// deactivation, so it stays off through the delay on the next OnEnable.
    /// </summary>
    IEnumerator Tornading()
    {
        yield return new WaitForSeconds(1);
        for (int i = 0; i < 50; i++)
        {
            col.enabled = true;

            yield return new WaitForSeconds(0.2f);
        }
        col.enabled = false;
        gameObject.SetActive(false);
    }
}
