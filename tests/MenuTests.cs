/*
 * Tests of the menu scene, each starting from a fresh run with Play.NewRun and stepping it with
 * Play.Wait, taps and the back key. After each step they check engine state: camera position, the
 * quit flag, the loaded level, audio, saved prefs and the engine log. Banners reports which app
 * banner is active so a later check can expect the matching link.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void LoadPageThenMainPageWhoseBackKeyQuits()
	{
		Play.NewRun();
		Play.Wait(1.9f);
		// At 1.9 s the camera is still on the load page at x -10, where Back must not quit.
		Assert.Equal(-10, Camera.main.transform.position.x);
		Play.Back();
		Assert.False(Engine.QuitRequested);

		// By 2.1 s in total the camera has reached the main page at x 0, where Back does quit.
		Play.Wait(0.2f);
		Assert.Equal(0, Camera.main.transform.position.x);
		Assert.True(Play.Get<AudioSource>("MenuLogic").isPlaying);
		Play.Back();
		Assert.True(Engine.QuitRequested);
		Assert.Empty(Play.Errors());
	}

	[Fact]
	public void PlayShowsTheLoadingScreenThenLoadsTheGame()
	{
		Play.NewRun();
		Play.Wait(2.1f);
		Play.Tap("Button play");
		Play.Wait(0.4f);
		// Tap itself runs two frames, so 0.4 s after it the loading screen is still off and 0.1 s
		// later it is on.
		Assert.False(Play.Get<SpriteRenderer>("LoadingScreen").enabled);

		Play.Wait(0.1f);
		Assert.True(Play.Get<SpriteRenderer>("LoadingScreen").enabled);
		Assert.Null(GameObject.Find("Main menu"));
		Play.Wait(1);
		// The last argument is a precision of one decimal place, so the fading volume only has to
		// round to 0.5.
		Assert.Equal(0.5f, Play.Get<AudioSource>("MenuLogic").volume, 1);
		Assert.Equal(0, Application.loadedLevel);

		Play.Wait(1);
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("$GameController"));
		Assert.Empty(Play.Errors());
	}

	[Fact]
	public void SoundButtonTogglesSoundAndItHoldsIntoTheGame()
	{
		Play.NewRun();
		Play.Wait(2.1f);
		Animator look = Play.Get<Animator>("Button sound");
		Assert.True(look.GetBool("is on"));

		Play.Tap("Button sound");
		// Each tap flips the "sound" pref between 0 and 1, with AudioListener.pause and the
		// animator's "is on" following it.
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.True(AudioListener.pause);
		Assert.False(look.GetBool("is on"));
		Play.Tap("Button sound");
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.False(AudioListener.pause);
		Assert.True(look.GetBool("is on"));

		// A third tap leaves sound off, and the pause must still hold once level 1 is loaded.
		Play.Tap("Button sound");
		Play.Tap("Button play");
		Play.Wait(2.6f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(AudioListener.pause);
	}

	[Fact]
	public void SocialButtonsOpenTheirPages()
	{
		Play.NewRun();
		Play.Wait(2.1f);
		Play.Tap("Button facebook");
		Play.Tap("Button twitter");
		Assert.Equal(new[] { "open URL https://www.facebook.com/examplestudio/", "open URL https://twitter.com/examplestudio" },
		             Engine.Log.Where(l => l.StartsWith("open")));
	}

	[Fact]
	public void BestTimeShowsWhatWasSaved()
	{
		Play.NewRun();
		Play.Wait(0.1f);
		MenuBestTimeLogic best = Play.Get<MenuBestTimeLogic>("Best time");
		// Digits joins the sprite names of the enabled cells, so nothing saved shows "0000".
		Assert.Equal("0000", Play.Digits(best.MM01, best.MM02, best.SS01, best.SS02));

		Play.NewRun();
		// Prefs are set before the first frame, so 12 min 7 s shows as "1207", seconds padded to
		// two digits.
		PlayerPrefs.SetInt(MenuBestTimeLogic.BEST_TIME_MINS, 12);
		PlayerPrefs.SetInt(MenuBestTimeLogic.BEST_TIME_SECS, 7);
		Play.Wait(0.1f);
		best = Play.Get<MenuBestTimeLogic>("Best time");
		Assert.Equal("1207", Play.Digits(best.MM01, best.MM02, best.SS01, best.SS02));
	}

	[Fact]
	public void Wp8BannerShowsOneAppWhoseTapOpensItsPageAndPausesTheGame()
	{
		Play.NewRun();
		// The platform is set before any frame runs, so the menu starts up as on WP8.
		Application.platform = RuntimePlatform.WP8Player;
		Play.Wait(2.1f);
		string shown = Banners();
		Play.Tap("AdBunner for WP8");
		// The expected app id follows whichever banner Banners reported.
		Assert.Equal("open URL http://www.windowsphone.com/s?appid=" + (shown == "Banner Spy Hunter" ? "SPY_HUNTER" : "NEO_CARDIOGRAPH") + "_APP_ID",
		             Engine.Log.Last());
		Assert.Equal(0, Application.loadedLevel);

		Play.Tap("Button play");
		Play.Wait(2.6f);
		// Level 1 keeps the same banner, and tapping it there sets timeScale to 0 and shows the
		// pause screen.
		Assert.Equal(shown, Banners());
		Play.Tap("AdBunner for WP8");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Play.Get<MenuGameLogic>("$MenuScreens").pauseScreen.activeSelf);
		Assert.StartsWith("open URL", Engine.Log.Last());
	}

	[Fact]
	public void BannerHidesItselfElsewhere()
	{
		Play.NewRun();
		Play.Wait(0.1f);
		Assert.Null(GameObject.Find("AdBunner for WP8"));
	}

	static string Banners()
	{
		GameObject banner = GameObject.Find("AdBunner for WP8");
		// Joins the names of the active banner children with commas: empty if none is active, both
		// names if both are.
		return string.Join(",", new[] { "Banner Spy Hunter", "Banner NeoCardiograph" }.Where(n => banner.transform.FindChild(n).gameObject.activeSelf));
	}
}
