/*
 * Plays whole games to check the rules that do not depend on abilities. These are the clock, the
 * waves and their speed-up, gate damage and game over, scoring by tap, grave diggers, pausing,
 * restart and exit, the sound switch, draw order and the pause button's place. Most state is
 * reached through components found by object name with Play.Get. The shared statics
 * Time.timeScale, PlayerPrefs and Engine.Log carry game over, the best time and the logged ad
 * calls.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
	static string Time(GameData data)
	{
		// Reads the clock as an "MMSS" string, for example "0002" one second after the start's
		// "0001".
		return Play.Digits(data.min1, data.min2, data.sec1, data.sec2);
	}

	static void WaitForGameOver()
	{
		// A time scale of 0 is taken as the sign that the game is over. The wait gives up after a
		// limit of 60.
		Play.WaitFor(() => UnityEngine.Time.timeScale == 0, 60);
	}

	[Fact]
	public void TimerAdvancesEachSecondAndTheColonBlinks()
	{
		Play.StartGame();
		GameData data = Play.Get<GameData>("$GameController");
		SpriteRenderer colon = data.colons.GetComponent<SpriteRenderer>();
		// The clock already shows one second at the start. So once more than 59.5 s of level time
		// have passed it reads "0100", and the colon's visibility flips with each second.
		Assert.Equal("0001", Time(data));
		bool shown = colon.enabled;
		Play.Wait(1);
		Assert.Equal("0002", Time(data));
		Assert.NotEqual(shown, colon.enabled);

		Play.PlayUntil(() => UnityEngine.Time.timeSinceLevelLoad > 59.5f, 70);
		Assert.Equal("0100", Time(data));
	}

	[Fact]
	public void WavesComeStageAfterStageFasterOnceTheLastIsCleared()
	{
		Play.StartGame();
		AudioSource music = Play.Get<AudioSource>("$SoundControllers");
		SpawnerScript spawner = Play.Get<SpawnerScript>("$Spawners");
		// No zombie appears in the first 3.8 s, and the music pitch is still 1. By 4.1 s the first
		// stage has started at pitch 1.05, with simple zombies at speed 1.1 spawned within 0.4 of
		// a spawner, and a grave is working.
		Play.Wait(3.8f);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Zombie"));
		Assert.Equal(1, music.pitch);

		Play.Wait(0.3f);
		Assert.Equal(1.05f, music.pitch, 3);
		Assert.All(GameObject.FindGameObjectsWithTag("Zombie"), z =>
		{
			Assert.Equal("ZombieSimple(Clone)", z.name);
			Assert.Contains(spawner.Spawners, s => Vector3.Distance(s.transform.position, z.transform.position) < 0.4f);
			Assert.Equal(1.1f, z.GetComponent<ZombieLogic>().zombieSpeed, 3);
		});
		Assert.Contains(Play.Get<GlobalGravesControllerScript>("$Graves").Graves, g => g.GetComponent<SimpleGraveLogic>().IsWorkingNow());

		float lastZombieSeen = 0, pitch = music.pitch;
		// Each change of music pitch marks a new stage. When one happens, at least 2.9 s must have
		// passed since the last frame that still had a zombie. The loop stops as soon as a BigBoy
		// appears, at pitch 1.25.
		Play.PlayUntil(() =>
		{
			if (music.pitch != pitch)
			{
				Assert.True(UnityEngine.Time.timeSinceLevelLoad - lastZombieSeen >= 2.9f, "a stage began before the last was cleared");
				pitch = music.pitch;
			}
			if (GameObject.FindGameObjectsWithTag("Zombie").Length > 0)
			{
				lastZombieSeen = UnityEngine.Time.timeSinceLevelLoad;
			}
			return Play.Zombies("BigBoy").Length > 0;
		}, 150);
		Assert.Equal(1.25f, music.pitch, 3);
		Assert.Equal(0.95f, Play.Zombies("BigBoy")[0].GetComponent<ZombieBigboy>().zombieSpeed, 3);
		// Only simple zombies above y 3 are held to the later speed of 2.3.
		Assert.All(Play.Zombies("Simple").Where(z => z.transform.position.y > 3), z => Assert.Equal(2.3f, z.GetComponent<ZombieLogic>().zombieSpeed, 3));
		Assert.All(Play.Zombies("Quick"), z => Assert.Equal(2.8f, z.GetComponent<ZombieQuick>().zombieSpeed, 3));
		Assert.Empty(Play.Errors());
	}

	[Fact]
	public void ZombiesBreakTheGatesAndTheGameEndsThreeSecondsLater()
	{
		Play.StartGame();
		GateLogic gate = Play.Get<GateLogic>("GatesTrigger");
		GameObject animator = GameObject.Find("GatesAnimator");
		GateAnimationLogic gateAnimation = animator.GetComponent<GateAnimationLogic>();
		// The first hit to the gate shakes it and fades in the red light, but does not break it.
		// At health 0 the gate breaks, and its stones get an enabled collider and a non-kinematic
		// body.
		Play.WaitFor(() => gate.GateHealth < 100, 20);
		Assert.True(animator.GetComponent<Animator>().GetBool("Shake"));
		Assert.True(gateAnimation.RedLight.GetComponent<SpriteRenderer>().color.a > 0);
		Assert.False(animator.GetComponent<Animator>().GetBool("Break"));

		Play.WaitFor(() => gate.GateHealth <= 0, 30);
		Assert.True(animator.GetComponent<Animator>().GetBool("Break"));
		Assert.True(gateAnimation.stoneLeft.GetComponentInChildren<Collider2D>().enabled);
		Assert.False(gateAnimation.stoneRight.GetComponentInChildren<Rigidbody2D>().isKinematic);
		// The game keeps running 2.9 s after the break and has stopped by 3.1 s. All zombies are
		// gone, and the clock then stays frozen.
		Play.Wait(2.9f);
		Assert.Equal(1, UnityEngine.Time.timeScale);

		Play.Wait(0.2f);
		Assert.Equal(0, UnityEngine.Time.timeScale);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Zombie"));
		GameData data = Play.Get<GameData>("$GameController");
		string time = Time(data);
		Play.Wait(2);
		Assert.Equal(time, Time(data));
		MenuGameLogic menu = Play.Get<MenuGameLogic>("$MenuScreens");
		Assert.True(menu.looseScreen.activeSelf);
		Assert.False(menu.ingamePauseButton.activeSelf);
		ShowTimeScript shownTime = menu.looseScreen.GetComponentInChildren<ShowTimeScript>();
		Assert.Equal(time, Play.Digits(shownTime.min1, shownTime.min2, shownTime.sec1, shownTime.sec2));
		// No zombie was tapped in this game, so the lose screen shows a score of "0".
		Assert.Equal("0", Play.Digits(menu.looseScreen.GetComponentInChildren<ShowScoreScript>().digits));

		Play.Tap("Button exit");
		Play.Wait(0.1f);
		MenuBestTimeLogic best = Play.Get<MenuBestTimeLogic>("Best time");
		// After exit, the menu's best time equals the time of the game just lost.
		Assert.Equal(time, Play.Digits(best.MM01, best.MM02, best.SS01, best.SS02));
	}

	[Fact]
	public void OnlyABetterTimeIsSavedAsBest()
	{
		// Runs one game with a stored best of 10 s and one with 50 s. The game must last between
		// 11 and 49 s, so it beats the first and not the second. The stored 10 is replaced by the
		// game's seconds, while 50 stays. Parsing "MMSS" as an int gives seconds only because the
		// minutes are 00, for example "0023" gives 23.
		foreach (int bestSecs in new[] { 10, 50 })
		{
			Play.StartGame();
			PlayerPrefs.SetInt(MenuBestTimeLogic.BEST_TIME_SECS, bestSecs);
			WaitForGameOver();
			int secs = int.Parse(Time(Play.Get<GameData>("$GameController")));
			Assert.InRange(secs, 11, 49);
			Assert.Equal(bestSecs == 10 ? secs : 50, PlayerPrefs.GetInt(MenuBestTimeLogic.BEST_TIME_SECS));
		}
	}

	[Fact]
	public void TappedZombiesDieAndScore()
	{
		Play.StartGame();
		Play.WaitFor(() => Play.Zombies("Simple").Length > 0, 8);
		GameObject simple = Play.Zombies("Simple")[0];
		Play.Tap(simple);
		// A simple zombie is worth 10 and a quick one 12. A BigBoy scores nothing and only plays
		// Kick for its first four taps, then gives 50 on the fifth.
		Assert.Equal("10", Play.Score());
		Assert.True(simple == null);
		GameObject popup = GameObject.Find("ScorePoints(Clone)");
		Assert.Equal("+10", Play.Digits(popup.GetComponent<ScoreFromZombie>().digits));
		GameObject parts = GameObject.Find("ExplodeParts(Clone)");
		Assert.All(parts.GetComponentsInChildren<ZombiePartLogic>(), p => Assert.True(p.GetComponent<SpriteRenderer>().enabled));
		Play.Wait(3);
		// The explosion parts and the score popup are removed within 3 s.
		Assert.Null(GameObject.Find("ExplodeParts(Clone)"));
		Assert.Null(GameObject.Find("ScorePoints(Clone)"));

		Play.PlayUntil(() => Play.Zombies("Quick").Length > 0, 60);
		int score = int.Parse(Play.Score());
		Play.Tap(Play.Zombies("Quick")[0]);
		Assert.Equal(score + 12, int.Parse(Play.Score()));
		Assert.NotNull(GameObject.Find("QuickZombieSplash(Clone)"));

		Play.PlayUntil(() => Play.Zombies("BigBoy").Length > 0, 90, z => z.name.StartsWith("ZombieBigBoy"));
		GameObject bigBoy = Play.Zombies("BigBoy")[0];
		score = int.Parse(Play.Score());
		for (int i = 0; i < 4; i++)
		{
			Play.Tap(bigBoy);
		}
		Assert.Equal(score, int.Parse(Play.Score()));
		Assert.True(bigBoy.transform.FindChild("Body").FindChild("Head").GetComponent<Animator>().GetBool("Kick"));
		Play.Tap(bigBoy);
		Assert.Equal(score + 50, int.Parse(Play.Score()));
		Assert.True(bigBoy == null);
		Assert.Empty(Play.Errors());
	}

	[Fact]
	public void GraveCreaturesDigOutAndADeadDiggerEndsTheGame()
	{
		Play.StartGame();
		Play.WaitFor(() => Play.Graves(1).Length > 0, 10);
		Play.WaitFor(() => Play.Graves(2).Length > 0, 10);
		GameObject grave = Play.Graves(2)[0];
		// Tapping a grave in state 2 scores 10 and returns it to state 0. A grave that reaches
		// state 3 has a simple zombie within 0.5 of it 0.75 s later.
		Play.Tap(grave);
		Assert.Equal("10", Play.Score());
		Assert.Equal(0, grave.GetComponent<Animator>().GetInteger("State"));

		Play.WaitFor(() => Play.Graves(3).Length > 0, 20);
		grave = Play.Graves(3)[0];
		Play.Wait(0.75f);
		Assert.Contains(Play.Zombies("Simple"), z => Vector3.Distance(z.transform.position, grave.transform.position) < 0.5f);

		Play.PlayUntil(() => Play.Graves(2, 2).Length > 0, 120);
		// Tapping the grave Play.Graves(2, 2) returns ends the game. The game is still running 1.4
		// s later, and the lose screen is up by 1.5 s.
		Play.Tap(Play.Graves(2, 2)[0]);
		Play.Wait(1.4f);
		Assert.Equal(1, UnityEngine.Time.timeScale);
		Play.Wait(0.1f);
		Assert.True(Play.Get<MenuGameLogic>("$MenuScreens").looseScreen.activeSelf);
	}

	[Fact]
	public void PauseButtonBackKeyAndBackgroundPauseTheGame()
	{
		Play.StartGame();
		MenuGameLogic menu = Play.Get<MenuGameLogic>("$MenuScreens");
		GameData data = Play.Get<GameData>("$GameController");
		Play.Tap("Button pause");
		Assert.Equal(0, UnityEngine.Time.timeScale);
		Assert.True(menu.pauseScreen.activeSelf);
		// Six seconds of pause leave the clock at "0001" and spawn no zombie, which shows that
		// game time is fully stopped.
		Play.Wait(6);
		Assert.Equal("0001", Time(data));
		Assert.Empty(GameObject.FindGameObjectsWithTag("Zombie"));
		Play.Tap("Button pause");
		Assert.Equal(1, UnityEngine.Time.timeScale);
		Assert.False(menu.pauseScreen.activeSelf);

		Play.WaitFor(() => Play.Zombies().Length > 0, 6);
		Play.Back();
		Assert.True(menu.pauseScreen.activeSelf);
		// While paused by the back key, a tap on a zombie scores nothing.
		Play.Tap(Play.Zombies()[0]);
		Assert.Equal("0", Play.Score());
		Play.Back();
		Assert.False(menu.pauseScreen.activeSelf);

		Engine.ApplicationPause(true);
		Assert.True(menu.pauseScreen.activeSelf);
		// Coming back from the background leaves the game paused until the pause button is tapped.
		Engine.ApplicationPause(false);
		Play.Wait(1);
		Assert.Equal(0, UnityEngine.Time.timeScale);
		Play.Tap("Button pause");
		Assert.Equal(1, UnityEngine.Time.timeScale);

		WaitForGameOver();
		// Once the game is over, going to the background does not open the pause screen.
		Engine.ApplicationPause(true);
		Assert.False(menu.pauseScreen.activeSelf);
	}

	[Fact]
	public void RestartReloadsTheGameAndExitAsksForTheAdWhenOnline()
	{
		Play.StartGame();
		WaitForGameOver();
		Play.Tap("Button restart");
		Play.Wait(0.1f);
		// Restart reloads level 1 with the time scale back at 1, the clock back at "0001" and the
		// gate at full health of 100.
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, UnityEngine.Time.timeScale);
		Assert.Equal("0001", Time(Play.Get<GameData>("$GameController")));
		Assert.Equal(100, Play.Get<GateLogic>("GatesTrigger").GateHealth);

		WaitForGameOver();
		Play.Tap("Button exit");
		Assert.Equal(0, Application.loadedLevel);
		// While the network is reachable, exit loads level 0 and logs the popup call with the
		// placement id. With NotReachable set, exit loads level 0 without that call.
		Assert.Contains("appnext showPopupInActivity YOUR_APPNEXT_PLACEMENT_ID", Engine.Log);

		Play.StartGame();
		Application.internetReachability = NetworkReachability.NotReachable;
		WaitForGameOver();
		Engine.Log.Clear();
		Play.Tap("Button exit");
		Assert.Equal(0, Application.loadedLevel);
		Assert.DoesNotContain(Engine.Log, l => l.Contains("showPopupInActivity"));
	}

	[Fact]
	public void SoundSwitcherTogglesSoundAndItsCross()
	{
		Play.StartGame();
		Play.Tap("Button pause");
		Play.Wait(0.1f);
		SpriteRenderer cross = GameObject.Find("cross").GetComponent<SpriteRenderer>();
		Assert.False(cross.enabled);
		Play.Tap("sound switcher");
		// The first tap pauses all audio, stores 0 under "sound" and shows the cross. The second
		// tap undoes the pause and the cross.
		Assert.True(AudioListener.pause);
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.True(cross.enabled);
		Play.Tap("sound switcher");
		Assert.False(AudioListener.pause);
		Assert.False(cross.enabled);
	}

	[Fact]
	public void TheLowerZombieOnASideIsDrawnInFront()
	{
		Play.StartGame();
		GameObject upper = null, lower = null;
		Play.WaitFor(() =>
		{
			GameObject[] left = Play.Zombies().Where(z => z.transform.position.x < 0).OrderBy(z => z.transform.position.y).ToArray();
			lower = left.FirstOrDefault();
			upper = left.Skip(1).FirstOrDefault();
			return upper != null;
		}, 20);
		Play.Wait(0.2f);
		// Of two zombies on the left half, the one with the smaller y must have the higher
		// sortingOrder.
		Assert.True(lower.GetComponentInChildren<SpriteRenderer>().sortingOrder > upper.GetComponentInChildren<SpriteRenderer>().sortingOrder);
	}

	[Fact]
	public void PauseButtonSitsAtTheRightScreenEdge()
	{
		Play.StartGame();
		// The pause button must sit at x 5 * 0.6 - 0.8 = 2.2, checked to three decimals.
		Assert.Equal(5 * 0.6f - 0.8f, GameObject.Find("Button pause").transform.position.x, 3);
	}
}
