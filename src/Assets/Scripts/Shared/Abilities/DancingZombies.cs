/*
 * Runs the dance ability. StartAction fires the Start animation and turns on a timer in Update.
 * From one second in, every listed grave is told each frame to hide its creature, and at
 * WorkingTime the End animation fires and the timer resets. Music is handled separately: PlayMusic
 * starts this source and pauses the soundtrack through $SoundControllers, and StopMusic resumes
 * the soundtrack and fades this source out over frames.
 */
using UnityEngine;

public class DancingZombies : MonoBehaviour 
{
    public bool IsActive;
    public float WorkingTime;

    public GameObject[] gravesHittedByDance;

    private float _currentTime;

    private Animator _animator;

    public GameObject Elvis;

    bool _musicOnStop;

    private AudioSource _audioSource;

    private float _prevSoundVol;

    private GameObject _soundController;

	// Use this for initialization
	private void Start ()
    {
        collider.enabled = false;

        _audioSource = GetComponent<AudioSource>();

        _animator = GetComponent<Animator>();

        // Saved so the fade-out in Update can put the volume back for the next play.
        _prevSoundVol = _audioSource.volume;

        _soundController = GameObject.Find("$SoundControllers");
        cs_Debug.Assert(!!_soundController, "DancingZombies::Start() soundController not found");

        cs_Debug.Assert(gravesHittedByDance.Length != 0, "DancingZombies::Start() gravesHittedByDance not set in editor");
        cs_Debug.Assert(!!_animator, "DancingZombies::Start() _animator == null");
    }
	
	// Update is called once per frame
	void Update () 
    {
		if (IsActive)
        {
            _currentTime += Time.deltaTime;

            // Past 1 s this runs on every frame until WorkingTime, so each grave receives
            // HideCreatureToTheGrave many times.
            if (_currentTime >= 1.0f)
            {
                HideCreaturesToTheGrave();
            }

            if (_currentTime >= WorkingTime)
            {
                StopAction();

                _currentTime = 0f;

                IsActive = false;
            }
        }

        if (_musicOnStop)
        {
            if (_audioSource.isPlaying && _audioSource.volume > 0)
            {
                // Each frame drops the volume by 0.03, so from volume 1 the fade takes about 34
                // frames, regardless of frame time.
                _audioSource.volume -= 0.03f;
            }
            // The fade ends when the clip has finished or the volume has reached zero. The saved
            // volume is then restored for later plays.
            if (!_audioSource.isPlaying || _audioSource.volume <= 0)
            {
                _audioSource.Stop();
                _audioSource.volume = _prevSoundVol;
                _musicOnStop = false;
            }
        }
	}

    private void HideCreaturesToTheGrave()
    {
        foreach (GameObject obj in gravesHittedByDance)
        {
            obj.SendMessage("HideCreatureToTheGrave");
        }
    }

    public void StartAction()
    {
        _animator.SetTrigger("Start");
        IsActive = true;
    }

    public void StopAction()
    {
        _animator.SetTrigger("End");
        IsActive = false;
    }

    public void PlayMusic()
    {
        _audioSource.Play();

        PauseGameMusic();
    }

    public void PauseGameMusic()
    {
        _soundController.SendMessage("PauseSoundtrack");
    }

    public void StopMusic()
    {
        _musicOnStop = true;

        ResumeGameMusic();
    }

    public void ResumeGameMusic()
    {
        _soundController.SendMessage("ResumeSoundtrack");
    }

    public void ElvisRoar()
    {
        Elvis.GetComponent<AudioSource>().Play();
    }
}
