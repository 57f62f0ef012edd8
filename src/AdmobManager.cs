/*
 * Creates a standard banner ad anchored to the bottom of the screen when running on iOS or
 * Android, and does nothing on other platforms. It keeps its object alive across scene loads so
 * the banner outlives the scene that made it. DestroyBanner later hides that banner.
 */
using UnityEngine;

public class AdmobManager : MonoBehaviour {

    private GoogleMobileAds.Api.BannerView bannerView;

    private GoogleMobileAds.Api.AdRequest adRequest;
    private void Start()
    {
        // Without this, loading another scene would destroy the component and lose the bannerView
        // reference.
        DontDestroyOnLoad(gameObject);


        Bunnering();
    }
    void Bunnering()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            string adUnitId = "ca-app-pub-3940256099942544/6300978111";//テスト用
            this.bannerView = new GoogleMobileAds.Api.BannerView(adUnitId, GoogleMobileAds.Api.AdSize.Banner, GoogleMobileAds.Api.AdPosition.Bottom);

            bannerView.Show();
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            string adUnitId = "ca-app-pub-0000000000000000/0000000000";
            this.bannerView = new GoogleMobileAds.Api.BannerView(adUnitId, GoogleMobileAds.Api.AdSize.Banner, GoogleMobileAds.Api.AdPosition.Bottom);
            this.adRequest = new GoogleMobileAds.Api.AdRequest.Builder().Build();
            this.bannerView.LoadAd(this.adRequest);
            bannerView.Show();
        }
    }

    public void DestroyBanner()
    {
        Debug.Log("unko");
        // On platforms where no banner was created this does nothing; when a banner exists it is
        // hidden and the BannerView object is kept.
        if (bannerView != null)
        {
            bannerView.Hide();
        }
    }
}
