// Stand-ins for the ad services (UnityEngine.Advertisements, GoogleMobileAds.Api), which can't be had
// here: an ad is always ready, loads at once and is "shown" as a log line; no network is used.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>How the next view ends; a test may choose another result.</summary>
        public static ShowResult NextResult = ShowResult.Finished;

        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Advertisement: video shown, " + NextResult);
            options.resultCallback(NextResult);
        }
    }
}

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        /// <summary>Targeting goes nowhere here, so the builder keeps none of it.</summary>
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) { return this; }
            public Builder AddKeyword(string keyword) { return this; }
            public Builder SetGender(Gender gender) { return this; }
            public Builder SetBirthday(DateTime birthday) { return this; }
            public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment) { return this; }
            public Builder AddExtra(string key, string value) { return this; }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class InterstitialAd
    {
        bool Loaded;

        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return Loaded;
        }

        public void Show()
        {
            Debug.Log("InterstitialAd: shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            Loaded = false;
        }
    }
}
