using UnityEngine;

public class GDPRPop : MonoBehaviour
{
    /// <summary>
    /// Initialize runs here only when consent was already stored; otherwise it waits for PressYes
    /// or PressNo.
    /// </summary>
    private void Awake()
    {
        if (Advertisements.Instance.UserConsentWasSet() == false)   // GDPR Pop = Yes for user
        {
            gameObject.SetActive(true);
        }
        else    // GDPR Pop = No for user
        {
            Advertisements.Instance.Initialize();   // for load ads
            gameObject.SetActive(false);            // GDPR Pop buttons Disable
        }
    }

    /// <summary>
    /// Both handlers store consent before calling Initialize.
    /// </summary>
    public void PressYes()
    {
        Advertisements.Instance.SetUserConsent(true); // Admob give Ads
        Advertisements.Instance.Initialize();

        gameObject.SetActive(false);
    }

    public void PressNo()
    {
        Advertisements.Instance.SetUserConsent(false); // Admob don't give Ads

        Advertisements.Instance.Initialize();

        gameObject.SetActive(false);
    }
}
