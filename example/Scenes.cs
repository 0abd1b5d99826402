// The host's part of the game's two scenes, which are engine files and are not written: level 0 (the menu)
// and level 1 (the game), built from the real components with the names the scripts look up and the plainest
// inspector values that work. Sprites and clips are blank placeholders. Where the game needs what one of the
// game's clips does, it is registered on that object's Animator (ClipPlayer.AddClipEvent), and nothing more.
using System;
using System.Linq;
using Assets.Scripts.Menu;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Ten sprites named "0" to "9", made anew for each level and shared by every digit display of
	/// it; Build fills it before anything calls Digit.
	/// </summary>
	static Sprite[] _digits;

	// A new run of the app, at level 0.
	public static void Start(int seed)
	{
		// Reset clears the engine and seeds Random; LevelBuilder must be set before LoadLevel,
		// which calls it.
		Engine.Reset(seed);
		Engine.LevelBuilder = Build;
		Engine.LoadLevel(0);
	}

	/// <summary>
	/// Called from Engine.LoadLevel while it is building, so no Awake runs until every object here
	/// exists.
	/// </summary>
	static void Build(int level)
	{
		_digits = Enumerable.Range(0, 10).Select(i => new Sprite { name = i.ToString() }).ToArray();
		GameObject camera = Obj("Main Camera", null, 0, 0);
		// The tag is how Camera.main finds it; with orthographic size 5 the view is 10 units high
		// around the origin, from y -5 to 5.
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		if (level == 0)
		{
			BuildMenu();
		}
		else
		{
			BuildGame();
		}
		// Both levels get the banner.
		Banner();
	}

	static void BuildMenu()
	{
		GameObject logic = Obj("MenuLogic", null, 0, 0);
		logic.AddComponent<AudioSource>();
		logic.AddComponent<MenuLogic>();
		logic.AddComponent<GlobalGameInput>();

		GameObject main = Obj("Main menu", null, 0, 0);
		Button<MenuButtonPlay>("Button play", main, 0, 0);
		// The sound button carries one more script than the other buttons.
		Button<MenuButtonSound>("Button sound", main, -1.8f, -2).AddComponent<MenuButtonSoundSetting>();
		Button<MenuButtonFacebook>("Button facebook", main, 0, -2);
		Button<MenuButtonTwitter>("Button twitter", main, 1.8f, -2);
		MenuBestTimeLogic best = Obj("Best time", main, 0, 2.5f).AddComponent<MenuBestTimeLogic>();
		best.numberSprites = _digits;
		best.MM01 = Digit("MM01", best.gameObject, -0.9f, 0);
		best.MM02 = Digit("MM02", best.gameObject, -0.5f, 0);
		best.SS01 = Digit("SS01", best.gameObject, 0.5f, 0);
		best.SS02 = Digit("SS02", best.gameObject, 0.9f, 0);

		GameObject loading = Obj("LoadingScreen", null, 0, 0);
		// The renderer starts off; the menu screen prints "loading screen" once a script turns it
		// on.
		loading.AddComponent<SpriteRenderer>().enabled = false;
		LoadingScreenScript screen = loading.AddComponent<LoadingScreenScript>();
		screen.MainMenuElements = main;
		screen.Logic = logic;
	}

	static void Banner()
	{
		// Program.Show finds the banner by this exact name; its layer is one of the tappable ones,
		// and its 6 by 0.8 box sits at y -4.6, at the bottom of the view.
		GameObject banner = Obj("AdBunner for WP8", null, 0, -4.6f);
		banner.layer = LayerMask.NameToLayer("AdBannerForWP8");
		Box(banner, 6, 0.8f, false);
		// Two blank banners; the screen lists whichever of them are active.
		Obj("Banner Spy Hunter", banner, 0, 0).AddComponent<SpriteRenderer>();
		Obj("Banner NeoCardiograph", banner, 0, 0).AddComponent<SpriteRenderer>();
		banner.AddComponent<AdBunnerForWP8>();
	}

	static void BuildGame()
	{
		// The road borders are bare positions with no collider.
		Obj("roadBorder1", null, -0.8f, 0);
		Obj("roadBorder2", null, 0.8f, 0);
		Obj("roadBorder_bottom_1", null, 0, -2.2f);
		Obj("roadBorder_bottom_2", null, 0, -3.4f);
		// A trigger 8 wide across the bottom at y -5.6, below the gates; CheckTriggers reports it
		// when a collider of another hierarchy starts to overlap it.
		GameObject killTrigger = Obj("KillTrigger", null, 0, -5.6f);
		killTrigger.tag = "KillTrigger";
		Box(killTrigger, 8, 1, true);
		Gates();

		// One popup prefab and one explode prefab are shared by all three zombie kinds.
		GameObject popup = ScorePopup();
		GameObject explodeParts = ExplodeParts();
		// The simple zombie dies through three ability clips; the quick one and the big boy only
		// through God_Light.
		GameObject simple = Zombie<ZombieLogic>("ZombieSimple", 0.7f, 1.1f, "UFO", "God_Light", "Lightning");
		ZombieLogic simpleLogic = simple.GetComponent<ZombieLogic>();
		simpleLogic.AttackPower = 1;
		simpleLogic.scorePointsPrefab = popup;
		simpleLogic.ExplodeParts = explodeParts;
		// The three kinds share this array; Instantiate gives each clone its own copy of the
		// array, holding the same clip.
		simpleLogic.VoiceClips = new[] { new AudioClip { name = "voice" } };
		GameObject quick = Zombie<ZombieQuick>("ZombieQuick", 0.6f, 1, "God_Light");
		ZombieQuick quickLogic = quick.GetComponent<ZombieQuick>();
		quickLogic.AttackPower = 1;
		quickLogic.scorePointsPrefab = popup;
		quickLogic.VoiceClips = simpleLogic.VoiceClips;
		// The splash is a prefab too, out of the scene until it is instantiated.
		quickLogic.splash = Engine.Prefab("QuickZombieSplash");
		quickLogic.splash.AddComponent<SpriteRenderer>();
		quickLogic.splash.AddComponent<QuickZombieSplashScript>();
		GameObject bigBoy = Zombie<ZombieBigboy>("ZombieBigBoy", 1, 1.4f, "God_Light");
		ZombieBigboy bigBoyLogic = bigBoy.GetComponent<ZombieBigboy>();
		bigBoyLogic.AttackPower = 3;
		bigBoyLogic.scorePointsPrefab = popup;
		bigBoyLogic.ExplodeParts = explodeParts;
		bigBoyLogic.VoiceClips = simpleLogic.VoiceClips;
		bigBoyLogic.HitSound = simpleLogic.VoiceClips;

		GameObject controller = Obj("$GameController", null, 0, 0);
		GameData data = controller.AddComponent<GameData>();
		data.timeSymbols = _digits;
		data.min1 = Digit("min1", controller, -2.6f, 4.5f);
		data.min2 = Digit("min2", controller, -2.25f, 4.5f);
		// The colon cell is built as a digit, so it starts with the "0" sprite; only its
		// renderer's state is read.
		data.colons = Digit("colons", controller, -1.95f, 4.5f);
		data.sec1 = Digit("sec1", controller, -1.65f, 4.5f);
		data.sec2 = Digit("sec2", controller, -1.3f, 4.5f);
		controller.AddComponent<GameProcessControllerScript>().MusicPitchStep = 0.05f;
		AbilitiesController abilities = controller.AddComponent<AbilitiesController>();
		// The six ability pickups are prefabs kept on the controller for the scripts to
		// instantiate.
		abilities.cementPrefab = Pickup<CementAbilityLogic>("CementAbility");
		abilities.lightningPrefab = Pickup<LightningAbilityLogic>("LightningAbility");
		abilities.godLightPrefab = Pickup<GodLightAbilityLogic>("GodLightAbility");
		abilities.deathWavePrefab = Pickup<DeathwaveAbilityLogic>("DeathwaveAbility");
		abilities.ufoPrefab = Pickup<UFOAbilityLogic>("UFOAbility");
		abilities.musicPrefab = Pickup<DanceAbilityLogic>("DanceAbility");
		controller.AddComponent<ZombieLayerController>();
		controller.AddComponent<GlobalGameInput>();

		SpawnerScript spawner = Obj("$Spawners", null, 0, 0).AddComponent<SpawnerScript>();
		// The spawn points stand at y 5.6, just above the view's top edge at y 5.
		spawner.Spawners = new[] { Obj("spawn left", spawner.gameObject, -2.2f, 5.6f), Obj("spawn right", spawner.gameObject, 2.2f, 5.6f) };
		spawner.SimpleZombie = simple;
		spawner.QuickZombie = quick;
		spawner.BigBoyZombie = bigBoy;

		GameObject graves = Obj("$Graves", null, 0, 0);
		graves.AddComponent<AudioSource>();
		GameObject[] graveObjects = new GameObject[9];
		for (int i = 0; i < graveObjects.Length; i++)
		{
			// Graves 1 to 5 fill the left column (x -2.4) and 6 to 9 the right (x 2.4); y is 3 -
			// (i % 5) * 1.3, giving 3, 1.7, 0.4, -0.9 and, on the left only, -2.2.
			graveObjects[i] = Grave("Grave " + (i + 1), graves, i < 5 ? -2.4f : 2.4f, 3 - (i % 5) * 1.3f, simple, popup);
		}
		graves.AddComponent<GlobalGravesControllerScript>().Graves = graveObjects;

		GameObject music = Obj("$SoundControllers", null, 0, 0);
		// The music is already playing when the level starts, before any script runs.
		music.AddComponent<AudioSource>().Play();
		music.AddComponent<SoundControllerScript>();

		ScoreCoins score = Obj("$ScoreController", null, 0, 0).AddComponent<ScoreCoins>();
		score.numberSprites = _digits;
		// Five score cells from x -0.2, 0.35 apart.
		score.NumberCells = Digits("cell", score.gameObject, -0.2f, 4.5f, 5);
		Obj("$DiggerController", null, 0, 0).AddComponent<DiggerController>();
		// The menu screens and the ability objects come last; the dance needs the finished graves
		// array.
		MenuScreens();
		Abilities(graveObjects);
	}

	static void Gates()
	{
		GameObject gates = Obj("Gates", null, 0, -4);
		GateLogic health = Obj("GatesTrigger", gates, 0, 0).AddComponent<GateLogic>();
		// The gates start at full health, 100 of 100.
		health.MaxGateHealth = health.GateHealth = 100;
		GameObject gatesAnimator = Obj("GatesAnimator", gates, 0, 0);
		gatesAnimator.AddComponent<Animator>();
		gatesAnimator.AddComponent<AudioSource>();
		GateAnimationLogic logic = gatesAnimator.AddComponent<GateAnimationLogic>();
		logic.RedLight = Obj("RedLight", gatesAnimator, 0, 0);
		// Red with alpha 0, so the light starts unseen; the game screen prints this alpha.
		logic.RedLight.AddComponent<SpriteRenderer>().color = new Color(1, 0, 0, 0);
		logic.gatesLeft = Part("gatesLeft", gatesAnimator);
		logic.gatesRight = Part("gatesRight", gatesAnimator);
		logic.gatesCenter = Part("gatesCenter", gatesAnimator);
		logic.grass = Part("grass", gatesAnimator);
		logic.stoneLeft = Part("stoneLeft", gatesAnimator);
		logic.stoneRight = Part("stoneRight", gatesAnimator);
		// Each stone side gets a child with a disabled Collider2D and a kinematic body; the
		// engine's trigger checks look only at Collider, so these take no part in them.
		foreach (Transform side in new[] { logic.stoneLeft, logic.stoneRight })
		{
			GameObject stone = Obj("stone", side.gameObject, 0, 0);
			stone.AddComponent<Collider2D>().enabled = false;
			stone.AddComponent<Rigidbody2D>().isKinematic = true;
		}
	}

	static Transform Part(string name, GameObject parent)
	{
		GameObject part = Obj(name, parent, 0, 0);
		part.AddComponent<SpriteRenderer>();
		return part.transform;
	}

	// Zombie prefabs; the death clips started by the given parameters end with DestroyZombieObject.
	static GameObject Zombie<T>(string name, float width, float height, params string[] deathClips) where T : MonoBehaviour
	{
		// A prefab: not found, updated or awoken until the spawner or a grave instantiates it.
		GameObject zombie = Engine.Prefab(name);
		zombie.tag = "Zombie";
		zombie.layer = LayerMask.NameToLayer("Zombie");
		// The zombie's own box is solid; its trigger contacts come from the trigger colliders it
		// overlaps.
		Box(zombie, width, height, false);
		zombie.AddComponent<AudioSource>();
		Animator animator = zombie.AddComponent<Animator>();
		foreach (string clip in deathClips)
		{
			// Each listed death clip calls DestroyZombieObject one second, in scaled time, after
			// its parameter is set.
			animator.AddClipEvent(clip, 1, go => go.SendMessage("DestroyZombieObject"));
		}
		zombie.AddComponent<T>();
		zombie.AddComponent<ZombieActionTriggerChecker>();
		GameObject body = Obj("Body", zombie, 0, 0);
		body.AddComponent<SpriteRenderer>();
		// The head sits a third of the zombie's height above its centre.
		GameObject head = Obj("Head", body, 0, height / 3);
		head.AddComponent<SpriteRenderer>();
		head.AddComponent<Animator>();
		GameObject lightning = Obj("lightningTrigger", zombie, 0, 0);
		// Box is called on the zombie first, so its scale is in place: for the simple zombie, 0.7
		// wide, the local x scale is 2.4 / 0.7 ≈ 3.43, which makes the lightning box 2.4 world
		// units wide.
		Box(lightning, 2.4f, 2.4f, true).enabled = false;
		lightning.AddComponent<ZombieLightningTriggerChecker>();
		return zombie;
	}

	static GameObject ExplodeParts()
	{
		GameObject explodeParts = Engine.Prefab("ExplodeParts");
		GameObject parts = Obj("parts", explodeParts, 0, 0);
		parts.AddComponent<Animator>();
		// One hidden part with a body for each value of the part type, so adding a value adds a
		// part.
		foreach (ZombiePartLogic.en_PartType type in Enum.GetValues(typeof(ZombiePartLogic.en_PartType)))
		{
			GameObject part = Obj(type.ToString(), parts, 0, 0);
			part.AddComponent<SpriteRenderer>().enabled = false;
			part.AddComponent<Rigidbody2D>();
			part.AddComponent<ZombiePartLogic>().type = type;
		}
		// The parts controller is added after every part exists under it.
		parts.AddComponent<ZombiePartsController>();
		return explodeParts;
	}

	// The popup's clip ends with KillYourself.
	static GameObject ScorePopup()
	{
		GameObject popup = Engine.Prefab("ScorePoints");
		ScoreFromZombie score = popup.AddComponent<ScoreFromZombie>();
		score.digitsSprites = _digits;
		// Three cells 0.35 apart from x -0.3: the first shows "+", and the other two a blank
		// sprite, so the popup reads "+" until a script sets its digits.
		score.digits = Digits("digit", popup, -0.3f, 0, 3);
		score.digits[0].GetComponent<SpriteRenderer>().sprite = new Sprite { name = "+" };
		Sprite blank = new Sprite { name = "" };
		score.digits[1].GetComponent<SpriteRenderer>().sprite = score.digits[2].GetComponent<SpriteRenderer>().sprite = blank;
		// Animation.Play starts the clip under the parameter ""; with delay 0, KillYourself runs
		// at the first timer step after Play.
		popup.AddComponent<Animation>().AddClipEvent("", 0, go => go.SendMessage("KillYourself"));
		return popup;
	}

	// Ability pickups; the Disappear clip ends with DestroyYourself.
	static GameObject Pickup<T>(string name) where T : MonoBehaviour
	{
		GameObject pickup = Engine.Prefab(name);
		// The Bonus layer makes the pickups tappable on the screen list.
		pickup.layer = LayerMask.NameToLayer("Bonus");
		Box(pickup, 0.8f, 0.8f, false);
		pickup.AddComponent<SpriteRenderer>();
		pickup.AddComponent<AudioSource>();
		pickup.AddComponent<Animator>().AddClipEvent("Disappear", 0, go => go.SendMessage("DestroyYourself"));
		pickup.AddComponent<T>();
		return pickup;
	}

	// The cement clip ends with BreakCement.
	static GameObject Grave(string name, GameObject parent, float x, float y, GameObject zombie, GameObject popup)
	{
		GameObject grave = Obj(name, parent, x, y);
		grave.tag = "Grave";
		grave.layer = LayerMask.NameToLayer("Grave");
		Box(grave, 0.9f, 0.9f, false);
		grave.AddComponent<SpriteRenderer>();
		grave.AddComponent<AudioSource>();
		grave.AddComponent<Animator>().AddClipEvent("Cement", 5, go => go.SendMessage("BreakCement"));
		// Each grave holds the simple zombie prefab and the popup prefab.
		SimpleGraveLogic logic = grave.AddComponent<SimpleGraveLogic>();
		logic.zombie = zombie;
		logic.scorePointsPrefab = popup;
		grave.AddComponent<GraveActionTriggerChecker>();
		return grave;
	}

	static void MenuScreens()
	{
		GameObject screens = Obj("$MenuScreens", null, 0, 0);
		MenuGameLogic menu = screens.AddComponent<MenuGameLogic>();

		menu.pauseScreen = Obj("pause screen", screens, 0, 0);
		// The sound switcher and its cross live under the pause screen; the game screen reads the
		// cross's renderer.
		GameObject switcher = Button<SoundSwitcherInputScript>("sound switcher", menu.pauseScreen, 0, 0);
		switcher.AddComponent<IngameSoundToggler>();
		Obj("cross", switcher, 0, 0).AddComponent<SpriteRenderer>();
		// The pause screen is built active and then switched off, so LoadLevel's Awake pass skips
		// it and its children.
		menu.pauseScreen.SetActive(false);

		menu.looseScreen = Obj("loose screen", screens, 0, 0);
		ShowTimeScript time = Obj("time", menu.looseScreen, 0, 1.5f).AddComponent<ShowTimeScript>();
		time.timeSymbols = _digits;
		time.min1 = Digit("min1", time.gameObject, -0.7f, 0);
		time.min2 = Digit("min2", time.gameObject, -0.35f, 0);
		time.colons = Digit("colons", time.gameObject, 0, 0);
		time.sec1 = Digit("sec1", time.gameObject, 0.35f, 0);
		time.sec2 = Digit("sec2", time.gameObject, 0.7f, 0);
		ShowScoreScript score = Obj("score", menu.looseScreen, 0, 0.5f).AddComponent<ShowScoreScript>();
		score.scoreSymbols = _digits;
		score.digits = Digits("cell", score.gameObject, -0.7f, 0, 5);
		Button<RestartButtonInput>("Button restart", menu.looseScreen, -1.2f, -1.5f);
		Button<ExitToMenuButtonInput>("Button exit", menu.looseScreen, 1.2f, -1.5f);
		// The loose screen is switched off in the same way, until the game ends.
		menu.looseScreen.SetActive(false);

		// The pause button sits at the top of the view, at y 4.5.
		menu.ingamePauseButton = Button<InGamePauseinput>("Button pause", screens, 0, 4.5f);
		menu.ingamePauseButton.AddComponent<InitPosButton>().Distance = 0.8f;
	}

	static void Abilities(GameObject[] graves)
	{
		GameObject cement = Obj("cement_bonus", null, 0, 0);
		cement.AddComponent<AudioSource>();
		cement.AddComponent<CementController>();

		GameObject lightning = Obj("lightning_bonus", null, 0, 0);
		lightning.AddComponent<Animator>();
		lightning.AddComponent<AudioSource>();
		lightning.AddComponent<LightningController>();
		Obj("Cloud_lightning", lightning, 0, 0).AddComponent<SpriteRenderer>().enabled = false;

		// the god light's clip places the Light and lights its circle for two seconds
		GameObject godLight = Obj("godLight_bonus", null, 0, 0);
		godLight.AddComponent<AudioSource>();
		// The god light is placed somewhere within y -2.5 to 2.5.
		godLight.AddComponent<GodLightController>().positionRangeByY = new Vector2(-2.5f, 2.5f);
		GameObject circle = Obj("LightCircle", Obj("Light", godLight, 0, 0), 0, 0);
		circle.tag = "Bonus";
		// Light has scale 1, so the circle's box is 6.5 by 2.5 in the world.
		Collider light = Box(circle, 6.5f, 2.5f, true);
		light.enabled = false;
		Animator godLightClip = godLight.AddComponent<Animator>();
		// The lambdas capture the collider, which is on from 0.5 s to 2.5 s after Start: the two
		// seconds.
		godLightClip.AddClipEvent("Start", 0.5f, go => { go.SendMessage("StartAction"); light.enabled = true; });
		godLightClip.AddClipEvent("Start", 2.5f, go => { light.enabled = false; go.SendMessage("ResetPosition"); });

		// the wave's clip sweeps death_wave down the road
		GameObject wave = Obj("killing_wave", null, 0, 0);
		wave.AddComponent<AudioSource>();
		wave.AddComponent<WaveMovement>();
		GameObject deathWave = Obj("death_wave", wave, 0, 6);
		deathWave.tag = "Bonus";
		// death_wave runs from local y 6 to -5.5; its parent is at the origin, so these are world
		// heights.
		Sweep(wave.AddComponent<Animator>(), Box(deathWave, 6.5f, 0.8f, true), 6, -5.5f, null);

		// the UFO's clip flies UFObase over the road, then resets the UFO
		GameObject ufo = Obj("ufo_bonus", null, 0, 4.5f);
		ufo.AddComponent<AudioSource>();
		UfoMovement ufoMovement = ufo.AddComponent<UfoMovement>();
		GameObject laser = Obj("laser", ufo, 0, 0);
		laser.AddComponent<SpriteRenderer>().enabled = false;
		laser.AddComponent<AudioSource>();
		ufoMovement.laser = laser.transform;
		GameObject ufoBase = Obj("UFObase", ufo, 0, 1.5f);
		ufoBase.tag = "Bonus";
		// With the UFO at y 4.5, UFObase runs from world y 6 to -5 before ResetUfo is sent.
		Sweep(ufo.AddComponent<Animator>(), Box(ufoBase, 6.5f, 1, true), 1.5f, -9.5f, go => go.SendMessage("ResetUfo"));

		// the dance's clip switches its fog and Line_Killer on and plays its music; its end switches them off
		GameObject dance = Obj("dance_bonus", null, 0, 0);
		dance.tag = "Bonus";
		dance.AddComponent<AudioSource>();
		// The dance box, 6.5 by 10, covers the whole view; Line_Killer is a separate root object
		// at y -3.2, switched together with it.
		Collider fog = Box(dance, 6.5f, 10, true);
		GameObject line = Obj("Line_Killer", null, 0, -3.2f);
		line.tag = "Bonus";
		Collider killer = Box(line, 6.5f, 0.4f, true);
		// Both stay off until the dance clip's Start event.
		fog.enabled = killer.enabled = false;
		DancingZombies dancing = dance.AddComponent<DancingZombies>();
		dancing.WorkingTime = 6;
		dancing.gravesHittedByDance = graves;
		Animator danceClip = dance.AddComponent<Animator>();
		danceClip.AddClipEvent("Start", 0, go => { fog.enabled = killer.enabled = true; go.SendMessage("PlayMusic"); });
		danceClip.AddClipEvent("End", 0, go => { fog.enabled = killer.enabled = false; go.SendMessage("StopMusic"); });
	}

	// A trigger that the clip started by "Start" moves from one height to another in two seconds, then puts back.
	static void Sweep(Animator animator, Collider part, float fromY, float toY, Action<GameObject> end)
	{
		const int steps = 20;
		part.enabled = false;
		// Twenty-one events at 0, 0.1 … 2.0 s; at i = 10 the death wave stands at 6 + (-11.5) * 10
		// / 20 = 0.25.
		for (int i = 0; i <= steps; i++)
		{
			// y is declared inside the loop, so each lambda keeps its own height.
			float y = fromY + (toY - fromY) * i / steps;
			animator.AddClipEvent("Start", 2f * i / steps, go => { part.enabled = true; part.transform.localPosition = new Vector3(0, y); });
		}
		// At 2.1 s, after the last step at 2.0 s, the part goes off and back to fromY before any
		// end action runs.
		animator.AddClipEvent("Start", 2.1f, go =>
		{
			part.enabled = false;
			part.transform.localPosition = new Vector3(0, fromY);
			if (end != null)
			{
				end(go);
			}
		});
	}

	static GameObject Obj(string name, GameObject parent, float x, float y)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			// The parent is set before the position, so x and y are local to it, with z 0.
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3(x, y);
		return go;
	}

	// A collider of that size in the world: the object's scale makes it so.
	static Collider Box(GameObject go, float width, float height, bool trigger)
	{
		// The object's scale is the box, so the parent's world scale is divided out: under a
		// parent scaled (0.7, 1.1), a width of 2.4 becomes a local scale of 3.43. A parent has to
		// be boxed before its children for this to hold.
		Vector3 parentScale = go.transform.parent == null ? Vector3.one : go.transform.parent.lossyScale;
		go.transform.localScale = new Vector3(width / parentScale.x, height / parentScale.y, 1);
		Collider collider = go.AddComponent<Collider>();
		collider.isTrigger = trigger;
		return collider;
	}

	static GameObject Button<T>(string name, GameObject parent, float x, float y) where T : Component
	{
		GameObject button = Obj(name, parent, x, y);
		button.layer = LayerMask.NameToLayer("Menu");
		// Every button is a 1.6 by 0.8 solid box on the Menu layer.
		Box(button, 1.6f, 0.8f, false);
		button.AddComponent<SpriteRenderer>();
		button.AddComponent<Animator>();
		button.AddComponent<AudioSource>();
		button.AddComponent<T>();
		return button;
	}

	static GameObject Digit(string name, GameObject parent, float x, float y)
	{
		GameObject digit = Obj(name, parent, x, y);
		// Each cell starts with the "0" sprite, so _digits must already be filled.
		digit.AddComponent<SpriteRenderer>().sprite = _digits[0];
		return digit;
	}

	static GameObject[] Digits(string name, GameObject parent, float x, float y, int count)
	{
		// Cells named name1 to nameN, 0.35 apart to the right: "cell" from -0.2 with 5 cells gives
		// x -0.2, 0.15, 0.5, 0.85, 1.2.
		return Enumerable.Range(0, count).Select(i => Digit(name + (i + 1), parent, x + 0.35f * i, y)).ToArray();
	}
}
