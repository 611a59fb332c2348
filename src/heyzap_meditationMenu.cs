/*
 * Drives Heyzap banner, interstitial and video ads, plus a rewarded-video flow that reports to
 * GUIReward by message. A video asked for through ShowVideo is shown by Update once one is
 * available. A rewarded request that is not ready at once starts a 2.5-second timer, after which
 * GUIReward receives NoVideoAd.
 */
using System;
using UnityEngine;
using Heyzap;

[System.Serializable]
public class heyzap_meditationMenu : MonoBehaviour
{
	 public float timeCheck;
	 public bool en_timeCheck;	
	public GameObject GUIReward;
	public bool bool_;
	public virtual void Start (){

        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS); //Initialize Heyzap here
	}

		public virtual void Update (){
			 if(Heyzap.HZVideoAd.IsAvailable() && bool_ == true){
				bool_ = false;
				Heyzap.HZVideoAd.Show();
			}
			
			if(en_timeCheck == true){
				// Unscaled time keeps the timeout running even while Time.timeScale is zero.
				timeCheck += Time.unscaledDeltaTime;
					
				if(timeCheck >= 2.5f){
					GUIReward.SendMessage("NoVideoAd");
					timeCheck = 0;
					en_timeCheck = false;	
				}						
			}
		
		}
		
		public virtual void ShowBanner (){
			print("Banner");
			Heyzap.HZBannerShowOptions options = new HZBannerShowOptions();
            options.Position = HZBannerShowOptions.POSITION_TOP; //Option to set position
            Heyzap.HZBannerAd.ShowWithOptions(options);
		}
		
		public virtual void ShowInter (){
				HZInterstitialAd.Show();
		}
		
		public virtual void ShowVideo (){
			bool_ = true;
			HZVideoAd.Fetch(); //Cache a video ad
			
		}

	/// <summary>
	/// When an ad is already available, the reward message is sent, the timer is cancelled and the
	/// ad is shown; otherwise Update reports NoVideoAd after 2.5 seconds.
	/// </summary>
	public virtual void IncentiveADS(){
		en_timeCheck = true;
		Heyzap.HZIncentivizedAd.Fetch();
	if (Heyzap.HZIncentivizedAd.IsAvailable())
        {
		AdRewardProcess();
		en_timeCheck = false;	
		timeCheck = 0;
		Heyzap.HZIncentivizedAd.Show();
        }

    }


   public virtual void AdRewardProcess (){
	        GUIReward.SendMessage("VideoAdd");
    }

		public virtual void TestSuit (){
			HeyzapAds.ShowMediationTestSuite();
		}
		
		public virtual void HideBanner (){
			HZBannerAd.Hide();
		}
}
