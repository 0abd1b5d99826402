using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// How the tests play: a new run of the app through the example's own scenes, driven by taps, keys and frames.
static class Play
{
	// A new app: the engine is reset and level 0 is built (no frame run yet). MenuSettings' static constructor
	// ran once in this process: what it does is done again, as in a new process.
	public static void NewRun(int seed = 1)
	{
		Scenes.Start(seed);
		// The flag is private and static; without this reset the value left by an earlier test
		// would carry into this run.
		typeof(MenuSettings).GetField("_wasSwitchedAdBunnerForWP8", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		MenuSettings.InitSound();
	}

	// From a new run, through the menu's play button, to the first frame of level 1.
	public static void StartGame(int seed = 1)
	{
		NewRun(seed);
		Wait(2.1f);
		Tap("Button play");
		Wait(2.5f);
		Assert.Equal(1, Application.loadedLevel);
		Engine.Frame();
	}

	public static void Wait(float seconds)
	{
		Engine.Run(seconds);
	}

	public static void WaitFor(Func<bool> done, float seconds)
	{
		// The condition is checked before each 0.1 s step, so one that already holds returns at
		// once.
		for (float t = 0; !done(); t += 0.1f)
		{
			Assert.True(t < seconds, "not reached in " + seconds + " s");
			Wait(0.1f);
		}
	}

	public static void Tap(Vector2 worldPoint)
	{
		Assert.True(Engine.Tap(worldPoint));
		// Two frames pass after each tap, so time in a test grows by 2 * FrameTime per tap.
		Engine.Run(2 * Engine.FrameTime);
	}

	public static void Tap(string name)
	{
		Tap(GameObject.Find(name));
	}

	public static void Tap(GameObject go)
	{
		Tap(go.transform.position);
	}

	public static void Back()
	{
		Engine.PressKey(KeyCode.Escape);
		Engine.Frame();
	}

	public static T Get<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static GameObject[] Zombies(string kind = "")
	{
		// Only zombies below y = 4 count; an empty kind matches every name starting with "Zombie".
		return GameObject.FindGameObjectsWithTag("Zombie").Where(z => z.name.StartsWith("Zombie" + kind) && z.transform.position.y < 4).ToArray();
	}

	public static GameObject[] Graves(int state, int creature = 0)
	{
		return GameObject.FindGameObjectsWithTag("Grave")
			.Where(g => g.GetComponent<Animator>().GetInteger("State") == state && g.GetComponent<Animator>().GetInteger("CreatureType") == creature).ToArray();
	}

	// A player who taps every zombie on the screen and every zombie that digs out of a grave, never a digger,
	// until the condition holds.
	public static void PlayUntil(Func<bool> done, float seconds, Func<GameObject, bool> spare = null)
	{
		for (float t = 0; !done(); t += 0.2f)
		{
			Assert.True(t < seconds, "not reached in " + seconds + " s");
			// Engine.Tap is called directly: a miss does not fail the test, and no frames run
			// between these taps.
			foreach (GameObject target in Zombies().Where(z => spare == null || !spare(z)).Concat(Graves(2)))
			{
				Engine.Tap(target.transform.position);
			}
			Wait(0.2f);
		}
	}

	// what the enabled digit sprites show
	public static string Digits(params GameObject[] cells)
	{
		// Disabled cells are skipped, and each enabled cell adds its sprite's name.
		return string.Concat(cells.Select(c => c.GetComponent<SpriteRenderer>()).Where(r => r.enabled).Select(r => r.sprite.name));
	}

	public static string Score()
	{
		return Digits(Get<ScoreCoins>("$ScoreController").NumberCells);
	}

	public static string[] Errors()
	{
		return Engine.Log.Where(l => l.StartsWith("error")).ToArray();
	}
}
