// Plain stand-ins for the plug-ins that the scripts reach by SendMessage and nothing in src/
// receives: AdMob (menu interstitial and banner), Unity Ads, analytics and sign-in, each only
// logging what it was asked; and Blur, the camera's image effect, which only holds its setting.
using UnityEngine;

/// <summary>AdMob stand-in for the menu's objects tagged "Inter" and "Banner".</summary>
public class AdMobStandIn : MonoBehaviour
{
	void CallAdmobInter() => Debug.Log("[admob] interstitial requested");
	void RequestBanner() => Debug.Log("[admob] banner requested");
	void HideBanner() => Debug.Log("[admob] banner hidden");
}

/// <summary>Unity Ads stand-in on the bike race's GameControl object.</summary>
public class UnityAdsStandIn : MonoBehaviour
{
	void ShowUniAds() => Debug.Log("[unityads] ad shown");
	void call_ad() => Debug.Log("[unityads] game-over ad shown");
}

/// <summary>Analytics stand-in on the bike race's GameControl object.</summary>
public class AnalyticsStandIn : MonoBehaviour
{
	void ChangeScreen() => Debug.Log("[analytics] screen changed");
	void ButtonPressed(string button) => Debug.Log("[analytics] button pressed: " + button);
}

/// <summary>Sign-in stand-in on the bike race's GameControl object.</summary>
public class SignInStandIn : MonoBehaviour
{
	void SignIn() => Debug.Log("[signin] sign-in requested");
}

/// <summary>Image-effect stand-in: nothing is rendered, it only holds its blur size and whether it is on.</summary>
public class Blur : MonoBehaviour
{
	public float blurSize;
}
