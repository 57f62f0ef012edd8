/*
 * Runs the menu screen: it fades the camera filter in, toggles the submenu panels with
 * slide-and-scale tweens, and plays a pooled hit particle with a sound wherever the screen is
 * clicked. Sixteen particles are instantiated once in Awake and reused, and a click gets an effect
 * only if one of them has stopped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class MenuScene : MonoBehaviour
{
    [SerializeField] GameObject[] menuChild = default;
    List<ParticleSystem> damageParPool;

    UnityEngine.UI.Slider[] soundSlider;
    UnityEngine.UI.Slider[] colorSlider;

    MonsterSelect monsterSelect;
    int monsterLevel;

    int monsterNum;

    CameraEffectController cec;

    AudioSource seSound;

    private void Awake()
    {
        damageParPool = new List<ParticleSystem>();

        // The HitEffect prefab must be under a Resources folder, and each pooled copy needs a
        // ParticleSystem on its root.
        var prefabObject = Resources.Load("HitEffect") as GameObject;
        for (int i = 0; i < 16; i++)
        {
            var particle = Instantiate(prefabObject).GetComponent<ParticleSystem>();
            damageParPool.Add(particle);
        }
        monsterSelect = Resources.Load("MonsterSelectParam") as MonsterSelect;

        cec = GetComponent<CameraEffectController>();

        // Snaps the filter to its reset values with a zero-length tween, then tweens it to the
        // cleared values over one second.
        cec.ResetFloat(0);
        cec.Clear(1);

        seSound = GetComponent<AudioSource>();
    }
    // Update is called once per frame
    void Update()
    {

        if (Input.GetMouseButtonDown(0))
        {
            var pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            pos.z = -5;
            HitEffect(pos);
        }
    }

    public void MenuNarabe(int whatMenu)
    {
        StartCoroutine(MenuNarabeCor(whatMenu));
    }

    IEnumerator MenuNarabeCor(int whatMenu)
    {
        // Clicking the open menu closes it; otherwise the other menus shrink and this one slides
        // in. A menu shrunk by opening another is still active but no longer open.
        if (menuChild[whatMenu].activeInHierarchy && menuChild[whatMenu].transform.localScale.x > 0)
        {
            // Slides the panel out to local x -500 while it shrinks, and deactivates it once both
            // 0.2 s tweens have had time to finish.
            menuChild[whatMenu].transform.DOLocalMove(new Vector3(-500, 0, 0), 0.2f);
            menuChild[whatMenu].transform.DOScale(0, 0.2f);
            yield return new WaitForSeconds(0.2f);
            menuChild[whatMenu].SetActive(false);
        }
        else
        {
            for (int i = 0; i < menuChild.Length; i++)
            {
                if (i != whatMenu)
                {
                    menuChild[i].transform.DOScale(0, 0.2f);
                }
            }
            menuChild[whatMenu].SetActive(true);
            menuChild[whatMenu].transform.DOLocalMove(new Vector3(-150, 0, 0), 0.2f);
            menuChild[whatMenu].transform.DOScale(1, 0.2f);
        }
    }

    void HitEffect(Vector3 pos)
    {
        foreach (var particle in damageParPool)
        {
            // Takes the first idle particle; if all sixteen are playing, the click gets no effect
            // or sound.
            if (particle.isStopped)
            {
                particle.Play();
                // The z of -5 set in Update is replaced here, so every effect sits at z -15.
                pos.z = -15;
                particle.transform.position = pos;
                // Rotate adds to the current rotation, so a reused particle's angle keeps
                // accumulating.
                particle.transform.Rotate(Vector3.forward * Random.Range(0, 180f));
                seSound.PlayOneShot(seSound.clip);
                break;
            }
        }
    }
}
