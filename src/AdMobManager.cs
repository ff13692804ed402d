using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class AdMobManager : MonoBehaviour
{
    public InterstitialAd interstitial;
    bool AdDone = false;
    public bool AdsRemoved=false;

    public void RemoveAds()
    {
        AdsRemoved=true;
        if (interstitial != null)
            interstitial.Destroy();
        Managers.uiManager.ChangeRemoveAdsButtonStatus();
    }

    public void RequestInterstitial()
    {
        if (!AdsRemoved) {
            #if UNITY_ANDROID
            string adUnitId = "ca-app-pub-0000000000000000/0000000000"; // рекламный блок для вывода рекламы в нашем игровом приложении
            #elif UNITY_IPHONE
            string adUnitId = "INSERT_IOS_INTERSTITIAL_AD_UNIT_ID_HERE"; // рекламный блок для iPhone
            #else
            string adUnitId = "unexpected_platform"; //если не определилась платформа
            #endif

            // Initialize an InterstitialAd.
            this.interstitial = new InterstitialAd(adUnitId);//добавляем в код нашу реламу
            // Called when an ad request has successfully loaded.
            this.interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
            // Called when an ad request failed to load.
            this.interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
            // Called when an ad is shown.
            this.interstitial.OnAdOpening += this.HandleInterstitialOpened;
            // Called when the ad is closed.
            this.interstitial.OnAdClosed += this.HandleInterstitialClosed;
            // Called when the ad click caused the user to leave the application.
            this.interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;

            // Create an empty ad request.
            this.interstitial.LoadAd(this.createAdRequest());
        }
    }

    // Returns an ad request with custom ad targeting.
    private AdRequest createAdRequest()
    {
        return new AdRequest.Builder()
                .AddTestDevice(AdRequest.TestDeviceSimulator)
                .AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
                .AddKeyword("game")
                .SetGender(Gender.Male)
                .SetBirthday(new DateTime(1985,1,1))
                .TagForChildDirectedTreatment(false)
                .AddExtra("color_bg", "9B30FF")
                .Build();
    }

    public void ShowInterstitial()
    {
        if (!AdsRemoved) {
            if (this.interstitial != null && this.interstitial.IsLoaded()) {
                this.interstitial.Show();
            }
            AdDone = true;
        }
    }
        
    // перезагружаем межстраничное объявление
    public void Refreshinterstitial()
    { //вызывается в GameOver() и проверяет пора рефрешить или нет
        if (!AdsRemoved) {
            if (AdDone)
            {
                this.interstitial.Destroy();
                this.RequestInterstitial();
                AdDone = false;
            }
            else if (this.interstitial == null)//если ее еще вообще нет, то заказываем рефреш
            {
                this.RequestInterstitial();
            }
        }
    }

    #region Interstitial callback handlers

    // реклама успешно загрузилась
    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        print("HandleInterstitialLoaded event received.");
    }

    // В случае если реклама не загрузилась
    // Пишем ошибку которая пришла в Debug log
    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    // Если реклама открылась
    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        print("HandleInterstitialOpened event received");
    }

    // Если реклама закрывается
    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        print("HandleInterstitialClosing event received");
    }

    // Если рекламу закрыли
    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        print("HandleInterstitialClosed event received");
    }

    // Если рекламу кликнули 
    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        print("HandleInterstitialLeftApplication event received");
    }

    #endregion
}
