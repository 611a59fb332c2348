/*
 * Drives Heyzap ads through public methods that other objects call: a banner at the top,
 * interstitial, video and incentivized video. ShowVideo only marks a video as wanted and fetches
 * it, and Update shows it on the first frame it is available and clears the mark. IncentiveADS
 * starts a timer and, if an incentivized ad is ready at once, sends VideoAdd to GUIReward, stops
 * the timer and shows the ad. Otherwise Update sends AdNotAv to the object tagged GuiObject after
 * 2.5 seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class heyzap_meditationMenu1 : MonoBehaviour
{
    public bool en_checkVideoTimer;

    public float checkVideoTimer;

    public GameObject GUIReward;

    public bool bool_;

    public virtual void Start()
    {
        Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
    }

    public virtual void Update()
    {
        if (Heyzap.HZVideoAd.IsAvailable() && this.bool_)
        {
            this.bool_ = false;
            Heyzap.HZVideoAd.Show();
        }
        if (this.en_checkVideoTimer)
        {
            this.checkVideoTimer = this.checkVideoTimer + Time.deltaTime;
            // Frame time adds up until it reaches 2.5 seconds, which at 60 frames a second is
            // about 150 frames.
            if (this.checkVideoTimer >= 2.5)
            {
                GameObject.FindGameObjectWithTag("GuiObject").SendMessage("AdNotAv");
                this.checkVideoTimer = 0;
                this.en_checkVideoTimer = false;
            }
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
    }

    public virtual void ShowVideo()
    {
        this.bool_ = true;
        Heyzap.HZVideoAd.Fetch();
    }

    public virtual void IncentiveADS()
    {
        this.en_checkVideoTimer = true;
        Heyzap.HZIncentivizedAd.Fetch();
        if (Heyzap.HZIncentivizedAd.IsAvailable())
        {
            this.AdRewardProcess();
            this.en_checkVideoTimer = false;
            this.checkVideoTimer = 0;
            Heyzap.HZIncentivizedAd.Show();
        }
    }

    public virtual void AdRewardProcess()
    {
        this.GUIReward.SendMessage("VideoAdd");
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
