/*
 * Calls the same Heyzap ads as the menu version, with no reward message or timeout. ShowVideo
 * marks a video as wanted and fetches it, and Update shows it once it is available. IncentiveADS
 * shows an ad only if one is already available; otherwise nothing follows.
 */
using System;
using UnityEngine;

[Serializable]
public class heyzap_meditationNormal : MonoBehaviour
{
    public bool bool_;

    public virtual void Start()
    {
        Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
    }

    public virtual void Update()
    {
        // Polled every frame, and the flag is cleared before Show so that the video is not shown
        // again on later frames while it stays available.
        if (Heyzap.HZVideoAd.IsAvailable() && this.bool_)
        {
            this.bool_ = false;
            Heyzap.HZVideoAd.Show();
        }
    }

    public virtual void ShowBanner()
    {
        Debug.Log("Banner");
        Heyzap.HZBannerShowOptions options = new Heyzap.HZBannerShowOptions();
        options.Position = Heyzap.HZBannerShowOptions.POSITION_TOP;
        Heyzap.HZBannerAd.ShowWithOptions(options);
    }

    public virtual void ShowInter()
    {
        Heyzap.HZInterstitialAd.Show();
        Debug.Log("Inter");
    }

    public virtual void ShowVideo()
    {
        this.bool_ = true;
        Heyzap.HZVideoAd.Fetch();
    }

    public virtual void IncentiveADS()
    {
        Heyzap.HZIncentivizedAd.Fetch();
        if (Heyzap.HZIncentivizedAd.IsAvailable())
        {
            Heyzap.HZIncentivizedAd.Show();
        }
    }

    public virtual void TestSuit()
    {
        Heyzap.HeyzapAds.ShowMediationTestSuite();
    }

    public virtual void HideBanner()
    {
        Heyzap.HZBannerAd.Hide();
    }
}
