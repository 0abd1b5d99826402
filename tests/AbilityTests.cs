/*
 * Checks each bonus ability in a started game. Each test first waits game time until the scene has
 * something the ability can act on, such as dug-out graves or bunched zombies. It then fires the
 * pickup through Fire and reads animator flags, positions, the score and destruction at set delays
 * after the tap. Every test begins with Play.StartGame, because time, input and the scene live in
 * static engine state shared across tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AbilityTests
{
	/// <summary>
	/// Every ability prefab the tests fire is read from the AbilitiesController on
	/// "$GameController".
	/// </summary>
	static AbilitiesController Abilities()
	{
		return Play.Get<AbilitiesController>("$GameController");
	}

	// The pickup appears as AbilitiesController shows it, and the player taps it.
	static GameObject Fire(GameObject pickupPrefab)
	{
		// The pickup is always placed at (1.8, 1.2), so the tap always lands on the same screen
		// point.
		GameObject pickup = (GameObject)Object.Instantiate(pickupPrefab, new Vector3(1.8f, 1.2f), Quaternion.identity);
		// Gives the new pickup a tenth of a second of game time before it is tapped.
		Play.Wait(0.1f);
		Play.Tap(pickup);
		// The Hit flag proves the tap reached the pickup, so the later checks are not testing a
		// missed tap.
		Assert.True(pickup.GetComponent<Animator>().GetBool("Hit"));
		return pickup;
	}

	/// <summary>
	/// Treats both objects as boxes centred on their positions and sized by lossyScale. Two boxes
	/// overlap on an axis when their centres are closer than half their summed sizes. For example,
	/// with the trigger at x 0 and scale 2 and an object at x 1.4 and scale 1, 1.4 &lt; (2 + 1) / 2
	/// = 1.5, so x overlaps.
	/// </summary>
	static GameObject[] Overlapping(Collider trigger, GameObject[] objects)
	{
		Vector3 p = trigger.transform.position, s = trigger.transform.lossyScale;
		return objects.Where(o => System.Math.Abs(o.transform.position.x - p.x) < (s.x + o.transform.lossyScale.x) / 2
		                       && System.Math.Abs(o.transform.position.y - p.y) < (s.y + o.transform.lossyScale.y) / 2).ToArray();
	}

	/// <summary>
	/// Death is judged only by the reference comparing equal to null, not by any animator state.
	/// </summary>
	static bool Dead(GameObject zombie)
	{
		return zombie == null;
	}

	[Fact]
	public void KillsDropPickupsThatVanish()
	{
		// A killed zombie may drop a pickup on the Bonus layer. The pickup still exists 4.2 s
		// after it is first seen and is gone by 4.7 s, which places its lifetime between the two.
		Play.StartGame();
		// A dropped pickup is found only by its name ending in "Ability(Clone)".
		System.Func<GameObject> pickup = () => Engine.SceneObjects().FirstOrDefault(o => o.name.EndsWith("Ability(Clone)"));
		Play.PlayUntil(() => pickup() != null, 150);
		GameObject dropped = pickup();
		Assert.Equal(LayerMask.NameToLayer("Bonus"), dropped.layer);
		Play.Wait(4.2f);
		Assert.False(Dead(dropped));
		Play.Wait(0.5f);
		Assert.True(Dead(dropped));
	}

	[Fact]
	public void CementSealsThreeGravesForAWhile()
	{
		Play.StartGame();
		Play.Wait(6);
		GameObject[] graves = GameObject.FindGameObjectsWithTag("Grave");
		// Packs each grave's state before the cement into one number, State * 10 + CreatureType.
		// For example, State 2 with creature type 0 gives 20, and State 1 with type 3 gives 13.
		int[] states = graves.Select(g => g.GetComponent<Animator>().GetInteger("State") * 10 + g.GetComponent<Animator>().GetInteger("CreatureType")).ToArray();
		Fire(Abilities().cementPrefab);
		int[] cemented = Enumerable.Range(0, graves.Length).Where(i => graves[i].GetComponent<Animator>().GetBool("Cement")).ToArray();
		Assert.Equal(3, cemented.Length);
		// The score must be 10 for each cemented grave whose packed value was 10 or 20. Those are
		// graves in state 1 or 2 holding creature type 0. For example, two such graves among the
		// three give "20".
		Assert.Equal(10 * cemented.Count(i => states[i] == 10 || states[i] == 20), int.Parse(Play.Score()));
		Play.Wait(4);
		// Four seconds after the cement, the sealed graves are back in state 0. A second later no
		// grave keeps the Cement flag.
		Assert.All(cemented, i => Assert.Equal(0, graves[i].GetComponent<Animator>().GetInteger("State")));

		Play.Wait(1);
		Assert.All(graves, g => Assert.False(g.GetComponent<Animator>().GetBool("Cement")));
	}

	[Fact]
	public void LightningStrikesTheLowestSimpleZombieAndChains()
	{
		Play.StartGame();
		GameObject lowest = null;
		GameObject[] near = null;
		// Waits until the lowest simple zombie has at least one other simple zombie inside its
		// lightningTrigger box. The lambda also stores both, so the later checks use exactly these
		// zombies.
		Play.WaitFor(() =>
		{
			lowest = Play.Zombies("Simple").OrderBy(z => z.transform.position.y).FirstOrDefault();
			near = lowest == null ? null : Overlapping(lowest.transform.FindChild("lightningTrigger").GetComponent<Collider>(), Play.Zombies("Simple").Where(z => z != lowest).ToArray());
			return near != null && near.Length > 0;
		}, 20);
		Fire(Abilities().lightningPrefab);
		Assert.True(lowest.GetComponent<Animator>().GetBool("Lightning"));
		// The strike reaches the neighbours within 0.2 s, and all of them are destroyed by 1.4 s
		// after the tap.
		Play.Wait(0.2f);
		Assert.All(near, z => Assert.True(z.GetComponent<Animator>().GetBool("Lightning")));
		Play.Wait(1.2f);
		Assert.True(Dead(lowest));
		Assert.All(near, z => Assert.True(Dead(z)));
		Assert.Empty(Play.Errors());
	}

	[Fact]
	public void GodLightKillsZombiesInItsCircleAndSendsGraveZombiesBack()
	{
		Play.StartGame();
		Play.Wait(10);
		int litZombies = 0, litGraves = 0;
		// the light falls at random: again until it has found both
		for (int i = 0; litZombies == 0 || litGraves == 0; i++)
		{
			// The light lands at random, so the loop keeps firing until it has hit both a zombie
			// and a dug-out grave. The loop gives up after five tries.
			Assert.True(i < 5);
			Fire(Abilities().godLightPrefab);
			Play.Wait(0.45f);
			// Dug-out graves are sampled 0.45 s after firing, before the circle's reach is
			// measured 0.1 s later.
			GameObject[] dugOut = Play.Graves(2);
			Play.Wait(0.1f);
			Collider circle = GameObject.Find("LightCircle").GetComponent<Collider>();
			Assert.True(circle.enabled);
			GameObject[] zombies = Overlapping(circle, Play.Zombies());
			GameObject[] graves = Overlapping(circle, dugOut);
			Assert.All(graves, g => Assert.Equal(0, g.GetComponent<Animator>().GetInteger("State")));
			Play.Wait(1.1f);
			Assert.All(zombies, z => Assert.True(Dead(z)));
			Play.Wait(1);
			// The circle's collider is switched off again about 2.65 s after firing.
			Assert.False(circle.enabled);
			litZombies += zombies.Length;
			litGraves += graves.Length;
		}
		Assert.Empty(Play.Errors());
	}

	[Fact]
	public void DeathWaveKillsTheSimpleZombiesItSweeps()
	{
		Play.StartGame();
		Play.Wait(10);
		GameObject[] zombies = Play.Zombies("Simple");
		Assert.NotEmpty(zombies);
		Fire(Abilities().deathWavePrefab);
		Play.Wait(2.2f);
		Assert.All(zombies, z => Assert.True(Dead(z)));
		Assert.NotNull(GameObject.Find("ExplodeParts(Clone)"));
	}

	[Fact]
	public void UfoShootsUpToSixZombies()
	{
		Play.StartGame();
		Play.Wait(16);
		// More than six zombies must be on the field, so the count of six is set by the UFO and
		// not by a lack of targets.
		Assert.True(Play.Zombies().Length > 6);
		Fire(Abilities().ufoPrefab);
		System.Collections.Generic.HashSet<GameObject> shot = new System.Collections.Generic.HashSet<GameObject>();
		// Steps 66 single frames and collects every zombie that carries the UFO flag in any frame.
		// A zombie that has been shot may be destroyed before a later sample would see it.
		for (int frame = 0; frame < 66; frame++)
		{
			Engine.Frame();
			shot.UnionWith(GameObject.FindGameObjectsWithTag("Zombie").Where(z => z.GetComponent<Animator>().GetBool("UFO")));
		}
		Assert.Equal(6, shot.Count);
		Play.Wait(1);
		Assert.All(shot, z => Assert.True(Dead(z)));
		Assert.True(GameObject.Find("ufo_bonus").GetComponent<UfoMovement>().CanShoot());
	}

	[Fact]
	public void MusicMakesZombiesAndGravesDanceForItsTime()
	{
		Play.StartGame();
		Play.Wait(14);
		AudioSource soundtrack = Play.Get<AudioSource>("$SoundControllers");
		// Zombies below y -2.7 count as at the gates. The music kills them outright, while the
		// highest zombie only dances and stays where it was.
		GameObject[] atGates = Play.Zombies().Where(z => z.transform.position.y < -2.7f).ToArray();
		GameObject walker = Play.Zombies().OrderBy(z => z.transform.position.y).Last();
		GameObject[] dugOut = Play.Graves(2);
		Assert.NotEmpty(atGates);
		Assert.NotEmpty(dugOut);
		Fire(Abilities().musicPrefab);
		Play.Wait(0.1f);
		Vector3 at = walker.transform.position;
		Assert.True(walker.transform.FindChild("Body").FindChild("Head").GetComponent<Animator>().GetBool("Dance"));
		Assert.All(GameObject.FindGameObjectsWithTag("Grave"), g => Assert.True(g.GetComponent<Animator>().GetBool("Dance")));
		Assert.All(atGates, z => Assert.True(Dead(z)));
		Assert.True(GameObject.Find("dance_bonus").GetComponent<AudioSource>().isPlaying);

		Play.Wait(1);
		Assert.All(dugOut, g => Assert.Equal(0, g.GetComponent<Animator>().GetInteger("State")));
		// The soundtrack is lowered while the dance plays and is back at volume 1 by the end of
		// the test.
		Assert.True(soundtrack.volume < 1);
		Assert.Equal(at.y, walker.transform.position.y);

		// lightning in the dance's last second: the zombies it strikes stay dying when the dance stops, the others walk on
		System.Collections.Generic.Dictionary<GameObject, float> heights = Play.Zombies().ToDictionary(z => z, z => z.transform.position.y);
		Play.Wait(4.3f);
		Fire(Abilities().lightningPrefab);
		Play.Wait(0.6f);
		Assert.False(GameObject.Find("dance_bonus").GetComponent<Collider>().enabled);
		GameObject[] struck = heights.Keys.Where(z => !Dead(z) && z.GetComponent<Animator>().GetBool("Lightning")).ToArray();
		Assert.NotEmpty(struck);
		// Zombies struck by lightning near the end of the dance do not move on, unlike the others.
		Assert.All(struck, z => Assert.Equal(heights[z], z.transform.position.y));
		Play.Wait(0.1f);
		GameObject[] walkers = heights.Keys.Where(z => !Dead(z) && !struck.Contains(z)).ToArray();
		Assert.NotEmpty(walkers);
		Assert.All(walkers, z => Assert.True(z.transform.position.y < heights[z]));
		Assert.All(GameObject.FindGameObjectsWithTag("Grave"), g => Assert.False(g.GetComponent<Animator>().GetBool("Dance")));
		Play.Wait(3);
		Assert.Equal(1, soundtrack.volume);
		Assert.Empty(Play.Errors());
	}
}
