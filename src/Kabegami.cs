/*
 * Lets the player cycle through unlocked wallpapers and shows a one-time unlock notice. Awake sets
 * the highest selectable index to the saved clear count plus one and restores the last chosen
 * wallpaper. Start shows the notice when a pending unlock number was saved. The arrow handlers
 * wrap through indices 0 to that maximum and save each choice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Kabegami : MonoBehaviour
{
    [SerializeField] SpriteSet[] spriteSets = default;
    [SerializeField] Image image = default;
    private int nowInt = 0;
    [SerializeField] Text titleText = default;
    private int availebleInt;
    [SerializeField] GameObject kabegaming = default;
    [SerializeField] Text kabegamingTxt = default;
    [System.Serializable]
    public class SpriteSet
    {
        public Sprite sprite;
        public string str;
    }

    private void Awake()
    {
        if (!ES2.Exists("clear"))
        {
            // On the first run zero clears are recorded, which makes indices 0 and 1 selectable.
            ES2.Save(0, "clear");
            availebleInt = 1;
        }
        else
        {
            availebleInt = ES2.Load<int>("clear") + 1;
        }
        if (!ES2.Exists("kabegami"))
        {
            ES2.Save(0, "kabegami");
            image.sprite = spriteSets[0].sprite;
        }
        else
        {
            int i = ES2.Load<int>("kabegami");
            image.sprite = spriteSets[i].sprite;
            nowInt = i;
            titleText.text = spriteSets[i].str;
        }
    }

    private void Start()
    {
        if (ES2.Exists("kabegaming"))
        {
            int i = ES2.Load<int>("kabegaming");
            if (i != 0)
            {
                // The pending value is cleared before the notice is shown, so it appears only
                // once.
                ES2.Save(0, "kabegaming");
                StartCoroutine(Kabegaming(i));
            }
        }
    }

    IEnumerator Kabegaming(int i)
    {
        // The notice names the wallpaper at i + 1, e.g. a saved 2 announces entry 3.
        kabegamingTxt.text = "壁紙「" + spriteSets[i + 1].str + "」を手に入れた。";
        kabegaming.transform.DOScaleY(1, 0.3f);
        yield return new WaitForSeconds(3);
        kabegaming.transform.DOScaleY(0, 0.3f);
    }
    public void InputRight()
    {
        // The index wraps: with a clear count of 2 the maximum is 3, so Right from 3 goes to 0 and
        // Left from 0 goes to 3.
        if (nowInt < availebleInt)
        {
            nowInt++;
        }
        else
        {
            nowInt = 0;
        }
        titleText.text = spriteSets[nowInt].str;
        image.sprite = spriteSets[nowInt].sprite;
        ES2.Save(nowInt, "kabegami");
    }

    public void InputLeft()
    {
        if (nowInt > 0)
        {
            nowInt--;
        }
        else
        {
            nowInt = availebleInt;
        }
        titleText.text = spriteSets[nowInt].str;
        image.sprite = spriteSets[nowInt].sprite;
        ES2.Save(nowInt, "kabegami");
    }
}
