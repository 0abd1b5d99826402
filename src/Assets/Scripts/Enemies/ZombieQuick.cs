/*
 * Drives one quick zombie from its spawn point down to the gates, attacks them while they stand,
 * and handles the different ways it can be killed. Start caches scene controllers, classifies the
 * spawn x against the movement borders and plays a random voice. Each frame Update dispatches on
 * the state: MOVING runs the staged path in ZombieMovement, ATTACKING runs Bite, and
 * WAITING_TO_MOVE counts down before moving again. Kills award score through IncreaseScore, which
 * spawns a floating score popup and adds to the score controller.
 */
using UnityEngine;

public class ZombieQuick : MonoBehaviour 
{
	public float AttackPower;
	public GameObject scorePointsPrefab;
	public GameObject splash;
	public AudioClip[] VoiceClips;
	public AudioClip GatesHitClip;

	/// <summary>
	/// Path stage: 1 walks diagonally to a border, 2 walks straight down, 3 drifts down at a random
	/// slant, 4 is at the gates.
	/// </summary>
	[HideInInspector] 
	public int motionStage;	 	// этап движения
	/// <summary>
	/// Scales the move vector in the Move methods; diagonal moves use a vector of length √2, so
	/// they cover about 1.41 times this distance per second.
	/// </summary>
	public float zombieSpeed = 0.09f; 	// скорость 
	/// <summary>
	/// Seconds between bites, compared against _biteTimer in Bite.
	/// </summary>
	public float biteFrequency = 0.5f; // частота атаки по воротам

	public enum en_ZombiePosition
	{
		LEFT,
		RIGHT,
		MIDDLE,
	};
	private en_ZombiePosition _originPos;

	public enum en_ZombieState
	{
		WAITING_TO_MOVE,
		MOVING,
		ATTACKING,
		DANCING,
		DYING,
	}
	private en_ZombieState _currentZombieState;

	private Animator _globalAnimator;
	private Animator _headAnimator;
	private float _headAnimationTimer;

	private Vector3 _finalMovementDirection;

	private float _biteTimer;
	private GameData _gameData;
	private ScoreCoins _scoreCoins;
	private AbilitiesController _abilities;
	private GateLogic _gates;

	/// <summary>
	/// Counted down only in WAITING_TO_MOVE and never reset, so only the first wait after an attack
	/// lasts 1.5 s.
	/// </summary>
	private float _waitingTimer = 1.5f;
	private AudioSource _audioSource;

	private void Start()
	{
		motionStage = 1; 
		_currentZombieState = en_ZombieState.MOVING;
		_audioSource = GetComponent<AudioSource>();
		_gameData = GameObject.Find("$GameController").GetComponent<GameData>();
		_scoreCoins = GameObject.Find("$ScoreController").GetComponent<ScoreCoins>();
		_abilities = GameObject.Find("$GameController").GetComponent<AbilitiesController>();
		_gates = GameObject.Find("GatesTrigger").GetComponent<GateLogic>();
		_globalAnimator = GetComponent<Animator>();
		_globalAnimator.SetInteger("State", 1);
		_headAnimator = transform.FindChild("Body").FindChild("Head").GetComponent<Animator>();
		cs_Debug.Assert(_headAnimator, "_headAnimator == null");

		// Depends on the spawn position, so it must run before any movement.
		GettingOriginPositionType();

		PlayRandomVoice();
	}

	private void Update()
	{
		HeadAnimationRoutine();

		if(_currentZombieState == en_ZombieState.MOVING)
		{
			ZombieMovement();
		}
		else if(_currentZombieState == en_ZombieState.ATTACKING)
		{
			Bite();
		}
		else if(_currentZombieState == en_ZombieState.WAITING_TO_MOVE)
		{
			// The zombie resumes its path once the timer reaches 0.
			_waitingTimer -= Time.deltaTime;
			if(_waitingTimer <= 0) 
			{
				_currentZombieState = en_ZombieState.MOVING;
			}
		}
	}

	private void HeadAnimationRoutine()
	{
		if(_currentZombieState == en_ZombieState.MOVING)
		{
			_headAnimationTimer -= Time.deltaTime;
			if(_headAnimationTimer <= 0)
			{
				// Integer Random.Range excludes its maximum, so the next gesture comes after 4 or
				// 5 seconds and index is 0 to 4; index 4 fires no trigger.
				_headAnimationTimer = Random.Range(4, 6);
				int index = Random.Range(0, 5);
				switch(index)
				{
					case 0:
						_headAnimator.SetTrigger("Random_0");
						break;
					case 1:
						_headAnimator.SetTrigger("Random_1");
						break;
					case 2:
						_headAnimator.SetTrigger("Random_2");
						break;
					case 3:
						_headAnimator.SetTrigger("Random_3");
						break;
				}
			}
		}
		else if(_currentZombieState == en_ZombieState.DYING)
		{

		}
	}

	/// <summary>
	/// Advances motionStage by comparing the position with the MovementBorders lines and moves at
	/// most one step per frame.
	/// </summary>
	private void ZombieMovement()
	{
		if(motionStage == 1) 
		{
			if(_originPos == en_ZombiePosition.LEFT)
			{
				if(transform.position.x >= MovementBorders.Instance.GetLeftBorderXpos())
				{
					motionStage = 2;
				}
				else
				{
					MoveBottomRight();
				}
			}
			else if(_originPos == en_ZombiePosition.RIGHT)
			{
				if(transform.position.x <= MovementBorders.Instance.GetRightBorderXpos())
				{
					motionStage = 2;
				}
				else
				{
					MoveBottomLeft();
				}
			}
			else if(_originPos == en_ZombiePosition.MIDDLE)
			{
				// A middle spawn walks away from the centre until it crosses the border on its own
				// side; the sign checks keep it from finishing at the opposite border.
				if(transform.position.x <= MovementBorders.Instance.GetLeftBorderXpos())
				{
					if(transform.position.x < 0)
					{
						motionStage = 2; // захватил центр
						return;
					}
				}

				if(transform.position.x >= MovementBorders.Instance.GetRightBorderXpos())
				{
					if(transform.position.x > 0)
					{
						motionStage = 2; // захватил центр
						return;
					}
				}

				// At exactly x = 0 a side is chosen at random each frame until the zombie leaves
				// the centre.
				if(transform.position.x == 0)
				{
					int randomDirection = Random.Range(0, 2); // 0 - вправо, 1 - влево
					if(randomDirection == 0)
					{
						MoveBottomRight();
					}
					else
					{
						MoveBottomLeft();
					}
				}
				else if(transform.position.x > 0)
				{
					MoveBottomRight();
				}
				else if(transform.position.x < 0)
				{
					MoveBottomLeft();
				}
			}
		}
		else if(motionStage == 2) 
		{
			// Once below the first bottom line, the sideways slant for stage 3 is fixed.
			if(transform.position.y < MovementBorders.Instance.GetFirstBottomBorderY())
			{
				motionStage = 3;
				GenerateFinalDirection();
			}
			else
			{
				MoveBottom();
			}
		}
		else if(motionStage == 3) 
		{
			if(transform.position.y < MovementBorders.Instance.GetSecondBottomBorderY())
			{
				motionStage = 4;
				// Presetting the timer to the full interval makes Bite strike on the first
				// ATTACKING frame.
				_biteTimer = biteFrequency;
				if(_gameData.GatesIsAlive())
				{
					_currentZombieState = en_ZombieState.ATTACKING;
				}
				else
				{
					_currentZombieState = en_ZombieState.MOVING;
				}
			}
			else
			{
				MoveBottomRandom();
			}
		}
		else if(motionStage == 4)
		{
			// When the gates fall, the zombie keeps walking straight down past them.
			if(!_gameData.GatesIsAlive())
			{
				_currentZombieState = en_ZombieState.MOVING;
				MoveBottom();
			}
		}
	}

	private void MoveBottomRight()
	{
		transform.Translate((Vector3.down + Vector3.right) * Time.deltaTime * zombieSpeed);
	}

	private void MoveBottomRandom()
	{
		transform.Translate((Vector3.down + _finalMovementDirection) * Time.deltaTime * zombieSpeed);
	}

	private void GenerateFinalDirection()
	{
		// Either branch picks a sideways offset in [-0.5, 0.75], so the final descent can lean
		// left or right.
		if(transform.position.x > 0)
		{
			float temp = Random.Range(-0.5f, 0.75f);
			_finalMovementDirection = new Vector3(temp, 0, 0);
		}
		else
		{
			float temp = Random.Range(-0.5f, 0.75f);
			_finalMovementDirection = new Vector3(temp, 0, 0);
		}
	}

	private void MoveBottomLeft()
	{
		transform.Translate((Vector3.down + Vector3.left) * Time.deltaTime * zombieSpeed);
	}

	// идем по центру вниз
	private void MoveBottom()
	{
		transform.Translate(Vector3.down * Time.deltaTime * zombieSpeed);
	}

	private void Bite()
	{
		if(_gameData.GatesIsAlive())
		{
			_biteTimer += Time.deltaTime;
			if(_biteTimer >= biteFrequency)
			{
				_biteTimer = 0;
				_gates.Attacked(AttackPower);
				_globalAnimator.SetInteger("State", 2);
				// The hit clip replaces a voice clip, and Play is only called when nothing is
				// playing, so rapid bites do not restart it.
				if(_audioSource.clip != GatesHitClip)
				{
					_audioSource.Stop();
					_audioSource.clip = GatesHitClip;
				}

				if(!_audioSource.isPlaying)
				{
					_audioSource.Play();
				}

				if(Random.Range(0, 2) == 0) 
				{
					_headAnimator.SetTrigger("Attack_01");
				}
				else
				{
					_headAnimator.SetTrigger("Attack_02");
				}
			}
		}
		else
		{
			// After the gates fall, the zombie waits, then ZombieMovement in stage 4 walks it on
			// down.
			_currentZombieState = en_ZombieState.WAITING_TO_MOVE;
			_globalAnimator.SetInteger("State", 1);
		}
	}

	public void SetSpeed(float speed)
	{
		zombieSpeed = speed;
		// Example: speed 1 gives an animation speed of 1 / 10 + 0.7 = 0.8; speed 3 gives 1.0.
		GetComponent<Animator>().SetFloat("Speed", (speed / 10) + 0.7f); // 1 - базовая скорость ; 0.7 базовый коэффициент анимации
	}

	/// <summary>
	/// Awards the quick-zombie score, then replaces the zombie with a splash and destroys it.
	/// </summary>
	public void OnTouchStart()
	{
		_abilities.TryGenerateAbility();
		IncreaseScore(_scoreCoins.zombieQuickKilled);
		ShowSplash();
	}

	private void ShowSplash()
	{
		Instantiate(splash, transform.position, Quaternion.identity);
		Destroy(gameObject);
	}

	private void GettingOriginPositionType()
	{
		// Borders are read at spawn time; x equal to a border counts as MIDDLE.
		if(transform.position.x < MovementBorders.Instance.GetLeftBorderXpos())
		{
			_originPos = en_ZombiePosition.LEFT;
		}
		else if(transform.position.x > MovementBorders.Instance.GetRightBorderXpos())
		{
			_originPos = en_ZombiePosition.RIGHT;
		}
		else
		{
			_originPos = en_ZombiePosition.MIDDLE;
		}
	}

	public void KilledByDeathwave()
	{
	}

	public void KilledByUfo()
	{
		OnTouchStart();
	}

	public void KilledByGodLight()
	{
		// Disabling the collider blocks further touches, and DYING stops all movement in Update;
		// the object stays until DestroyZombieObject is called.
		collider.enabled = false;
		cs_Debug.Log("I'm killed by the GOD LIGHT " + name);
		_currentZombieState = en_ZombieState.DYING;
		_globalAnimator.SetTrigger("God_Light");
		IncreaseScore(_scoreCoins.zombieKilledByGodLight);
	}

	public void KilledByLightning()
	{
		
	}

	//заморожен облаком Дэнс фога
	public void KilledByDanceFog()
	{
	}

	public void Dance()
	{
		OnTouchStart();
	}

	public void StopDancing()
	{
	}

	public void LightningHit()
	{
	}

	public void DestroyZombieObject()
	{
		Destroy(gameObject);
	}

	private void IncreaseScore(int score)
	{
		// The popup appears one unit above the zombie and receives its value through the
		// StartAction message.
		GameObject scorePointsObj = Instantiate(scorePointsPrefab, transform.position + Vector3.up, Quaternion.identity) as GameObject;
		ScoreFromZombie.ScoreStruct scoreStruct = new ScoreFromZombie.ScoreStruct{ScorePoints = score, ScoreColor = Colors.GetColor(Colors.en_Colors.BLUE)};
		scorePointsObj.SendMessage("StartAction", scoreStruct, SendMessageOptions.DontRequireReceiver);
		_scoreCoins.AddScore(score);
	}

	public void StopLightning()
	{
	}

	private void PlayRandomVoice()
	{
		_audioSource.Stop();
		// The integer overload excludes Length, so every clip can be chosen.
		_audioSource.clip = VoiceClips[Random.Range(0, VoiceClips.Length)];
		_audioSource.Play();
	}
}
