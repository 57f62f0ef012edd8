/*
 * Drives a paper-drawing camera filter by tweening three private floats and copying them into the
 * filter every frame while it is enabled. ResetFloat moves them to (0, 1, 1), which are also their
 * starting values, and Clear moves them to (1, 0, 0). Other scripts enable the filter, tween it
 * and can disable it after a delay.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraEffectController : MonoBehaviour
{

    public CameraFilterPack_Drawing_Paper3 paper3;
    float correction = 0;
    float fade = 1;
    float corner = 1;

    private void Awake()
    {
        paper3 = Camera.main.GetComponent<CameraFilterPack_Drawing_Paper3>();
    }

    public void ResetFloat(float time)
    {
        CorrectionChange(0, time);
        FadeChange(1, time);
        CornerChange(1, time);
    }

    public void Clear(float time)
    {
        CorrectionChange(1, time);
        FadeChange(0, time);
        CornerChange(0, time);
    }

    public void CorrectionChange(float end, float time)
    {
        // Only the cached field is tweened; Update pushes it to the filter, so a value changed
        // while the filter is disabled takes effect once it is enabled again.
        DOTween.To(() => correction, x => correction = x, end, time).SetEase(Ease.Linear);
    }
    public void FadeChange(float end, float time)
    {
        DOTween.To(() => fade, x => fade = x, end, time).SetEase(Ease.Linear);
    }

    public void CornerChange(float end, float time)
    {
        DOTween.To(() => corner, x => corner = x, end, time).SetEase(Ease.Linear);
    }

    public IEnumerator DestroyEffectCor(float time)
    {
        yield return new WaitForSeconds(time);
        paper3.enabled = false;
    }

    public void EnableEffect()
    {
        paper3.enabled = true;
    }
    // Update is called once per frame
    void Update()
    {
        if (paper3.enabled)
        {
            paper3.Pencil_Correction = correction;
            paper3.Fade_With_Original = fade;
            paper3.Corner_Lose = corner;
        }
    }
}
