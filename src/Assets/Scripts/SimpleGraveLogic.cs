/*
 * Drives one grave through a timed cycle in which a creature shakes the grave, digs out and,
 * unless it is stopped, leaves, with the step held in the Animator integer State.
 * StartGraveRoutine arms the cycle and GraveWorkingDone disarms it, so each cycle needs a new
 * start call. Taps, cement, dance and the hide methods interrupt the cycle from outside and award
 * score through ScoreCoins with a popup.
 */
using UnityEngine;

public class SimpleGraveLogic : MonoBehaviour
{
	public enum en_CreatureType
	{
		ZOMBIE,
		DIGGER
	}
	
	public GameObject zombie;
	private Vector3 _zombieBorningOffset;
	
	private float _timer;
	private Vector2 _startShakingTimer;
	private Vector2 _startDiggingOutTimer;
	private Vector2 _diggedOutTimer;
	
	private bool _diggedOut;
	private en_CreatureType _currentCreature;
	
	private GameProcessControllerScript _gameProcessControllerScript;
	private GameData _gameData;
	private ScoreCoins _scoreCoins;
	private AbilitiesController _abilities;
	private DiggerController _diggerController;
	public GameObject scorePointsPrefab;
	
	private Animator _animator;
	
	private bool _graveWorking;
	
	public AudioClip ZombieShowdUpClip;
	public AudioClip ZombieHitClip;
	public AudioClip DiggerHitClip;
	public AudioClip HitCementClip;
	public AudioClip BreakCementClip;
	private AudioSource _audioSource;
	
	// Use this for initialization
	void Start () {
		_zombieBorningOffset = new Vector3(-0.08190143f, -0.2f, 0);
		
		// Each vector holds a minimum in x and a maximum in y for Random.Range: 1 to 4 s idle, 3
		// to 4 s shaking, 2 to 4.5 s digging out.
		_startShakingTimer = new Vector2(1, 4);
		_startDiggingOutTimer = new Vector2(3, 4);
		_diggedOutTimer = new Vector2(2, 4.5f);
		_audioSource = GetComponent<AudioSource>();
		
		GameObject gameController = GameObject.Find("$GameController");
		_gameData = gameController.GetComponent<GameData>();
		_abilities = gameController.GetComponent<AbilitiesController>();
		_gameProcessControllerScript = gameController.GetComponent<GameProcessControllerScript>();
		
		_scoreCoins = GameObject.Find("$ScoreController").GetComponent<ScoreCoins>();
		_diggerController = GameObject.Find("$DiggerController").GetComponent<DiggerController>();
		_animator = GetComponent<Animator>();
		
		_timer = Random.Range(_startShakingTimer.x, _startShakingTimer.y);
	}
	
	// Update is called once per frame
	void Update () {
		// The timed cycle advances only while the grave is armed, not cemented, not dancing and
		// not already emptied.
		if(!_animator.GetBool("Cement") && !_animator.GetBool("Dance") && !_diggedOut && _graveWorking){
			// State 0 waits, then picks a creature and starts shaking (1); shaking then leads to
			// digging out (2); digging out ends in the emptied state 3.
			if(_animator.GetInteger("State") == 0){
				_timer -= Time.deltaTime;
				
				if(_timer <= 0){
					_timer = Random.Range(_startShakingTimer.x, _startShakingTimer.y);
					GenerateCreature();
					GraveShaking();
				}
			}else if(_animator.GetInteger("State") == 1){
				_timer -= Time.deltaTime;
				
				if(_timer <= 0){
					DiggingOut();
				}
			}else if(_animator.GetInteger("State") == 2){
				_timer -= Time.deltaTime;
				
				if(_timer <= 0){
					DiggedOut();
					_diggedOut = true;
				}
			}
		}else if(_diggedOut){
			_timer -= Time.deltaTime;
			
			if(_timer <= 0){
				_animator.SetInteger("State", 0);
				_diggedOut = false;
				LetZombieGo();
				_graveWorking = false;
				_timer = Random.Range(_startShakingTimer.x, _startShakingTimer.y);
				GraveWorkingDone();
			}
		}
	}
	
	public void StartGraveRoutine(){
		_graveWorking = true;
	}
	public bool IsWorkingNow(){
		return _graveWorking;
	}
	
	
	private void GraveShaking(){
		_timer = Random.Range(_startDiggingOutTimer.x, _startDiggingOutTimer.y);
		_animator.SetInteger("State", 1);
	}
	private void DiggingOut(){
		_timer = Random.Range(_diggedOutTimer.x, _diggedOutTimer.y);
		_animator.SetInteger("State", 2);
	}
	private void DiggedOut(){
		_animator.SetInteger("State", 3);
		_timer = 0.7f;
	}
	/// <summary>
	/// A digger spawns nothing; a zombie is placed at the grave plus a small offset and given the
	/// speed from GameProcessControllerScript.
	/// </summary>
	private void LetZombieGo(){
		if(_currentCreature == en_CreatureType.ZOMBIE){
			GameObject zombieGo = Instantiate(zombie, transform.position + _zombieBorningOffset, Quaternion.identity) as GameObject;
			if(zombieGo != null){
				zombieGo.SendMessage("SetSpeed", _gameProcessControllerScript.SimpleZombieSpeed);
			}
		}
	}
	
	/// <summary>
	/// Only a tap during digging out (2) counts: it scores the creature, disarms the grave and may
	/// grant an ability. Taps in other states are ignored.
	/// </summary>
	public void OnTouchStart(){
		int state = _animator.GetInteger("State");
		if(state == 2){
			_animator.SetInteger("State", 0);
			
			CalculateScore();
				
			GraveWorkingDone();
			
			_abilities.TryGenerateAbility();
		}
	}
	
	/// <summary>
	/// A digger is reported to DiggerController instead of earning points.
	/// </summary>
	private void CalculateScore(){
		if(_currentCreature == en_CreatureType.DIGGER){
			_diggerController.KillOneDigger();
		}else if(_currentCreature == en_CreatureType.ZOMBIE){
			IncreaseScore(_scoreCoins.zombieKilledAtGrave);
		}
	}
	
	public void CreateCement(){
		int state = _animator.GetInteger("State");
		_animator.SetBool("Cement", true);
		_animator.SetInteger("State", 0);
		if(_animator.GetBool("Dance")){
			_animator.SetBool("Dance", false);
		}
		// State is read before the reset above, so cementing a shaking or digging zombie still
		// earns the kill score; diggers earn nothing here.
		if(state == 1 || state == 2){
			if(_currentCreature == en_CreatureType.ZOMBIE){
				IncreaseScore(_scoreCoins.zombieKilledAtGrave);
			}
		}
	}
	/// <summary>
	/// Clears the cement and draws a new idle time, but leaves the grave disarmed until
	/// StartGraveRoutine is called again.
	/// </summary>
	public void BreakCement(){
		_animator.SetBool("Cement", false);
		_timer = Random.Range(_startShakingTimer.x, _startShakingTimer.y);
		GraveWorkingDone();
	}
	
	public void Dance(){
		_animator.SetBool("Dance", true);
	}
	
	public void StopDancing(){
		_animator.SetBool("Dance", false);
	}
	
	
	private void GenerateCreature(){
		// The integer draw runs from 0 to 99, so 0 to 89 gives a zombie (90%) and 90 to 99 a
		// digger (10%).
		int prob = Random.Range(0, 100);
		
		if(prob >= 0 && prob < 90){
			_animator.SetInteger("CreatureType", 0);
			_currentCreature = en_CreatureType.ZOMBIE;
		}else if(prob >= 90 && prob <= 100){
			_animator.SetInteger("CreatureType", 2);
			_currentCreature = en_CreatureType.DIGGER;
		}
	}
	
	/// <summary>
	/// Any creature in state 2 is sent back, but only a zombie earns the music fog score and
	/// disarms the grave; a digger leaves the grave armed.
	/// </summary>
	public void HideCreatureToTheGrave(){
		if(_animator.GetInteger("State") == 2){
			_animator.SetInteger("State", 0);
			
			if(_currentCreature == en_CreatureType.ZOMBIE){
				IncreaseScore(_scoreCoins.zombieKilledByMusicFog);
				GraveWorkingDone();
			}
		}
	}
	/// <summary>
	/// Unlike HideCreatureToTheGrave, this leaves a digger in state 2 alone.
	/// </summary>
	public void HideZombieToTheGrave(){
		if(_animator.GetInteger("State") == 2 && _currentCreature == en_CreatureType.ZOMBIE){
			_animator.SetInteger("State", 0);
			
			IncreaseScore(_scoreCoins.zombieKilledByGodLight);
			GraveWorkingDone();
		}
	}
	
	
	private void IncreaseScore(int score){
		_scoreCoins.AddScore(score);
		
		// The popup spawns one unit above the grave and receives the points and a green color
		// through StartAction.
		GameObject scorePointsField = Instantiate(scorePointsPrefab, transform.position+Vector3.up, Quaternion.identity) as GameObject;
		if(scorePointsField != null){
			ScoreFromZombie.ScoreStruct temp = new ScoreFromZombie.ScoreStruct();
			temp.ScorePoints = score;
			temp.ScoreColor = Colors.GetColor(Colors.en_Colors.GREEN);
			scorePointsField.SendMessage("StartAction", temp, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	
	
	/// <summary>
	/// New ranges take effect at the next draw; a timer that is already running keeps its value.
	/// </summary>
	public void SetGraveStartShaking(Vector2 data){
		_startShakingTimer = data;
	}
	public void SetGraveStartDiggingOut(Vector2 data){
		_startDiggingOutTimer = data;
	}
	public void SetGraveEndDiggingOut(Vector2 data){
		_diggedOutTimer = data;
	}
	
	private void GraveWorkingDone(){
		_graveWorking = false;
	}
	
	public void ZombieDiggingOutClipPlay(){
		transform.parent.SendMessage("PlayDiggingOutClip");
	}
	
	public void ZombieShowdUpClipPlay(){
		_audioSource.Stop();
		_audioSource.clip = ZombieShowdUpClip;
		_audioSource.Play();
	}
	public void ZombieHitClipPlay(){
		_audioSource.Stop();
		_audioSource.clip = ZombieHitClip;
		_audioSource.Play();
	}
	public void DiggerHitClipPlay(){
		_audioSource.Stop();
		_audioSource.clip = DiggerHitClip;
		_audioSource.Play();
	}
	/// <summary>
	/// The clip is only swapped when it differs, so repeated cement hits restart the same clip.
	/// </summary>
	public void HitCementClipPlay(){
		if(_audioSource.clip != HitCementClip){
			_audioSource.Stop();
			_audioSource.clip = HitCementClip;
		}
		_audioSource.Play();
	}
}
