/*
 * Times one stage run and shows its result. Start loads this stage's best time, caches pUI, eUI
 * and cec, and starts a one-second counter; TimeScore, which needs Start to have run, sets
 * countStop to end that counter, records progress and fills the result panel. Home and Restart
 * update a cycling counter, then play a camera effect before loading a scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

namespace SocialConnector
{
	public class Score : MonoBehaviour
	{
		private bool countStop = false;
		private int min;
		private int sec;
		private int highMin;
		private int highSec;
		private string highMinSt = "highMin";
		private string highSecSt = "highSec";

		private string monsterName;

		private CameraEffectController cec;

		[SerializeField]
		private Text highText;
		[SerializeField]
		private Text nowText;
		[SerializeField]
		private GameObject child;
		[SerializeField]
		private Text monNameText;

		private GameObject pUI;
		private GameObject eUI;

		[SerializeField]
		private int stageInt;

		private string imagePath
		{
			get { return Application.persistentDataPath + "/image.png"; }
		}

		private void Awake()
    	{
		    Advertisement.Initialize("rewardedVideo");
		}
		private void Start()
		{
			monsterName = GameObject.FindWithTag("Enemy").GetComponent<Enemy>().enemyName;
			monNameText.text = monsterName;

			pUI = GameObject.Find("PlayerUI");
			eUI = GameObject.Find("EnemyUI");

			// Best-time keys join the stage number and a suffix, so stage 3 reads "3highMin" and
			// "3highSec" and every stage keeps its own record.
			if(ES2.Exists(stageInt+highMinSt ))
			{
				highMin = ES2.Load<int>(stageInt+highMinSt );
			}
			else
			{
				// With no saved record, 9999:9999 totals 609,939 seconds, so the first clear of a
				// stage is almost certainly reported as a New Record.
				highMin = 9999;
			}
			if(ES2.Exists(stageInt+highSecSt))
			{
				highSec = ES2.Load<int>(stageInt+highSecSt);
			}
			else
			{
				highSec = 9999;
			}

			GameObject sys = GameObject.FindWithTag("System");

			cec = sys.GetComponent<CameraEffectController>();

			StartCoroutine(TimeCount());
		}

		private IEnumerator Ending()
		{
			yield return new WaitForSeconds(5);

			Time.timeScale = 1;

			cec.EnableEffect();
			cec.ResetFloat(2);

			yield return new WaitForSeconds(2.5f);

			SceneManager.LoadScene("Ending");
		}
		private IEnumerator TimeCount()
		{
			// Counts in scaled game seconds and carries at 60, so 125 ticks leave min 2 and sec 5.
			while(!countStop)
			{
				yield return new WaitForSeconds(1);
				sec++;
				if(sec >= 60)
				{
					sec = 0;
					min++;
				}
			}
		}

		public void TimeScore()
		{
			// The clear key only ever rises: with 4 saved, finishing stage 3 leaves it at 4, while
			// finishing stage 5 writes 5.
			if(ES2.Exists("clear"))
			{
				int clear = ES2.Load<int>("clear");
				if(stageInt>clear)
				{
					ES2.Save(stageInt,"clear");
					ES2.Save(stageInt,"kabegaming");
				}
			}
			else
			{
				ES2.Save(stageInt,"clear");
				ES2.Save(stageInt,"kabegaming");
			}

			// Clearing a stage turns off the fire flag that the store's FireItem sets.
			ES2.Save(false,"fire");

			pUI.SetActive(false);
			eUI.SetActive(false);

			countStop = true;
			child.SetActive(true);

			cec.CorrectionChange(1,2);

			// Compares total seconds; a best of 1:30 (90) against a run of 1:25 (85) saves the new
			// time, while an equal time does not.
			if(highMin*60+highSec > min*60+sec)
			{
				highText.text = "New Record!";
				ES2.Save(min,stageInt+highMinSt );
				ES2.Save(sec,stageInt+highSecSt);
			}
			else 
			{
				highText.text = highMin + ":" + highSec;
			}

			nowText.text = min + ":" + sec;

			if(stageInt==8)
			{
				StartCoroutine(Ending());
			}
		}

		/// <summary>
		/// The ads counter cycles 1, 2, 0, 1 and so on, starting at 1 when the key is missing;
		/// Restart updates it the same way.
		/// </summary>
		public void Home()
		{
			if(ES2.Exists("ads"))
			{
				int nowAds = ES2.Load<int>("ads");

				if(nowAds >= 2)
				{
					nowAds = 0;
					ES2.Save(nowAds,"ads");
				}
				else
				{
					nowAds++;
					ES2.Save(nowAds,"ads");
				}
			}
			else
			{
				ES2.Save(1,"ads");
			}


			StartCoroutine(HomeCor());
		}
		private IEnumerator HomeCor()
		{
			Time.timeScale = 1;

			cec.EnableEffect();
			cec.ResetFloat(1);

			yield return new WaitForSeconds(1.5f);

			SceneManager.LoadScene("Menu");
		}
		public void Restart()
		{
			if(ES2.Exists("ads"))
			{
				int nowAds = ES2.Load<int>("ads");

				if(nowAds >= 2)
				{
					nowAds = 0;
					ES2.Save(nowAds,"ads");
				}
				else
				{
					nowAds++;
					ES2.Save(nowAds,"ads");
				}
			}
			else
			{
				ES2.Save(1,"ads");
			}

			StartCoroutine(RestartCor());
		}
		private IEnumerator RestartCor()
		{
			Time.timeScale = 1;

			cec.EnableEffect();
			cec.ResetFloat(1);

			yield return new WaitForSeconds(1.5f);

			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
		}

		public void Share()
		{
			StartCoroutine(ShareCor());
		}

		private IEnumerator ShareCor()
		{
			// Only Android and iPhone builds share; on any other platform the coroutine ends
			// without doing anything.
			if(Application.platform == RuntimePlatform.Android)
			{
				string text = monsterName + "撃破！ #FlowerBlade2 ";
				string URL = "https://studio.example/flowerblade2";
				yield return null;
				SocialConnector.Share(text, URL, imagePath);
			}
			else if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				string text = monsterName +  "撃破！ #FlowerBlade2 ";
				string URL = "https://studio.example/flowerblade2";
				yield return null;
				SocialConnector.Share(text, URL, imagePath);
			}
		}

		private void MoviePlay()
		{
			if(!ES2.Exists("adsDisable") &&Advertisement.IsReady())
			{
				Advertisement.Show("rewardedVideo");
			}
		}
	}
}
