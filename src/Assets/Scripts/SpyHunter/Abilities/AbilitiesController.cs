/*
 * Spawns one random ability prefab at a random position from time to time. TryGenerateAbility
 * rolls a chance on each call and picks a prefab by weight. ShowAbility then blocks further tries
 * until Update has counted minTimeBetweenAbilities seconds.
 */
using UnityEngine;

public class AbilitiesController : MonoBehaviour 
{
	public GameObject cementPrefab;
	public GameObject lightningPrefab;
	public GameObject godLightPrefab;
    public GameObject deathWavePrefab;
    public GameObject ufoPrefab;
    public GameObject musicPrefab;

    private float _currentTimer;
	public float minTimeBetweenAbilities = 12;
    private int _maxChance = 30;

    private bool _canTry = true;

	// Update is called once per frame
	private void Update () 
    {
        if (!_canTry)
        {
            _currentTimer += Time.deltaTime;

            if(_currentTimer >= minTimeBetweenAbilities)
            {
                _currentTimer = 0;
                _canTry = true;
            }
        }
	}

    public void TryGenerateAbility()
    {
        if (!_canTry) return;

        var zombies = GameObject.FindGameObjectsWithTag("Zombie");

        // More than 10 zombies doubles the odds: the roll must land on 5 out of 0 to 14 instead of
        // 0 to 29, which is 1 in 15 rather than 1 in 30. Any value set by ChangeMaxAbilityChance
        // is overwritten here.
        _maxChance = zombies.Length > 10 ? 15 : 30;

        var rand = Random.Range(0, _maxChance);

        if (rand != 5) 
            return;

        // Weights out of 100: cement and UFO get 25 each, lightning and god light 15 each, and
        // music and death wave 10 each. The ranges do not overlap, so exactly one prefab spawns.
        rand = Random.Range(0, 100);
        if (rand >= 0 && rand < 25)
        {
            ShowAbility(cementPrefab);
        }

        if (rand >= 25 && rand < 50)
        {
            ShowAbility(ufoPrefab);
        }

        if (rand >= 50 && rand < 65)
        {
            ShowAbility(lightningPrefab);
        }

        if (rand >= 65 && rand < 80)
        {
            ShowAbility(godLightPrefab);
        }

        if (rand >= 80 && rand < 90)
        {
            ShowAbility(musicPrefab);
        }

        if (rand >= 90 && rand < 100)
        {
            ShowAbility(deathWavePrefab);
        }
    }

    private void ShowAbility(GameObject abil)
    {
        _canTry = false;

        Vector3 abilityPosition = GeneratePosition();
        
        Instantiate(abil, abilityPosition, Quaternion.identity);
    }

    private Vector3 GeneratePosition()
    {
        float x = Random.Range(-2.95f, 2.95f);

        float y = Random.Range(-5.0f, 3.2f);

        return new Vector3(x, y);
    }

    public void ChangeMaxAbilityChance(int chance)
    {
        _maxChance = chance;
    }
}
