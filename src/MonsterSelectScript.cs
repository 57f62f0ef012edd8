/*
 * Handles the level-select screen. Choosing a level swaps which preview object is shown and
 * displays that level's saved best time, and starting a battle fades the camera filter out and
 * then loads the scene named after the level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MonsterSelectScript : MonoBehaviour
{

    [SerializeField] UnityEngine.UI.Text higeText = default;
    int monsterLevel;
    MonsterSelect monsterSelect;

    CameraEffectController cec;
    [SerializeField] GameObject[] monsterSelectObj = default;
    [SerializeField] AudioSource startSE = default;

    private void Awake()
    {
        monsterSelect = Resources.Load("MonsterSelectParam") as MonsterSelect;
        cec = GetComponent<CameraEffectController>();
    }

    public void LevelSelect(int lv)
    {
        // monsterLevel starts at 0, so the first call hides entry 0 before showing the chosen one.
        monsterSelectObj[monsterLevel].SetActive(false);
        monsterLevel = lv;
        monsterSelectObj[monsterLevel].SetActive(true);

        // The keys start with the level number, e.g. level 2 reads "2highMin" and "2highSec".
        // Seconds are not zero-padded, so 1 min 5 s shows as TIME 1:5.
        if (ES2.Exists(lv + "highMin"))
        {
            int min = ES2.Load<int>(lv + "highMin");
            int sec = ES2.Load<int>(lv + "highSec");
            higeText.text = "TIME " + min + ":" + sec;
        }
        else
        {
            higeText.text = string.Empty;
        }
    }

    public void BattleStart()
    {
        StartCoroutine(BattleStartCor());
    }

    IEnumerator BattleStartCor()
    {
        startSE.PlayOneShot(startSE.clip);
        cec.EnableEffect();
        cec.FadeChange(1, 2);
        cec.CornerChange(1, 2);
        cec.CorrectionChange(0, 2);
        yield return new WaitForSeconds(3);
        // Loads, for example, Battle2 for level 2; that scene must be in the build settings.
        SceneManager.LoadScene("Battle" + monsterLevel);
    }
}
