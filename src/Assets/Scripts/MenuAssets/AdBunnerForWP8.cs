/*
 * Shows one of two cross-promotion banners on Windows Phone 8 or in the Windows editor, and hides
 * the whole banner holder on every other platform. Touching the banner opens the chosen banner's
 * store page, first bringing up the pause screen when the game level is loaded.
 */
using UnityEngine;

public class AdBunnerForWP8 : MonoBehaviour
{
	private void Start ()
    {
        if (Application.platform == RuntimePlatform.WP8Player || Application.platform == RuntimePlatform.WindowsEditor)
	    {
            // The switch in MenuSettings is requested only while MenuSettings reports it has not
            // happened yet; the getter below then decides which banner stays active.
            if (!MenuSettings.WasSwitchedAdBunnerForWP8)
	        {
                MenuSettings.SwitchAdBunnerForWP8();
	        }
            switch (MenuSettings.GetAdBunnerForWP8())
	        {
	            case EN_AD_BUNNER_FOR_WP8.SPY_HUNTER :
                    // GameObject.Find only returns active objects, so both banners must be active
                    // in the scene when Start runs, or the second Find in a branch returns null.
                    GameObject.Find("Banner Spy Hunter").SetActive(true);
                    GameObject.Find("Banner NeoCardiograph").SetActive(false);
	                break;
	            case EN_AD_BUNNER_FOR_WP8.NEO_CARDIOGRAPH:
                    GameObject.Find("Banner NeoCardiograph").SetActive(true);
                    GameObject.Find("Banner Spy Hunter").SetActive(false);
	                break;
	        }

            

	    }
        else
        {
            GameObject.Find("AdBunner for WP8").SetActive(false);
        }
	}

    public void OnTouchStart()
    {
        // In the game level the pause screen is shown before the player leaves for the store page.
        if (Application.loadedLevel == (int)en_levels.GAME)
        {
            GameObject.Find("$MenuScreens").GetComponent<MenuGameLogic>().ShowPause();
        }

        switch (MenuSettings.GetAdBunnerForWP8())
	    {
	        case EN_AD_BUNNER_FOR_WP8.SPY_HUNTER:
                Application.OpenURL(@"http://www.windowsphone.com/s?appid=SPY_HUNTER_APP_ID");
	            break;
            case EN_AD_BUNNER_FOR_WP8.NEO_CARDIOGRAPH:
                Application.OpenURL(@"http://www.windowsphone.com/s?appid=NEO_CARDIOGRAPH_APP_ID");
                break;
	    }
    }
}
