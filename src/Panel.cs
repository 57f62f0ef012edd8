/*
 * Fades the attached Image from opaque black to fully clear over 1.5 seconds at scene start, using
 * a DOTween color tween.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Panel : MonoBehaviour
{
    private Image myImg;

    private string colorSt = "color";

    private void Awake()
    {
        myImg = GetComponent<Image>();

        myImg.color = Color.black;
    }

    private void Start()
    {
        SceneStart();
    }
    private void SceneStart()
    {
        myImg.DOColor(Color.clear,1.5f);
    }
}
