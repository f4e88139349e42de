/*
 * Shows and hides the consent panels, passes the player's consent choice to Advertisements and
 * checks whether the device region is in a fixed list.
 */
using System.Collections.Generic;
using UnityEngine;

public class GdprManager : MonoBehaviour
{

    public GameObject gdprBlackbg;
    public GameObject gdprConsent, gdprPersonalized, gdprRandom;

    public void OpenGdprPanel()
    {
        gdprBlackbg.SetActive(true);
        gdprConsent.SetActive(true);
    }

    public void CloseAllGdprPanel()
    {
        gdprBlackbg.SetActive(false);
        gdprConsent.SetActive(false);
        gdprPersonalized.SetActive(false);
        gdprRandom.SetActive(false);
    }

    public void GdprConsentTrue()
    {
        // Consent is forwarded as given; no panel is closed here.
        Advertisements.Instance.SetUserConsent(true);
    }

    public void GdprConsentFalse()
    {
        Advertisements.Instance.SetUserConsent(false);
    }

    public void CallCloseGdprPanel()
    {
        // Closing is delayed one second through Invoke by name.
        Invoke("CloseAllGdprPanel", 1f);
    }


    public bool IsGDPRRegion()
    {
        // The string from PreciseLocale.GetRegion must match one of these two-letter codes
        // exactly, case included.
        var list = new List<string>
        {
            "BE", "EL", "LT", "PT", "BG", "ES", "LU", "RO", "CZ", "FR", "HU", "SI", "DK", "HR", "MT", "SK",
            "DE", "IT", "NL", "FI", "EE", "CY", "AT", "SE", "IE", "LV", "PL", "UK", "CH", "NO", "IS", "LI", "GB","GR","OE"
        };
        if (list.Contains(PreciseLocale.GetRegion()))
            return true;

        return false;
    }


}
