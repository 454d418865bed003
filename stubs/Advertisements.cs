// Stand-in for the mobile ads plug-in: keeps the GDPR consent, loads the ads on Initialize and
// prints each ad it shows. It lives on an object of its own, kept across scene loads.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Advertisements : MonoBehaviour
{
    static Advertisements instance;
    readonly HashSet<SupportedAdTypes> loaded = new();

    public static Advertisements Instance
    {
        get
        {
            if (instance == null)
            {
                var holder = new GameObject("Advertisements");
                DontDestroyOnLoad(holder);
                instance = holder.AddComponent<Advertisements>();
            }
            return instance;
        }
    }

    public bool UserConsentWasSet() => (GDPRConsent)PlayerPrefs.GetInt("GDPRConsent", 0) != GDPRConsent.Unset;

    public void SetUserConsent(bool accept) => PlayerPrefs.SetInt("GDPRConsent", (int)(accept ? GDPRConsent.Accept : GDPRConsent.Deny));

    public void Initialize() => loaded.UnionWith(Enum.GetValues<SupportedAdTypes>());

    public bool IsBannerAvailable() => loaded.Contains(SupportedAdTypes.Banner);
    public bool IsInterstitialAvailable() => loaded.Contains(SupportedAdTypes.Interstitial);
    public bool IsRewardVideoAvailable() => loaded.Contains(SupportedAdTypes.Rewarded);

    public void ShowBanner(BannerPosition position) => Debug.Log("Banner ad shows at " + position);
    public void ShowInterstitial() => Debug.Log("Interstitial ad shows");

    public void ShowRewardedVideo(Action<bool> completeMethod)
    {
        Debug.Log("Rewarded video ad shows");
        completeMethod(true);
    }
}
