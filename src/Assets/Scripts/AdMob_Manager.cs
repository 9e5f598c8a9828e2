/*
 * Starts the ad plugin and an analytics session when the object starts, then serves a bottom
 * banner and interstitial ads. Start stores this component as the static Instance, initializes ads
 * with the Android unit ids, preloads an interstitial and shows the banner. ShowImageAd requests a
 * fresh interstitial after every attempt, whether or not one was ready.
 */
using UnityEngine;
using admob;
public class AdMob_Manager : MonoBehaviour
{
    public static AdMob_Manager Instance { get; set; }
    public string androidInterstitial;
    public string androidBanner;
    public string iosInterstitial;
    public string iosBanner;
    public bool showBannerAtStart;
    void Start()
    {
        Instance = this;
        Admob.Instance().initAdmob(androidBanner, androidInterstitial);
        Admob.Instance().loadInterstitial();
        ShowBannerAd();
        Debug.Log("********************TalkingData SDK  init begin ");
        TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", "Android");
        Debug.Log("*********************TalkingData SDK  init completed ");
        TDGAAccount account = TDGAAccount.SetAccount(TalkingDataGA.GetDeviceId());
        account.SetAccountType(AccountType.ANONYMOUS);
    }
    public void ShowImageAd()
    {
        if (Admob.Instance().isInterstitialReady())
        {
            Admob.Instance().showInterstitial();
            // Queues the next interstitial right after showing one, so a later call can find one
            // loaded.
            ReGetInterstitial();
        }
        else
        {
            Debug.LogError("Admob interstitial cant be loaded");
            // A failed readiness check also triggers a load, so the next call may succeed.
            ReGetInterstitial();
        }
    }
    public void ShowBannerAd()
    {
        int width = Screen.width;
        int height = Screen.height;

        int showingRate =  width > height ? width : height; 
        // The banner size is fixed at 736 by 50 and does not depend on the screen size computed
        // above.
        AdSize size = new AdSize(736, 50);
        Admob.Instance().initAdmob(androidBanner, androidInterstitial);
        Admob.Instance().showBannerRelative(size, AdPosition.BOTTOM_CENTER, 0, "defaultBanner");
    }
    public void ReGetInterstitial()
    {
        Admob.Instance().loadInterstitial();
    }

}
