using System.Collections.Generic;
using UnityEngine;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Represents a GMA client used to make ad requests.
    public interface IAdLoaderClient
    {
        // Occurs when an native ad fails to load.
        event System.EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Occurs when a Native custom template ad loads.
        event System.EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Loads a new ad.
        void LoadAd(AdRequest request);
    }

    // Represents a Native custom template ad client used for all Native custom
    // template ad callback interaction with the native code.
    public interface ICustomNativeTemplateClient
    {
        // Gets the template ID for this native ad.
        string GetTemplateId();

        // Gets image resource bytes for the native ad.
        byte[] GetImageByteArray(string key);

        // Gets list of assets available for this native ad.
        List<string> GetAvailableAssetNames();

        // Gets the chosen value for the asset defined in keyword.
        string GetText(string key);

        // Performs a click event.
        void PerformClick(string assetName);

        // Records an impression event.
        void RecordImpression();
    }

    // Represents a GMA client.
    public interface IMobileAdsClient
    {
        // Initializes the Google Mobile Ad SDK.
        void Initialize(string appId);

        // Sets the volume level for all ads.
        void SetApplicationVolume(float volume);

        // Mute all ads.
        void SetApplicationMuted(bool muted);

        // Sets mute when game goes onto background.
        void SetiOSAppPauseOnBackground(bool pause);
    }  
}
