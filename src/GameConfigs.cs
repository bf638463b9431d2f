/*
 * Stores the app store ids, the ad type and the AdMob interstitial ad unit ids as a
 * ScriptableObject asset.
 */
using UnityEngine;

public class GameConfigs : ScriptableObject
{

    [Header("App Id in Google Play and App Store")]
    public string iOSAppId;
    public string androidAppId;

    [Header("Ad Settings")]
    [Space]
    public AdsManager.AdType adType;

    public string admobAndroidInterstitialAdUnityId;
    public string admobIOSInterstitialAdUnityId;

}
