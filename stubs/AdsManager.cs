// Stand-in for the ad service, not the service: it shows no ads, keeps whether the banner and the
// small and large natives are shown, counts interstitials, and logs each call.
using UnityEngine;

public class AdsManager
{
	public static AdsManager Instance = new AdsManager();
	public bool banner, smallNative, largeNative;
	public int interstitials;

	public void showBanner () { Log("showBanner"); banner = true; }
	public void hideBanner () { Log("hideBanner"); banner = false; }
	public void ShowSmallNative () { Log("ShowSmallNative"); smallNative = true; }
	public void HideSmallNative () { Log("HideSmallNative"); smallNative = false; }
	public void ShowLargeNative () { Log("ShowLargeNative"); largeNative = true; }
	public void HideLargeNative () { Log("HideLargeNative"); largeNative = false; }
	public void ShowUnityAdmob () { Log("ShowUnityAdmob"); interstitials++; }
	public void ShowAdmobUnity () { Log("ShowAdmobUnity"); interstitials++; }
	public void ShowAdmobUnityHeyzap () { Log("ShowAdmobUnityHeyzap"); interstitials++; }

	static void Log (string call) { Engine.Log("AdsManager." + call); }
}
