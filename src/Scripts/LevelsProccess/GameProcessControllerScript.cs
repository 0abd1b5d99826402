/*
 * Runs the zombie waves as a sequence of stages. Update waits for a delay to run out, then treats
 * the stage as over once all four pending counts are zero and no Zombie-tagged object remains. The
 * stage counter moves in half steps: a half step only adds a 3 second pause, while a whole step
 * picks the counts in Stages and queues them with the spawner and the graves controller. Those
 * scripts call the *Created methods as they really spawn, which lowers the counts. After 19 stages
 * the global stage goes up, stages are picked at random, and every count is raised by the global
 * stage.
 */
using UnityEngine;

public class GameProcessControllerScript : MonoBehaviour 
{
	private const int STAGES_MAX_COUNT = 19;
	public float SimpleZombieSpeed = 0.8f;
	public float QuickZombieSpeed = 1.3f;
	public float BigboyZombieSpeed = 0.75f;

	private int _globalStage;
	/// <summary>
	/// Starting at -0.5 makes the first advance land on stage 0 with no extra pause.
	/// </summary>
	private float _currentStage = -0.5f;

	private float _delay;
	private SpawnerScript _spawnerScript;
	private GlobalGravesControllerScript _gravesScript;

    private int _simpleZombiesCount;
    private int _quickZombiesCount;
    private int _bigboyZombiesCount;

    private int _ingraveCount;

	public float MusicPitchStep;
	private AudioSource _gameMusic;

	// Use this for initialization
	void Start () 
	{
		GameObject obj = GameObject.Find ("$Spawners");
		if(obj != null)
		{
			_spawnerScript = obj.GetComponent<SpawnerScript>();
		}

		obj = GameObject.Find ("$Graves");
		if(obj != null)
		{
			_gravesScript = obj.GetComponent<GlobalGravesControllerScript>();
		}

		GameObject soundControllersObj = GameObject.Find ("$SoundControllers");
		cs_Debug.Assert(soundControllersObj, 
		                "Music controller not found [GameProcessControllerScript::Start()]");
		_gameMusic = soundControllersObj.GetComponent<AudioSource>();

		// The first wave waits 4 seconds, counted down in DelayCheck.
		_delay = 4;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (DelayCheck() == false)
		{
			return;
		}

		if(CurrentStageIsOver())
		{
			GoNextStage();
		}
	}

	/// <summary>
	/// Queues the counts chosen by Stages. The counts themselves stay unchanged here and only fall
	/// later as creatures are created.
	/// </summary>
	void SetupZombiesForStage()
	{
		if(_simpleZombiesCount > 0)
		{
			// Speeds build up over the game: simple zombies gain 0.3 in every stage that has any,
			// for example 0.8, 1.1, 1.4.
			SimpleZombieSpeed +=3.0f/10;
			for(int i = 0; i < _simpleZombiesCount; i++)
			{
				if(_spawnerScript != null)
				{
					_spawnerScript.CreateZombie(SpawnerScript.en_ZombieType.SIMPLE, SimpleZombieSpeed);
				}
			}
		}
		
		if(_quickZombiesCount > 0)
		{
			QuickZombieSpeed += 5.0f/10;
			for(int i = 0; i < _quickZombiesCount; i++)
			{
				if(_spawnerScript != null)
				{
					_spawnerScript.CreateZombie(SpawnerScript.en_ZombieType.QUICK, QuickZombieSpeed);
				}
			}
		}

		if(_bigboyZombiesCount > 0)
		{
			BigboyZombieSpeed += 2.0f/10;
			for(int i = 0; i < _bigboyZombiesCount; i++)
			{
				if(_spawnerScript != null)
				{
					_spawnerScript.CreateZombie(SpawnerScript.en_ZombieType.BIG_BOY, BigboyZombieSpeed);
				}
			}
		}

		for(int i = 0; i < _ingraveCount; i++)
		{
			// This uses the stage counter, not the stage number picked in Stages. At global stage
			// 0 and stage 3: min = 3 - 0.99 = 2.01 and max = 4.01. From stage 8 the min would fall
			// below 0.5 (3 - 2.64 = 0.36), so the range is fixed at 0.5 to 1.0.
			float timeMin = 3.0f - _currentStage*0.33f + _globalStage;
			float timeMax = 5.0f - _currentStage*0.33f + _globalStage;
			if(timeMin < 0.5f)
			{
				timeMin = 0.5f;
				timeMax = 1.0f;
			}
			if(_gravesScript != null)
			{
				_gravesScript.CreateCreatureInGrave(new Vector2(timeMin,
				                                                timeMax));
			}
		}
	}

    private bool CurrentStageIsOver()
    {
        // The counts reach zero only once every queued creature has been created, and the tag
        // check then waits until all of them are gone.
        if( _simpleZombiesCount == 0 &&
            _quickZombiesCount == 0 &&
            _bigboyZombiesCount == 0 &&
            _ingraveCount == 0 &&
            NoMoreZombiesInTheWave())
        {
            return true;
        }
        return false;
    }

	private void GoNextStage()
	{
		_currentStage += 0.5f;

		// For example, 0.5 is fractional, so only a 3 second pause is set; the next call reaches
		// 1.0 and starts stage 1.
		if (_currentStage - (int) _currentStage != 0)//Is it not integer
		{
			_delay = 3.0f;
			return;
		}
		
		// Reaching 19 wraps the counter to 0 and raises the global stage, which Stages adds to
		// every count.
		if(_currentStage >= STAGES_MAX_COUNT)
		{
			_globalStage += 1;
			_currentStage = 0;
		}

		if(_globalStage == 0)
		{
			Stages((int)_currentStage, _globalStage);
		}
		else
		{
			// The integer Random.Range leaves out its upper bound, so this picks one of stages 0
			// to 18.
			Stages(Random.Range(0, STAGES_MAX_COUNT), _globalStage);
		}
		SetupZombiesForStage();

		// The pitch goes up by one step at every whole stage and is never reset here.
		_gameMusic.pitch += MusicPitchStep;
	}

	/// <summary>
	/// Both spawners check this cap, which allows at most 25 Zombie-tagged objects at once.
	/// </summary>
	public bool CanICreateEnemy()
	{
		GameObject[] obj = GameObject.FindGameObjectsWithTag("Zombie");
		if(obj.Length >= 25)
		{
			return false;
		}
		return true;
	}

	public bool NoMoreZombiesInTheWave()
	{
		GameObject[] obj = GameObject.FindGameObjectsWithTag("Zombie");
		if(obj.Length <= 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns false while the delay is still counting down. It returns true on the frame it
	/// reaches zero and on every frame after that.
	/// </summary>
	bool DelayCheck()
	{
		if (_delay > 0)
		{
			_delay -= Time.deltaTime;
			if (_delay <= 0)
			{
				_delay = 0;
				return true;
			}
			return false;
		}
		return true;
	}

	void Stages(int stage, int plusCount)
	{
		cs_Debug.Log ("Stage: " + stage + ", Time: " + Time.timeSinceLevelLoad);

        if (stage == 0)
        {
            _simpleZombiesCount = 4 + plusCount;
            _quickZombiesCount = 0 + plusCount;
            _bigboyZombiesCount = 0 + plusCount;
            _ingraveCount = 10 + plusCount;
        }
        else if (stage == 1)
        {
            _simpleZombiesCount = 7 + plusCount;
            _quickZombiesCount = 0 + plusCount;
            _bigboyZombiesCount = 0 + plusCount;
            _ingraveCount = 20 + plusCount;
        }
		else if(stage == 2)
		{
			_simpleZombiesCount = 6 + plusCount;
			_quickZombiesCount = 6 + plusCount;
			_bigboyZombiesCount = 0 + plusCount;
			_ingraveCount = 24 + plusCount;
		}
		else if(stage == 3)
		{
			_simpleZombiesCount = 13 + plusCount;
			_quickZombiesCount = 8 + plusCount;
			_bigboyZombiesCount = 0 + plusCount;
			_ingraveCount = 42 + plusCount;
		}
		else if(stage == 4)
		{
			_simpleZombiesCount = 4 + plusCount;
			_quickZombiesCount = 6 + plusCount;
			_bigboyZombiesCount = 2 + plusCount;
			_ingraveCount = 24 + plusCount;
		}
		else if(stage > 4 && stage < STAGES_MAX_COUNT)
		{
			// The integer ranges leave out the upper bound, for example 4 to 14 simple zombies.
			_simpleZombiesCount = Random.Range(4, 15) + plusCount;
			_quickZombiesCount = Random.Range(6, 15) + plusCount;
			_bigboyZombiesCount = Random.Range(1, 6) + plusCount;
			_ingraveCount = Random.Range(35, 60) + plusCount;
		}
	}

	/// <summary>
	/// Each *Created method stops at zero, so an extra call cannot make a count negative.
	/// </summary>
	public void SimpleZombieCreated()
	{
		if(_simpleZombiesCount > 0)
		{
			_simpleZombiesCount--;
		}
	}
	public void QuickZombieCreated()
	{
		if(_quickZombiesCount > 0)
		{
			_quickZombiesCount--;
		}
	}
	public void BigZombieCreated()
	{
		if(_bigboyZombiesCount > 0)
		{
			_bigboyZombiesCount--;
		}
	}

	public void GraveCreatureCreated()
	{
		if(_ingraveCount > 0)
		{
			_ingraveCount--;
		}
	}
}
