/*
 * Each activation re-enables the meteor collider every 0.2 s for 25 steps, about 5 s in all, and
 * then deactivates the object.
 */
using UnityEngine;
using System.Collections;

public class UnkaMeteo : MonoBehaviour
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
        for (int i = 0; i < 25; i++)
        {
            mycol.enabled = true;
            yield return new WaitForSeconds(0.2f);
        }
        gameObject.SetActive(false);
    }
}
