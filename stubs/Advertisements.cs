// Stand-in for the ad plug-in's service (Advertisements): no ad network is reached. The consent
// choice is kept in PlayerPrefs; ads are ready once Initialize has run; showing one prints that it
// was shown and calls back at once, a rewarded video as watched to the end.
using UnityEngine;
using UnityEngine.Events;

public class Advertisements
{
    const string advertiser = "Stand-in advertiser";
    static Advertisements instance;
    bool initialized;

    public static Advertisements Instance => instance ??= new Advertisements();

    public void Initialize() { initialized = true; }

    public bool UserConsentWasSet() => PlayerPrefs.GetInt("GDPRConsent") != (int)GDPRConsent.Unset;

    public void SetUserConsent(bool accept)
    {
        PlayerPrefs.SetInt("GDPRConsent", (int)(accept ? GDPRConsent.Accept : GDPRConsent.Deny));
    }

    public bool IsInterstitialAvailable() => initialized;

    public void ShowInterstitial(UnityAction<string> InterstitialClosed)
    {
        Debug.Log("Interstitial shown by " + advertiser);
        InterstitialClosed?.Invoke(advertiser);
    }

    public bool IsRewardVideoAvailable() => initialized;

    public void ShowRewardedVideo(UnityAction<bool, string> CompleteMethod)
    {
        Debug.Log("Rewarded video shown by " + advertiser);
        CompleteMethod?.Invoke(true, advertiser);
    }
}
