// The example host: it plays Unity's part for the game's scripts. It builds the scenes (Scenes.cs), starts
// at level 0, runs the frame loop at 30 frames a second on the commands it reads from standard input, and
// after each prints the screen as text, read from the objects that the scripts set.
//   wait S      run S seconds
//   tap X Y     touch the world point (X, Y)
//   back        press the back key
//   pause       send the app to the background; resume brings it back
// Arguments, all optional: a number seeds Random, so that a run can be repeated; WP8Player or WindowsEditor
// sets the platform (the default is neither); offline makes the internet unreachable.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Program
{
	const string Usage = "commands: wait S | tap X Y | back | pause | resume";
	static readonly string[] _tappableLayers = { "Menu", "Bonus", "Zombie", "Grave", "AdBannerForWP8" };

	public static void Main(string[] args)
	{
		int seed;
		// The seed is taken only from a first argument that parses as an int; otherwise the tick
		// count makes each run differ. Scenes.Start resets the platform and reachability, so the
		// argument loop has to come after it to take effect.
		Scenes.Start(args.Length > 0 && int.TryParse(args[0], out seed) ? seed : Environment.TickCount);
		foreach (string arg in args)
		{
			RuntimePlatform platform;
			// Enum.TryParse alone would also accept a numeric string such as the seed "42" and
			// cast it to a platform; IsDefined on the string admits only a member's name.
			if (Enum.IsDefined(typeof(RuntimePlatform), arg) && Enum.TryParse(arg, out platform))
			{
				Application.platform = platform;
			}
			if (arg == "offline")
			{
				Application.internetReachability = NetworkReachability.NotReachable;
			}
		}
		// One frame before the first screen, so that the level 0 scripts, awake since LoadLevel,
		// get their Start and the screen shows their first state.
		Engine.Frame();
		Console.WriteLine(Usage);
		Console.Write(Show());
		string line;
		// Input ends the loop at end of stream; a script that asks to quit ends it too, and Run
		// also stops early on it.
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			// A blank line gives an empty array, so words[0] throws IndexOutOfRangeException and
			// the usage is printed below.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try
			{
				switch (words[0])
				{
					case "wait":
						// Run rounds S / FrameTime to whole frames: wait 1 is 30 frames, wait 0.01
						// is none.
						Engine.Run(Number(words[1]));
						break;
					case "tap":
						// Engine.Tap only queues the touch; the two frames run after it are where
						// the scripts read it and react.
						if (!Engine.Tap(new Vector2(Number(words[1]), Number(words[2]))))
						{
							Console.WriteLine("(that point is off the screen)");
						}
						Engine.Run(2 * Engine.FrameTime);
						break;
					case "back":
						// The key is held for the next frame only, so exactly one frame is run to
						// deliver it.
						Engine.PressKey(KeyCode.Escape);
						Engine.Frame();
						break;
					// OnApplicationPause goes to every awake script of the active scene objects;
					// no frame runs, so time does not move.
					case "pause":
						Engine.ApplicationPause(true);
						break;
					case "resume":
						Engine.ApplicationPause(false);
						break;
					default:
						Console.WriteLine(Usage);
						// Skips the screen print, as for a malformed line below.
						continue;
				}
			}
			catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
			{
				// A missing argument or a number that does not parse prints the usage and no
				// screen; any other exception is not caught here.
				Console.WriteLine(Usage);
				continue;
			}
			// LoadLevel sets timeSinceLevelLoad to 0 and only awakens the new scripts; their Start
			// comes in the next Frame, which this extra frame supplies.
			if (Time.timeSinceLevelLoad == 0)
			{
				// a level was loaded at the end of the last frame: the screen shows its first frame
				Engine.Frame();
			}
			Console.Write(Show());
		}
	}

	static float Number(string word)
	{
		// Invariant culture, so "0.5" parses the same whatever the machine's locale.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// One screen as text; it empties Engine.Log after printing it, so each logged event shows on
	/// one screen only.
	/// </summary>
	static string Show()
	{
		StringBuilder screen = new StringBuilder();
		screen.AppendFormat("--- level {0}, {1:0.0} s since it loaded, time scale {2}\n",
		                    Application.loadedLevel, Time.timeSinceLevelLoad, Time.timeScale);
		screen.AppendFormat("sound {0}\n", AudioListener.pause ? "off" : "on");
		if (Application.loadedLevel == 0)
		{
			ShowMenu(screen);
		}
		else
		{
			ShowGame(screen);
		}
		// Found by the name Scenes.Banner gives it; the line is left out when there is no such
		// object.
		GameObject banner = GameObject.Find("AdBunner for WP8");
		if (banner != null)
		{
			// The banner's direct children whose own active flag is set.
			screen.AppendFormat("ad banner: {0}\n", string.Join(", ", Children(banner).Where(b => b.activeSelf).Select(b => b.name)));
		}
		screen.Append("tappable:\n");
		foreach (GameObject go in Engine.SceneObjects().Where(Tappable))
		{
			screen.AppendFormat("  {0} at {1}{2}\n", go.name, go.transform.position, State(go));
		}
		foreach (string happened in Engine.Log)
		{
			screen.AppendFormat("> {0}\n", happened);
		}
		Engine.Log.Clear();
		return screen.ToString();
	}

	static void ShowMenu(StringBuilder screen)
	{
		// The camera's x tells the page: left of -5 is taken as the load page, anywhere else as
		// the main page.
		screen.AppendFormat("page: {0}\n", Camera.main.transform.position.x < -5 ? "load" : "main");
		GameObject sound = GameObject.Find("Button sound");
		if (sound != null)
		{
			// An Animator bool that was never set reads false.
			screen.AppendFormat("sound button is on: {0}\n", sound.GetComponent<Animator>().GetBool("is on"));
		}
		MenuBestTimeLogic best = Find<MenuBestTimeLogic>("Best time");
		if (best != null)
		{
			screen.AppendFormat("best time {0}:{1}\n", Digits(best.MM01, best.MM02), Digits(best.SS01, best.SS02));
		}
		// Scenes.BuildMenu builds LoadingScreen with its renderer off; the line shows once a
		// script turns it on.
		if (GameObject.Find("LoadingScreen").GetComponent<SpriteRenderer>().enabled)
		{
			screen.Append("loading screen\n");
		}
	}

	static void ShowGame(StringBuilder screen)
	{
		// Scenes.BuildGame builds an object under each of these names on level 1.
		GameData data = Find<GameData>("$GameController");
		ScoreCoins score = Find<ScoreCoins>("$ScoreController");
		GateLogic gate = Find<GateLogic>("GatesTrigger");
		AudioSource music = Find<AudioSource>("$SoundControllers");
		MenuGameLogic menu = Find<MenuGameLogic>("$MenuScreens");
		// The colon is printed as a space while its renderer is off.
		screen.AppendFormat("time {0}{1}{2}   score {3}\n", Digits(data.min1, data.min2),
		                    data.colons.GetComponent<SpriteRenderer>().enabled ? ":" : " ", Digits(data.sec1, data.sec2), Digits(score.NumberCells));
		// The red light is reached through the gates' sibling GatesAnimator; its alpha starts at 0
		// in Scenes.Gates.
		screen.AppendFormat("gates {0}/{1}, red light {2:0.00}\n", gate.GateHealth, gate.MaxGateHealth,
		                    gate.transform.parent.FindChild("GatesAnimator").GetComponent<GateAnimationLogic>().RedLight.GetComponent<SpriteRenderer>().color.a);
		screen.AppendFormat("music pitch {0:0.00}, volume {1:0.00}\n", music.pitch, music.volume);
		if (menu.pauseScreen.activeSelf)
		{
			GameObject cross = GameObject.Find("cross");
			screen.AppendFormat("PAUSE screen, sound cross {0}\n", cross != null && cross.GetComponent<SpriteRenderer>().enabled ? "shown" : "hidden");
		}
		if (menu.looseScreen.activeSelf)
		{
			ShowTimeScript time = menu.looseScreen.GetComponentInChildren<ShowTimeScript>();
			ShowScoreScript points = menu.looseScreen.GetComponentInChildren<ShowScoreScript>();
			// The game over values come from the loose screen's own digit cells, not from the
			// running clock.
			screen.AppendFormat("GAME OVER screen: time {0}:{1}, score {2}\n", Digits(time.min1, time.min2), Digits(time.sec1, time.sec2), Digits(points.digits));
		}
		// Only clones in the scene count: SceneObjects leaves out the popup prefab itself.
		foreach (ScoreFromZombie popup in Engine.SceneObjects().Select(go => go.GetComponent<ScoreFromZombie>()).Where(p => p != null))
		{
			screen.AppendFormat("score popup {0} at {1}\n", Digits(popup.digits), popup.transform.position);
		}
	}

	static T Find<T>(string name) where T : Component
	{
		GameObject go = GameObject.Find(name);
		// Null when no object has the name; otherwise whatever GetComponent finds, which may also
		// be null.
		return go == null ? null : go.GetComponent<T>();
	}

	static IEnumerable<GameObject> Children(GameObject go)
	{
		// Direct children only, in their transform order.
		return Enumerable.Range(0, go.transform.childCount).Select(i => go.transform.GetChild(i).gameObject);
	}

	// the digits that the enabled sprites show
	static string Digits(params GameObject[] cells)
	{
		// Scenes names the digit sprites "0" to "9", so each enabled cell adds its digit and
		// disabled cells drop out: cells showing 0, 4, 2 with the first one off give "42".
		return string.Concat(cells.Select(c => c.GetComponent<SpriteRenderer>()).Where(r => r.enabled).Select(r => r.sprite.name));
	}

	static bool Tappable(GameObject go)
	{
		Collider c = go.GetComponent<Collider>();
		// Only a 3D Collider counts, enabled, on a listed layer, with its position inside the main
		// camera's view.
		return c != null && c.enabled && _tappableLayers.Contains(LayerMask.LayerToName(go.layer)) && Engine.OnScreen(go.transform.position);
	}

	static string State(GameObject go)
	{
		SimpleGraveLogic grave = go.GetComponent<SimpleGraveLogic>();
		if (grave == null)
		{
			return "";
		}
		Animator a = go.GetComponent<Animator>();
		// Indexed by the Animator's "State" integer; an unset value reads 0 and adds nothing.
		string[] states = { "", ", shaking", ", creature digging out", ", creature out" };
		// The creature kind is named only while the grave is in state 2: CreatureType 2 is a
		// digger, any other value a zombie.
		string creature = a.GetInteger("State") == 2 ? (a.GetInteger("CreatureType") == 2 ? " (digger)" : " (zombie)") : "";
		return states[a.GetInteger("State")] + creature + (a.GetBool("Cement") ? ", cemented" : "") + (a.GetBool("Dance") ? ", dancing" : "");
	}
}
