/*
 * Wraps the appnextAndroid plugin calls: the constructor registers the load, popup opened, closed,
 * clicked and no-ads callbacks once, and ShowAdForBackToLobby shows a popup for a fixed placement
 * ID only when the device reports network access.
 */
using UnityEngine;

public class AdAppNext
{
    private const string __ID_AD_BACK_TO_LOBBY = "YOUR_APPNEXT_PLACEMENT_ID";

    public AdAppNext()
    {
        appnextAndroid.setAdLoadCallback();
        appnextAndroid.setPopupOpenedCallback();
        appnextAndroid.setPopupClosedCallback();
        appnextAndroid.setPopupClickedCallback();
        appnextAndroid.setNoAdsCallback();
    }

    public void ShowAdForBackToLobby()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }

        appnextAndroid.showPopupInActivity(__ID_AD_BACK_TO_LOBBY);
    }
}
