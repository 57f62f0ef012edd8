/*
 * Runs a timed survival battle whose settings and records are kept in PlayerPrefs. Awake spawns
 * the creator prefab as many times as the saved selection, and when that selection is non-zero a
 * countdown starts from 30 s. Each kill raises the score and adds 0.05 s. At zero time, or on a
 * failing GameOver call, the game-over panel appears and time stops, with a better kill count
 * saved as the high score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.Advertisements;

public class SystemManager : MonoBehaviour
{
    public int slashedNum = 0;
    public Text scoreTxt;
    public GameObject gameOverObj;
    public Text gotxt;
    public Text highScore;
    public Text lastTime;
    public Text timePlus;
    public GameObject stops;
    bool stoped;
    private float time = 30;
    int adInt = 0;
    public GameObject creater;

    public ParticleSystem spPar;

    public Collider spCol;

    private int ads;
    public AudioSource aS;
    private void Awake()
    {
        ads = PlayerPrefs.GetInt("ads");
            int i = PlayerPrefs.GetInt("select");
            // With a selection of 0 nothing is spawned, and Start does not start the countdown.
            for (int j = 0; j < i; j++)
            {
                Instantiate(creater);
            }
    }

    private void Start()
    {
        int higeInt = PlayerPrefs.GetInt("hige");
        highScore.text = "最高記録：" + higeInt.ToString("") + "体";

        if (PlayerPrefs.GetInt("select") != 0)
        {
            StartCoroutine(TimeCount());
        }

    }

    private void Update()
    {
        // The cast truncates, so 12.95 s shows as 12.
        int timeInt = (int)time;
        lastTime.text = "残り時間：" + timeInt.ToString("");

        if (Input.GetMouseButtonDown(1))
        {
            // stoped also blocks pausing after GameOver, which sets it and never clears it.
            if (!stoped)
            {
                stops.SetActive(true);
                stoped = true;
                Time.timeScale = 0;
            }
        }

        if (Input.GetMouseButtonDown(0))
        {
            // A left click brings back the high-score panel hidden by ScreenShotMode.
            if (!highScore.transform.parent.gameObject.activeSelf)
            {
                highScore.transform.parent.gameObject.SetActive(true);
            }
        }
    }

    public void Play()
    {
        stops.SetActive(false);
        stoped = false;
        Time.timeScale = 1;
    }


    public void SpecialAttack(GameObject obj)
    {
        StartCoroutine(SpAttackCor(obj));
    }

    IEnumerator SpAttackCor(GameObject obj)
    {
        // The triggering object stays hidden for the attack plus the 9 s cooldown, which prevents
        // repeat use during that time.
        obj.SetActive(false);
        Play();
        spPar.Play();
        spCol.enabled = true;
        // Twenty sound plays 0.05 s apart keep the collider active for about 1 s.
        for (int i = 0; i < 20; i++)
        {
            aS.PlayOneShot(aS.clip);
            yield return new WaitForSeconds(0.05f);
        }
        spCol.enabled = false;
        yield return new WaitForSeconds(9);
        obj.SetActive(true);
    }

    public void ScorePlus()
    {
        slashedNum = slashedNum + 1;
        StartCoroutine(TimePlus());
        // Each kill extends the time by 0.05 s, so 20 kills add one second.
        time = time + 0.05f;
        scoreTxt.text = "撃破数：" + slashedNum.ToString("") + "体";
    }
    public void GameOver(bool doa)
    {
        stoped = true;
        gameOverObj.SetActive(true);

        if(doa) { 
            int higeInt = PlayerPrefs.GetInt("hige");
            if (slashedNum > higeInt)
            {
                PlayerPrefs.SetInt("hige", slashedNum);
                PlayerPrefs.Save();
            }
            gotxt.text = scoreTxt.text;

        }
        else
        {
            gotxt.text = "失敗";
        }





        Time.timeScale = 0;
    }

    public void SceneChange(int i)
    {
        // timeScale persists across scene loads, so it is reset here or the next scene would start
        // paused.
        Time.timeScale = 1f;
            SceneManager.LoadScene(i);
    }

    IEnumerator TimeCount()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            time = time - 1;
            // Once GameOver sets timeScale to 0, this WaitForSeconds stops elapsing, so GameOver
            // is not called again every second.
            if (time <= 0)
            {
                GameOver(true);
            }
        }
    }

    IEnumerator TimePlus()
    {
        timePlus.enabled = true;
        timePlus.transform.DOShakePosition(0.1f, 1f, 10, 90f, false, true);
        yield return new WaitForSeconds(0.1f);
        timePlus.enabled = false;
    }

    public void ScreenShotMode()
    {
        highScore.transform.parent.gameObject.SetActive(false);
    }
}
