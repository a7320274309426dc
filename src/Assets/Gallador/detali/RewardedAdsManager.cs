/*
 * Loads and shows rewarded video ads through the Google Mobile Ads RewardBasedVideoAd singleton
 * and adds coins to Player.instance when a reward is granted. The first instance to wake becomes
 * Instance and runs Init, which picks the ad unit id for the platform and starts a load.
 * LoadRewardedVideo requests an ad only when none is loaded and records whether it should be shown
 * on arrival, a flag HandleRewardLoaded acts on. Closing the ad or failing to load requests
 * another ad with that flag cleared.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

//https://developers.google.com/admob/unity/quick-start


public class RewardedAdsManager : MonoBehaviour
{
    private RewardBasedVideoAd rewardBasedVideo;
    private string RewardVideoId;
    private AdSize BannerAdType;

    public static RewardedAdsManager Instance = null;


    public string RewardBaseVideoAndroid = "YOUR_ANDROID_REWARDED_AD_UNIT_ID";
    public string RewardBaseVideoIOS = string.Empty;
    public string RewardBaseVideoWP = string.Empty;
    public bool debug;

    private static bool _instanceFound;
    private bool showRewardedVideo;

    public bool isRewardedVideoReady
    {
        get { return rewardBasedVideo.IsLoaded(); }
    }

    void Awake()
    {
        if (Instance == null)
        {
           
            Instance = this;

            Init();
        }
        else
        {
            // Later instances stay in the scene but never run Init.
            Debug.LogWarning("You have dublicate RewardBasedVideoAd Instance in your scene");
        }
    }
    /// <summary>
    /// Lets RequestRewardedAd attach the event handlers once, even though it runs on every reload.
    /// </summary>
    private bool rewardBasedEventHandlersSet;

    AdRequest createAdRequest()
    {
        return new AdRequest.Builder().
           
        TagForChildDirectedTreatment(true).
          
           AddExtra("color_bg", "9B30FF").Build();
    }

    private void RequestRewardedAd()
    {

        rewardBasedVideo = RewardBasedVideoAd.Instance;

        if (!rewardBasedEventHandlersSet)
        {
            // RewardBasedVideoAd is a singleton, so handlers should only be registered once.
            rewardBasedVideo.OnAdLoaded += HandleRewardLoaded;
            rewardBasedVideo.OnAdFailedToLoad += HandleRewardFailedToLoad;
            rewardBasedVideo.OnAdOpening += HandleRewardOpened;
            rewardBasedVideo.OnAdClosed += HandleRewardClosed;
            rewardBasedVideo.OnAdLeavingApplication += HandleRewardLeftApplication;
            rewardBasedVideo.OnAdRewarded += HandleRewardAdd;

            rewardBasedEventHandlersSet = true;
        }
        // Uses the id chosen in InitAdMob, so Init must have run first.
        rewardBasedVideo.LoadAd(createAdRequest(), RewardVideoId);
    }

    void HandleRewardAdd(object sender, Reward e)
    {
        // The amount is 100 times the multiplier, for example 300 coins when coin_multiplier is 3,
        // whatever the Reward values say.
        Player.instance.coins += 100 * Player.coin_multiplier;
        Debug.Log("RewardedVideoAdd");
    }

    void HandleRewardClosed(object sender, EventArgs e)
    {
        // Preloads the next ad; the default argument also clears the show-on-load flag.
        LoadRewardedVideo();
        Debug.Log("RewardedVideoClosed");
    }

    void HandleRewardLeftApplication(object sender, EventArgs e)
    {
        Debug.Log("RewardedVideoLeftApplication");
    }

    void HandleRewardOpened(object sender, EventArgs e)
    {
        Debug.Log("RewardedVideoOpened");
    }

    void HandleRewardFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        Debug.Log("RewardedVideoFaildedToLoad");
        LoadRewardedVideo();
    }

    void HandleRewardLoaded(object sender, EventArgs e)
    {
        if (showRewardedVideo)
        {
            ShowRewardedVideo();
        }

        Debug.Log("RewardedVideoLoaded");
    }

    public void Init()
    {
        Debug.Log("Init GoogleAds");
        InitAdMob();

        // When reached from Awake the flag is still false, so this only preloads.
        LoadRewardedVideo(showRewardedVideo);
    }

    public void InitAdMob()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        { 
            RewardVideoId = RewardBaseVideoIOS;
         }
        else if (Application.platform == RuntimePlatform.WP8Player)
        { 
            RewardVideoId = RewardBaseVideoWP;
         }
        else
        {
            // Any other platform, including the editor, uses the Android id.
            RewardVideoId = RewardBaseVideoAndroid;
        }
    }

    public void LoadRewardedVideo(bool showVideo = false)
    {
        if (rewardBasedVideo == null || !rewardBasedVideo.IsLoaded())
        {
            RequestRewardedAd();
        }

        // Set even when an ad is already loaded; in that case nothing is shown until
        // ShowRewardedVideo is called.
        showRewardedVideo = showVideo;
    }

    public bool ShowRewardedVideo()
    {

        Debug.Log(rewardBasedVideo + "; IsLoaded: " + rewardBasedVideo.IsLoaded());
        if (rewardBasedVideo != null && rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
            return true;
        }
        else
        {
            // Returns false without starting a load; LoadRewardedVideo(true) shows an ad once it
            // arrives.
            return false;
        }
    }
}
