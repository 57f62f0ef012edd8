/*
 * Drives the extras panel: it opens and closes two sub-panels by scaling them, opens external
 * pages in the browser, and offers a rewarded video ad. When a shown video ends in anything but
 * failure, 100 points are added to the saved money total and shown.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using DG.Tweening;

public class OtherSelect : MonoBehaviour
{
    [SerializeField] UnityEngine.UI.Text pointText = default;

    [SerializeField] GameObject movieParmi = default;
    [SerializeField] GameObject otherOthers = default;

    private void Awake()
    {
        Advertisement.Initialize("rewardedVideo");
    }

    public void MovieParmi()
    {
        movieParmi.transform.DOScale(1, 0.3f);
    }

    public void CancelMovie()
    {
        movieParmi.transform.DOScale(0, 0.3f);
    }



    public void MoviePlay()
    {
        // If no ad is ready, the button does nothing and no callback arrives.
        if (Advertisement.IsReady())
        {
            var options = new ShowOptions
            {
                resultCallback = ShowEndResult
            };

            Advertisement.Show("rewardedVideo", options);
        }
    }

    private void ShowEndResult(ShowResult result)
    {
        // Skipped views pay out as well as finished ones; e.g. 250 saved points become 350 and
        // display as "350  P".
        if (result != ShowResult.Failed)
        {
            var moneyInt = ES2.Load<int>("money");
            moneyInt += 100;
            ES2.Save(moneyInt, "money");
            pointText.text = moneyInt + "  P";
        }
    }

    public void OpenZenrolioTwitter()
    {
        Application.OpenURL("https://twitter.com/example_dev");
    }
    public void OpenWeb()
    {
        Application.OpenURL("https://game-site.example/flowerblade2");
    }
    public void OpenPon()
    {
        Application.OpenURL("https://www.pixiv.net/fanbox/creator/00000000");
    }
    public void PonPon()
    {
        Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");
    }

    public void OpenOtOt()
    {
        otherOthers.transform.DOScale(1, 0.3f);
    }

    public void CloseOtOt()
    {
        otherOthers.transform.DOScale(0, 0.3f);
    }
}
