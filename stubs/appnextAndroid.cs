// Stand-in for the AppNext ad SDK's Unity plug-in (not served by any registry; ads are not rebuilt):
// it keeps each call in Engine.Log and shows no ad.
using UnityEngine;

public static class appnextAndroid
{
	public static void setAdLoadCallback() { Engine.Log.Add("appnext setAdLoadCallback"); }
	public static void setPopupOpenedCallback() { Engine.Log.Add("appnext setPopupOpenedCallback"); }
	public static void setPopupClosedCallback() { Engine.Log.Add("appnext setPopupClosedCallback"); }
	public static void setPopupClickedCallback() { Engine.Log.Add("appnext setPopupClickedCallback"); }
	public static void setNoAdsCallback() { Engine.Log.Add("appnext setNoAdsCallback"); }

	public static void showPopupInActivity(string placementId)
	{
		Engine.Log.Add("appnext showPopupInActivity " + placementId);
	}
}
