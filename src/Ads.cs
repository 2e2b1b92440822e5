using UnityEngine;

/// <summary>
/// Ads through the StartApp SDK, with the consent saved under "gdpr": "1" yes, "0" no.
/// </summary>
public static class Ads
{
    public static void Config()
    {
        switch (PlayerPrefs.GetString("gdpr"))
        {
            case "1":
                YesGDPR();
                break;
            case "0":
                NoGDPR();
                break;
        }
        StartApp.StartAppWrapper.loadAd();
    }
    public static void Interstitial()
    {
        StartApp.StartAppWrapper.showAd();
        StartApp.StartAppWrapper.loadAd();
    }
    public static void YesGDPR()
    {
        StartApp.StartAppWrapper.setUserConsent(true);
    }
    public static void NoGDPR()
    {
        StartApp.StartAppWrapper.setUserConsent(false);
    }
}
