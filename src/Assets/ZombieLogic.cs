/*
 * Moves a one-hit zombie down the screen in stages toward the gates, bites them on a timer while
 * they stand, and walks on downward once they fall. Start caches scene objects by name, sets
 * motionStage to 1 and classifies the spawn side. Update plays idle head animations and dispatches
 * on _currentZombieState to ZombieMovement, Bite or the post-gate pause. Each kill method adds its
 * own score field: touch, deathwave and dance fog destroy the object at once, while UFO, god light
 * and lightning only trigger an animation and set DYING. Dance and StopDancing park and restore
 * the state.
 */
using UnityEngine;

public class ZombieLogic : MonoBehaviour 
{
    #region State Enums
    /// <summary>
    /// Update acts only on MOVING, ATTACKING and WAITING_TO_MOVE, so DANCING and DYING freeze
    /// movement, biting and idle head animations.
    /// </summary>
    public enum en_ZombieState {

        WAITING_TO_MOVE,
        MOVING,

        ATTACKING,
        DANCING,

        DYING
    }
    #endregion

    #region Enums
    public enum en_ZombiePosition {LEFT, RIGHT, MIDDLE}
    #endregion

    #region Externals
    public float AttackPower = 0;

    public GameObject scorePointsPrefab;

    /// <summary>
    /// Set to 1 in Start and only raised by ZombieMovement, one step per call, up to 4, the stage
    /// at the gate line.
    /// </summary>
    [HideInInspector]
    public int motionStage = 0;                   /*stage: 1 - fort left or right, 2 - fort bottom,
                                                   3 - zombie finish*/
    public GameObject ExplodeParts;


    public Vector3 ExplodeOffset;

    public AudioClip[] VoiceClips;

    public AudioClip LightningClip;

    public AudioClip GatesHitClip;

    public AudioClip DeathByGodLight;

    #endregion

    #region Privates

    private ZombieLogic.en_ZombiePosition _originPos;
    private ZombieLogic.en_ZombieState    _currentZombieState;
    private ZombieLogic.en_ZombieState    _stateBeforeDance;

    private Animator _globalAnimator;
    private Animator _headAnimator;
    /// <summary>
    /// Starts at 0, so the first MOVING frame fires a head animation at once.
    /// </summary>
    private float                       _headAnimationTimer;
    private Vector3                     _finalMovementDirection;

    public GameObject[] rightParts;
    public GameObject[] leftParts;

    #endregion

    #region Privares
    public float zombieSpeed = 0.05f;
    public float biteFrequency = 0.5f;                      //attacking period
    private float _biteTimer = 0;
    private float _waitingTimer = 1.5f;
    private int _hp = 1;
    #endregion

    #region References
    private GameData _gameData;
    private ScoreCoins _scoreCoins;
    private AbilitiesController _abilities;
    private GateLogic _gates;
    private AudioSource _audioSource;
    #endregion

    #region Unity_Methods

    /// <summary>
    /// The audio source must be cached before PlayRandomVoice, and the spawn side classified before
    /// the first Update moves the zombie.
    /// </summary>
    void Start() 
    {
        motionStage = 1;
        _currentZombieState = en_ZombieState.MOVING;

        _audioSource = GetComponent<AudioSource>();

        // GameObject.Find returns null for a missing name and GetComponent would then throw, so
        // these named objects must exist in the scene.
        _gameData   = GameObject.Find("$GameController").GetComponent<GameData>();
        _scoreCoins = GameObject.Find("$ScoreController").GetComponent<ScoreCoins>();
        _abilities = GameObject.Find("$GameController").GetComponent<AbilitiesController>();
        _gates = GameObject.Find("GatesTrigger").GetComponent<GateLogic>();

        _globalAnimator = GetComponent<Animator>();
        _globalAnimator.SetInteger("State", 1);

        // Needs a Body child holding a Head child with an Animator; head triggers and the Dance
        // flag go there.
        _headAnimator = transform.FindChild("Body").FindChild("Head").GetComponent<Animator>();

        cs_Debug.Assert(_headAnimator, "_headAnimator == null");

        GettingOriginPositionType();
        PlayRandomVoice();
    }
    void Update() 
    {
        HeadAnimationRoutine();

        if (_currentZombieState == en_ZombieState.MOVING)
        {
                ZombieMovement();
        }
        else if (_currentZombieState == en_ZombieState.ATTACKING)
        {
            Bite();
        }
        else if (_currentZombieState == en_ZombieState.WAITING_TO_MOVE)
        {
            _waitingTimer -= Time.deltaTime;
            if (_waitingTimer <= 0)
                _currentZombieState = en_ZombieState.MOVING;
        }
    }

    #endregion

    #region Movement_Methods

    private void HeadAnimationRoutine()
    {
        if (_currentZombieState == en_ZombieState.MOVING)
        {
            _headAnimationTimer -= Time.deltaTime;
            if (_headAnimationTimer <= 0)
            {
                // Integer Random.Range excludes the upper bound, so the next pick comes after 4 or
                // 5 whole seconds; animationNo 4 falls to default and fires no trigger.
                _headAnimationTimer = Random.Range(4, 6);

                int animationNo = Random.Range(0, 5);
                switch (animationNo)
                {
                    case 0:
                        {
                            _headAnimator.SetTrigger("Random_0");
                            break;
                        }
                    case 1:
                        {
                            _headAnimator.SetTrigger("Random_1");
                            break;
                        }
                    case 2:
                        {
                            _headAnimator.SetTrigger("Random_2");
                            break;
                        }
                    case 3:
                        {
                            _headAnimator.SetTrigger("Random_3");
                            break;
                        }
                    default:
                        break;
                }
            }
        }
        else if (_currentZombieState == en_ZombieState.DYING)
        {

        }
    }

    /// <summary>
    /// Advances at most one motionStage per call: 1 walks diagonally to a movement border, 2
    /// straight down to the first bottom border, 3 drifts down to the second, 4 bites or walks on.
    /// </summary>
    private void ZombieMovement()
    {
        if (motionStage == 1)
        {
            if (_originPos == en_ZombiePosition.LEFT)
            {
                if (this.transform.position.x >= MovementBorders.Instance.GetLeftBorderXpos())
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
                if (this.transform.position.x<= MovementBorders.Instance.GetRightBorderXpos())
                {
                    motionStage = 2;
                }
                else
                {
                    MoveBottomLeft();
                }
            }
            else if (_originPos == en_ZombiePosition.MIDDLE)
            {
                // A middle spawn walks outward from x = 0 until it passes the border on its own
                // side, e.g. from x = 1 rightward until x >= the right border; at exactly 0 a
                // random side is used for that frame.
                if ((this.transform.position.x <= MovementBorders.Instance.GetLeftBorderXpos()) && (this.transform.position.x < 0))
                {
                    motionStage = 2;
                }
                else if ((this.transform.position.x >= MovementBorders.Instance.GetRightBorderXpos()) && (this.transform.position.x > 0)) 
                {
                    motionStage = 2;
                }
                else
                {
                    if (this.transform.position.x == 0)
                    {
                        int randValue = Random.Range(0, 2);
                        
                        if (randValue == 0)
                        {
                            MoveBottomRight();
                        }
                        else
                        {
                            MoveBottomLeft();
                        }
                    }
                    else if (this.transform.position.x > 0)
                    {
                        MoveBottomRight();
                    }
                    else if (this.transform.position.x < 0)
                    {
                        MoveBottomLeft();
                    }
                }
            }
            
        }
        else if (motionStage == 2)
        {
            // Crossing the first bottom border draws the stage 3 drift once, here rather than
            // every frame.
            if (this.transform.position.y < MovementBorders.Instance.GetFirstBottomBorderY())
            {
                motionStage = 3;
                GenerateFinalDirection();
            }
            else
            {
                MoveBottom();
            }
        }
        else if (motionStage == 3)
        {
            if (this.transform.position.y < MovementBorders.Instance.GetSecondBottomBorderY())
            {
                motionStage         = 4;
                // Preset so Bite's first check passes at once; if the gates are already down the
                // zombie stays MOVING and stage 4 walks it downward.
                _biteTimer          = biteFrequency;

                if (_gameData.GatesIsAlive())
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
        else if (motionStage == 4)
        {
            // Only stage 3 switches to ATTACKING, so in stage 4 the zombie moves only while the
            // gates are down and otherwise stands.
            if (!_gameData.GatesIsAlive())
            {
                _currentZombieState = en_ZombieState.MOVING;
                MoveBottom();
            }
        }
    }
    private void MoveBottomRight()
    {
        // Translate without a Space argument moves in local space; at speed 0.05 and 0.02 s per
        // frame each axis moves 0.001 units.
        transform.Translate((Vector3.down + Vector3.right)*Time.deltaTime * zombieSpeed);
    }
    private void MoveBottomRandom()
    {
        transform.Translate((Vector3.down + _finalMovementDirection) * Time.deltaTime * zombieSpeed);
    }
    /// <summary>
    /// Draws an x drift from -0.5 to 0.75 inclusive; MoveBottomRandom adds it to each downward
    /// step, so 0.5 means half a unit sideways per unit down.
    /// </summary>
    private void GenerateFinalDirection()
    {
        if (this.transform.position.x > 0)
        {
            float randValue = Random.Range(-0.5f, 0.75f);
            _finalMovementDirection = new Vector3(randValue, 0, 0);
        }
        else
        {
            float randValue = Random.Range(-0.5f, 0.75f);
            _finalMovementDirection = new Vector3(randValue, 0, 0);
        }
    }
    private void MoveBottomLeft()
    {
        transform.Translate((Vector3.down + Vector3.left) * Time.deltaTime * zombieSpeed);
    }
    private void MoveBottom()
    {
        transform.Translate(Vector3.down * Time.deltaTime * zombieSpeed);
    }

    #endregion

    #region Attack_Methods

    /// <summary>
    /// Runs only in ATTACKING: each time the timer reaches biteFrequency it resets, sends
    /// AttackPower to the gates and plays the bite animation and sound; at 0.5 s and 60 frames per
    /// second that is about every 30 frames.
    /// </summary>
    private void Bite()
    {
        if (_gameData.GatesIsAlive())
        {
            _biteTimer += Time.deltaTime;
            if (_biteTimer >= biteFrequency)
            {
                _biteTimer = 0;
                _gates.Attacked(AttackPower);
                _globalAnimator.SetInteger("State", 2);

                // Swapping only a different clip and playing only when silent lets a running hit
                // sound finish instead of restarting on every bite.
                if (_audioSource.clip != GatesHitClip)
                {
                    _audioSource.Stop();
                    _audioSource.clip = GatesHitClip;
                }

                if (!_audioSource.isPlaying)
                    _audioSource.Play();

                if (Random.Range(0, 2) == 0)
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
            // Gates gone: wait in WAITING_TO_MOVE, after which Update resumes MOVING and stage 4
            // walks the zombie down.
            _currentZombieState = en_ZombieState.WAITING_TO_MOVE;
            _globalAnimator.SetInteger("State", 1);
        }

    }

    #endregion

    #region Settings

    public void SetSpeed(float speed)
    {
        zombieSpeed = speed;

        // Linear mapping to animator speed: 0.5 gives 0.5/0.5/10 + 0.5 = 0.6, and 1.0 gives 0.7.
        GetComponent<Animator>().SetFloat("Speed", (((speed / 0.5f) / 10) + 0.5f));
    }

    #endregion

    #region Kill_Methods

    /// <summary>
    /// Any touch kills: death flag, particles, ability chance and score, then a Destroy that takes
    /// effect at the end of the frame.
    /// </summary>
    public void OnTouchStart()
    {
        _globalAnimator.SetBool("Dead", true);

        ParticlesExplode();

        _abilities.TryGenerateAbility();
		
		IncreaseScore(_scoreCoins.zombieKilled);
		
		DestroyZombieObject();
    }
    public void ParticlesExplode()
    {
        Instantiate(ExplodeParts, this.transform.position + ExplodeOffset, this.transform.rotation);
    }
    private void GettingOriginPositionType()
    {
        if (this.transform.position.x < MovementBorders.Instance.GetLeftBorderXpos())
        {
            _originPos = en_ZombiePosition.LEFT;
        }
        else if (this.transform.position.x > MovementBorders.Instance.GetRightBorderXpos())
        {
            _originPos = en_ZombiePosition.RIGHT;
        }
        else
        {
            _originPos = en_ZombiePosition.MIDDLE;
        }
    }
    /// <summary>
    /// Same as a touch kill but with the deathwave score and no ability roll; it also sets DYING
    /// before destroying.
    /// </summary>
    public void KilledByDeathwave()
    {
        _globalAnimator.SetBool("Dead", true);

        ParticlesExplode();

        IncreaseScore(_scoreCoins.zombieKilledByDeathwave);

        _currentZombieState = en_ZombieState.DYING;
        DestroyZombieObject();
    }
    /// <summary>
    /// Leaves the object alive: it starts the UFO animation, adds score and sets DYING so Update
    /// stops moving and biting.
    /// </summary>
    public void KilledByUfo()
    {
        _globalAnimator.SetTrigger("UFO");

        IncreaseScore(_scoreCoins.zombieKilledByUFO);

        _currentZombieState = en_ZombieState.DYING;
    }
    public void KilledByGodLight()
    {
        PlayDeathByGodlightClip();

        _globalAnimator.SetTrigger("God_Light");

        IncreaseScore(_scoreCoins.zombieKilledByGodLight);

        _currentZombieState = en_ZombieState.DYING;
    }
    public void KilledByLightning()
    {
        // Stops the current clip first so the lightning sound starts from its beginning.
        _audioSource.Stop();
        _audioSource.clip = LightningClip;
        _audioSource.Play();

        _globalAnimator.SetTrigger("Lightning");

        IncreaseScore(_scoreCoins.zombieKilledByLightning);

        _currentZombieState = en_ZombieState.DYING;
    }
    /// <summary>
    /// Like the deathwave kill but with the music fog score.
    /// </summary>
    public void KilledByDanceFog()
    {
        if (_globalAnimator != null)
            _globalAnimator.SetBool("Dead", true);

        ParticlesExplode();

        IncreaseScore(_scoreCoins.zombieKilledByMusicFog);

        _currentZombieState = en_ZombieState.DYING;
        DestroyZombieObject();
    }

    #endregion

    #region Utility_Methods

    //dance
    public void Dance()
    {
        // Saves the current state for StopDancing; while DANCING, Update neither moves nor bites.
        _stateBeforeDance = _currentZombieState;
        _currentZombieState = en_ZombieState.DANCING;

        _headAnimator.SetBool("Dance", true);
        _globalAnimator.SetBool("Dance", true);
    }
    public void StopDancing()
    {
        // Restores only if still DANCING, so a kill that set DYING during the dance is kept.
        if (_currentZombieState == en_ZombieState.DANCING)
            _currentZombieState = _stateBeforeDance;

        _headAnimator.SetBool("Dance", false);
        _globalAnimator.SetBool("Dance", false);
    }
    //lightning
    public void LightningHit()
    {
        // Order: find the lightning controller by name, start this zombie's child trigger
        // countdown, aim the lightning at this position, then apply the lightning kill; a
        // UnityException is logged instead of thrown.
        try
        {
            LightningController lightning = GameObject.Find("lightning_bonus").GetComponent<LightningController>();

            GetComponentInChildren<ZombieLightningTriggerChecker>().MakeAction();

            lightning.SetEnemyPosition(this.transform.position);

            KilledByLightning();
            
        }
        catch(UnityException e)
        {
            cs_Debug.LogError(e.Message);
        }
    }
    public void DestroyZombieObject()
    {
        Destroy(this.gameObject);
    }
    private void IncreaseScore(int score)
    {
        // Spawns the floating score one unit above the zombie and passes it the points in green
        // via StartAction; this SendMessage requires a receiver, and the points are added to the
        // score controller either way.
        GameObject scorePointsObj = Instantiate(scorePointsPrefab, transform.position + Vector3.up, Quaternion.identity) as GameObject;

        ScoreFromZombie.ScoreStruct scoreStruct = new ScoreFromZombie.ScoreStruct
        {
            ScorePoints = score,
            ScoreColor = Colors.GetColor(Colors.en_Colors.GREEN)
        };

        if (scorePointsObj != null)
            scorePointsObj.SendMessage("StartAction", scoreStruct);

        _scoreCoins.AddScore(score);
    }

    //shoking
    public void StopLightning()
    {
        // Sends DisableLightningTrigger to a child named lightningTrigger, which must exist.
        transform.FindChild("lightningTrigger").SendMessage("DisableLightningTrigger", SendMessageOptions.DontRequireReceiver);
    }
    private void PlayRandomVoice()
    {
        _audioSource.Stop();
        // Any index from 0 to Length - 1 can be picked; an empty array would throw.
        _audioSource.clip = VoiceClips[Random.Range(0, VoiceClips.Length)];
        _audioSource.Play();
    }
    public void PlayDeathByGodlightClip()
    {
        _audioSource.Stop();
        _audioSource.clip = DeathByGodLight;
        _audioSource.Play();
    }
    #endregion

}
