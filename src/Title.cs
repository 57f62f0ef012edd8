/*
 * Shows the title screen: Awake fixes the frame rate at 30, sets the starting camera effect values
 * and starts a 1.5-second delay, after which the first tap starts the effect reset and loads the
 * Menu scene 3 seconds later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.Advertisements;

public class Title : MonoBehaviour
{
    private ParticleSystem particle;
    private AudioSource audioSource;
    private Panel panelScript;
    private CameraEffectController cec;
    
    private bool ok;

    private void Awake()
    {
        Application.targetFrameRate = 30;
        particle = GetComponent<ParticleSystem>();
        audioSource = GetComponent<AudioSource>();
        cec = GetComponent<CameraEffectController>();
        cec.CorrectionChange(1.8f,0);
        cec.FadeChange(0.5f,0);
        cec.CornerChange(1,0);

        // Ok is the only place that sets the flag Update checks, so it must be started here for
        // taps to register.
        StartCoroutine(Ok());
    }
    private void Update()
    {
        // Taps are ignored until Ok sets this flag, 1.5 seconds after Awake, and after the first one.
        if(ok)
        {
            if(Input.GetMouseButtonDown(0))
            {
                ok = false;
                StartCoroutine(ChangeScene());
            }
        }
    }

    private IEnumerator Ok()
    {
        yield return new WaitForSeconds(1.5f);

        ok = true;
    }
    private IEnumerator ChangeScene()
    {
        cec.ResetFloat(2);

        yield return new WaitForSeconds(3);

        SceneManager.LoadScene("Menu");
    }
}
