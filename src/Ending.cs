/*
 * Runs the credits scene. A staff roll rises every frame, and slashes push it further ahead. Once
 * it passes 3800, a five-second black fade starts and the Title scene loads six seconds later. The
 * attached Enemy becomes playable half a second after Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class Ending : MonoBehaviour
{
    private Enemy enemy;

    [SerializeField]
    private GameObject stuffRoll;

    [SerializeField]
    private Image anten;
    private bool antened;

    void Awake()
    {
        enemy = GetComponent<Enemy>();
        StartCoroutine(BePlayableCor());
    }

    private IEnumerator BePlayableCor()
    {
        yield return new WaitForSeconds(0.5f);
        enemy.BePlayable();
    }

    // Update is called once per frame
    void Update()
    {
        // The step is per frame, not per second, so the scroll speed depends on frame rate.
        stuffRoll.transform.localPosition += Vector3.up * 1.7f;
        if (stuffRoll.transform.localPosition.y >= 3800f && !antened)
        {
            // The flag stops the fade and the scene load from starting again on every later frame.
            antened = true;
            anten.DOColor(Color.black, 5f);

            StartCoroutine(Fin());
        }
    }

    IEnumerator Fin()
    {
        yield return new WaitForSeconds(6f);

        SceneManager.LoadScene("Title");
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Slash"))
        {
            // Each slash skips the roll 100 units ahead, which brings the 3800 threshold sooner.
            stuffRoll.transform.localPosition += Vector3.up * 100f;
        }
    }
}
