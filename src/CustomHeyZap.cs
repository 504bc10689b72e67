/*
 * Wraps the ad SDK in a single persistent component. CustomAwake registers the singleton and
 * starts the SDK according to connectivity and BannerLife. It also installs display listeners that
 * pause or resume game audio and report rewarded-video outcomes to GameLogic. The other methods
 * fetch, show or hide ads, most of them first checking GameData values such as Ach_Premium,
 * ADSeconds, ADVideoCount and ADBanner.
 */
using System;
using UnityEngine;

public class CustomHeyZap : MonoBehaviour
{
    public static CustomHeyZap instance
    {
        get
        {
            // Lazy creation only adds the component; CustomAwake is not a Unity message, so the
            // SDK stays unstarted and the object is not kept across scenes until something calls
            // it.
            if (CustomHeyZap.m_instance == null)
            {
                GameObject gameObject = new GameObject("CustomHeyZap");
                CustomHeyZap.m_instance = gameObject.AddComponent<CustomHeyZap>();
            }
            return CustomHeyZap.m_instance;
        }
    }

    private void ShowSuite()
    {
        HeyzapAds.showMediationTestSuite();
    }

    public void CustomAwake()
    {
        if (CustomHeyZap.m_instance == null)
        {
            CustomHeyZap.m_instance = this;
        }
        else if (CustomHeyZap.m_instance != this)
        {
            UnityEngine.Object.Destroy(base.gameObject);
            return;
        }
        UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
        // Offline, the SDK starts only when BannerLife is nonzero; in this class that value
        // becomes 1 after an online start or a banner load, and online the SDK always starts.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            if (GameData.BannerLife != 0)
            {
                HeyzapAds.start(Custom_ID.HeyZapID, HeyzapAds.FLAG_NO_OPTIONS);
            }
        }
        else
        {
            HeyzapAds.start(Custom_ID.HeyZapID, HeyzapAds.FLAG_NO_OPTIONS);
            GameData.BannerLife = 1;
        }
        // Interstitial and plain video ads only pause audio on audio_starting and resume it on
        // audio_finished.
        HZInterstitialAd.AdDisplayListener adInterListener = delegate(string adState, string adTag)
        {
            Debug.Log(adState);
            if (adState.Equals("audio_starting"))
            {
                AudioManager._instance.PauseGameClip();
            }
            if (adState.Equals("audio_finished"))
            {
                AudioManager._instance.ResumeGameClip();
            }
        };
        HZInterstitialAd.setDisplayListener(adInterListener);
        HZVideoAd.AdDisplayListener adVideoListener = delegate(string adState, string adTag)
        {
            Debug.Log(adState);
            if (adState.Equals("audio_starting"))
            {
                AudioManager._instance.PauseGameClip();
            }
            if (adState.Equals("audio_finished"))
            {
                AudioManager._instance.ResumeGameClip();
            }
        };
        HZVideoAd.setDisplayListener(adVideoListener);
        // Each rewarded state is checked on its own and resumes audio; only
        // incentivized_result_complete grants the reward, while hide and
        // incentivized_result_incomplete both report the video as stopped.
        HZIncentivizedAd.AdDisplayListener adRewardListener = delegate(string adState, string adTag)
        {
            Debug.Log(adState);
            if (adState.Equals("hide"))
            {
                AudioManager._instance.ResumeGameClip();
                GameLogic._instance.HeyZap_VideoStopped();
            }
            if (adState.Equals("incentivized_result_complete"))
            {
                AudioManager._instance.ResumeGameClip();
                GameLogic._instance.HeyZap_GiveReward();
            }
            if (adState.Equals("incentivized_result_incomplete"))
            {
                AudioManager._instance.ResumeGameClip();
                GameLogic._instance.HeyZap_VideoStopped();
            }
        };
        HZIncentivizedAd.setDisplayListener(adRewardListener);
        HZBannerAd.AdDisplayListener adBannerListener = delegate(string adState, string adTag)
        {
            Debug.Log(adState);
            if (adState == "loaded")
            {
                // isBannerLoaded is only ever set to true here; nothing in this class resets it.
                CustomHeyZap.isBannerLoaded = true;
                GameData.BannerLife = 1;
                Debug.Log("Banner Loaded Succesfully");
            }
        };
        HZBannerAd.setDisplayListener(adBannerListener);
    }

    public bool isHeyZapRewardedVideoAvaialble()
    {
        return HZIncentivizedAd.isAvailable("default");
    }

    public bool isHeyZapInterstitalAvaialble()
    {
        return HZInterstitialAd.isAvailable("default");
    }

    public void fetchHeyZapRewardedVideo()
    {
        if (GameData.ADVideoCount == 777)
        {
            return;
        }
        HZIncentivizedAd.fetch("default");
    }

    public void fetchInterstitalAD()
    {
        if (GameData.ADSeconds == 777)
        {
            return;
        }
        // Avoids fetching again while an interstitial is already available.
        if (HZInterstitialAd.isAvailable("default"))
        {
            return;
        }
        HZInterstitialAd.fetch("default");
    }

    /// <summary>
    /// Has no body, so asking for a banner fetch does nothing.
    /// </summary>
    public void fetchBanner()
    {
    }

    public void ShowHeyZapRewarededVideoAd()
    {
        if (GameData.isStarted)
        {
            return;
        }
        // When no rewarded ad is available the call does nothing, leaving audio and buttons
        // untouched.
        if (HZIncentivizedAd.isAvailable("default"))
        {
            AudioManager._instance.PauseGameClip();
            GameLogic._instance.HideExtraButtons();
            HZIncentivizedAd.show("default");
        }
    }

    public void ShowHeyZapInterstital()
    {
        // Both ad counters reset before the premium and ADSeconds checks, so they are cleared even
        // when no ad is shown.
        GameData.ADTimer = 0f;
        GameData.Counter_AD = 0;
        if (GameData.Ach_Premium == 1 || GameData.ADSeconds == 777)
        {
            return;
        }
        // GameLogic is notified before the show call is made.
        GameLogic._instance.Delay_show_InterstitialFinished();
        HZInterstitialAd.show("default");
    }

    public void ShowHeyZapBanner()
    {
        // Premium players never see the banner, nor anyone while ADBanner is 0.
        if (GameData.Ach_Premium == 1 || GameData.ADBanner == 0)
        {
            return;
        }
        HZBannerAd.show(HZBannerAd.POSITION_BOTTOM);
    }

    public void HideHeyZapBanner()
    {
        // Hides the banner without the premium or ADBanner checks that the show path uses.
        HZBannerAd.hide();
    }

    /// <summary>
    /// Assigned either by CustomAwake or by the instance getter.
    /// </summary>
    private static CustomHeyZap m_instance;

    public static bool isBannerLoaded = false;
}
