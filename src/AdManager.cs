using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Persistent singleton that passes show requests to Advertisements.Instance. Each show method does
/// nothing when that ad type is not available.
/// </summary>
public class AdManager : MonoBehaviour
{
    public static AdManager Instance { get; set; } // singleton

    public GameObject GDPRPop; // for google to show GDPR Pop-up

    /// <summary>
    /// DontDestroyOnLoad runs before the check, so a second copy is kept until DestroyObject
    /// removes its object.
    /// </summary>
    private void Awake()
    {
        //singleton
        DontDestroyOnLoad(this);

        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            DestroyObject(gameObject);
        }
    }
    /// <summary>
    /// The banner is requested by method name two seconds after Start, so renaming ShowBannerAd
    /// stops the banner.
    /// </summary>
    private void Start()
    {
        // delay for GDPR Pop-up
        Invoke("ShowBannerAd", 2); //delayTimeInSecond
    }

    //Show Video Type = Interstial
    public void ShowInterstitialAd()
    {
        // show ad after player is dead
        if (Advertisements.Instance.IsInterstitialAvailable())
        {
            Advertisements.Instance.ShowInterstitial();   //Show Ads
        }
    }

    // Show Video = RewardVideo
    public void ShowRewardVideoAd()
    {
        if (Advertisements.Instance.IsRewardVideoAvailable())
        {
            Advertisements.Instance.ShowRewardedVideo(HandleUnityAction);   //Show Ads
        }
    }
    /// <summary>
    /// Completion callback for rewarded videos; its result is not used.
    /// </summary>
    private void HandleUnityAction(bool AdCompleted)
    {
    }

    // Show Video = Banner
    public void ShowBannerAd()
    {
        if (Advertisements.Instance.IsBannerAvailable())
        {
            Advertisements.Instance.ShowBanner(BannerPosition.BOTTOM);
        }
    }
}
