/*
 * Steps a wrapping index through a set of tip panels, showing each title, and opens or closes the
 * chosen panel with a scale tween.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Tips : MonoBehaviour
{
    [SerializeField]
    private GameObject[] tips;

    [SerializeField]
    private GameObject parent;

    private GameObject nowTip;

    private int nowInt;

    [SerializeField]
    private string[] TipsTitle;

    [SerializeField]
    private Text titleText;

    public void InputRight()
    {
        // Wraps both ways: with three tips, right from 2 goes to 0 and left from 0 goes to 2.
        if(nowInt < tips.Length-1)
        {
            nowInt++;
        }
        else
        {
            nowInt = 0;
        }

        titleText.text = TipsTitle[nowInt];
    }

    public void InputLeft()
    {
        if(nowInt > 0)
        {
            nowInt--;
        }
        else
        {
            nowInt = tips.Length-1;
        }

        titleText.text = TipsTitle[nowInt];
    }

    public void InputTips()
    {
        tips[nowInt].SetActive(true);

        nowTip = tips[nowInt];

        parent.transform.DOScale(1,0.3f);
    }

    public void Finish()
    {
        // nowTip is only set by InputTips, so Finish needs a prior InputTips call.
        nowTip.SetActive(false);

        parent.transform.DOScale(0,0.3f);
    }
}
