/*
 * Static store for menu settings kept in PlayerPrefs: a sound flag that also drives
 * AudioListener.pause, and an alternating choice between two ad banners. The static constructor
 * runs on first use of the class, so the sound key gets its default before IsSound or SoundToggle
 * read it.
 */
using UnityEngine;

public static class MenuSettings 
{
    private const string __KEY_SOUND = "sound";
    private const string __KEY_PREV_AD_BUNNER_FOR_WP8 = "prevAdBunnerForWP8";
    private const string __KEY_AD_BANNER_NEOCARDIOGRAPH = "adBannerNeoCardiograph";
    private const string __KEY_AD_BANNER_SPY_HUNTER = "adBannerSpyHunter";
    /// <summary>
    /// Set by SwitchAdBunnerForWP8 and never cleared here, so it stays true for the rest of the
    /// run.
    /// </summary>
    private static bool _wasSwitchedAdBunnerForWP8;

    static MenuSettings()
    {
        InitSound();
        InitPrevAdBunnerForWP8();
    }

    public static void InitSound()
    {
        if (!PlayerPrefs.HasKey(__KEY_SOUND))
        {
            PlayerPrefs.SetInt(__KEY_SOUND, 1);
        }

        AudioListener.pause = PlayerPrefs.GetInt(__KEY_SOUND) == 0;
    }

    public static bool IsSound()
    {
        // Only a stored 1 counts as on; a value like 2 reads as off here, while InitSound leaves
        // audio unpaused for it.
        return PlayerPrefs.GetInt(__KEY_SOUND) == 1;        
    }
    
	public static void SoundToggle() 
	{
		bool valueSound = IsSound();
     
        PlayerPrefs.SetInt(__KEY_SOUND, valueSound ? 0 : 1);
		// The listener pauses when the old value was on: on becomes stored 0 and paused, and off
		// becomes stored 1 and unpaused.
		AudioListener.pause = valueSound;        
        PlayerPrefs.Save();
	}

    private static void InitPrevAdBunnerForWP8()
    {

    }

    public static bool WasSwitchedAdBunnerForWP8
    {
        get
        {
            return _wasSwitchedAdBunnerForWP8;
        }
    }

    public static EN_AD_BUNNER_FOR_WP8 GetAdBunnerForWP8()
    {
        // A missing or unrecognised stored string falls to the default branch.
        switch (PlayerPrefs.GetString(__KEY_PREV_AD_BUNNER_FOR_WP8))
        {
            case __KEY_AD_BANNER_NEOCARDIOGRAPH:
                return EN_AD_BUNNER_FOR_WP8.NEO_CARDIOGRAPH;

            case __KEY_AD_BANNER_SPY_HUNTER:
                return EN_AD_BUNNER_FOR_WP8.SPY_HUNTER;

            default:
                return EN_AD_BUNNER_FOR_WP8.SPY_HUNTER;
        }
    }

    private static void SetPrevAdBunnerForWP8(EN_AD_BUNNER_FOR_WP8 adBunner)
    {
        string value;
        switch (adBunner)
        {
            case EN_AD_BUNNER_FOR_WP8.NEO_CARDIOGRAPH:
                value = __KEY_AD_BANNER_NEOCARDIOGRAPH;
                break;

            case EN_AD_BUNNER_FOR_WP8.SPY_HUNTER:
                value = __KEY_AD_BANNER_SPY_HUNTER;
                break;

            default:
                value = __KEY_AD_BANNER_SPY_HUNTER;
                break;
        }

        PlayerPrefs.SetString(__KEY_PREV_AD_BUNNER_FOR_WP8, value);
    }

    public static void SwitchAdBunnerForWP8()
    {
        // Each call flips the stored banner, starting from the default value when nothing is
        // stored.
        switch (GetAdBunnerForWP8())
        {
            case EN_AD_BUNNER_FOR_WP8.NEO_CARDIOGRAPH:
                SetPrevAdBunnerForWP8(EN_AD_BUNNER_FOR_WP8.SPY_HUNTER);
                break;

            case EN_AD_BUNNER_FOR_WP8.SPY_HUNTER:
                SetPrevAdBunnerForWP8(EN_AD_BUNNER_FOR_WP8.NEO_CARDIOGRAPH);
                break;

            default:
                SetPrevAdBunnerForWP8(EN_AD_BUNNER_FOR_WP8.SPY_HUNTER);
                break;
        }

        _wasSwitchedAdBunnerForWP8 = true;
    }
}
