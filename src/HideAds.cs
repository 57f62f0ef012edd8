/*
 * Stores a true adsDisable flag and has the AdmobManager object destroy its banner.
 */
using UnityEngine;

public class HideAds : MonoBehaviour
{
    public void DisableAds()
    {
        ES2.Save(true,"adsDisable");

        GameObject.Find("AdmobManager").GetComponent<AdmobManager>().DestroyBanner();
    }
}
