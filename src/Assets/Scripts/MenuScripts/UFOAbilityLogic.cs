/*
 * A spawned UFO bonus pickup. Start plays the creation clip, caches ufo_bonus and starts a
 * countdown that fires Disappear. The first touch plays the using clip, fires Hit and sends
 * StartAction to the UFO object.
 */
using UnityEngine;
using System.Collections;

public class UFOAbilityLogic : MonoBehaviour 
{
	private Animator _animator;

	private GameObject _abilityGameObject;

	private bool _activated;
	public float activeStateTimer = 5;

    public AudioClip CreationClip;
    public AudioClip UsingClip;
    private AudioSource _audioSource;

	// Use this for initialization
	private void Start () 
	{
        _audioSource = GetComponent<AudioSource>();
		_animator = GetComponent<Animator>();

		// Cached once. A touch with no UFO found still plays sound and Hit before the early
		// return.
		_abilityGameObject = GameObject.Find("ufo_bonus");

		StartCoroutine(CheckTimer());

        CreationClipPlay();
	}

	private IEnumerator CheckTimer () 
	{
	    while (true)
	    {
	        activeStateTimer -= 1.0f;

	        if (activeStateTimer <= 0.0f)
	            _animator.SetTrigger("Disappear");

            yield return new WaitForSeconds(1.0f);
	    }
	}

	public void OnTouchStart()
    {
	    // The flag makes every touch after the first do nothing, even when no target was found.
	    if (_activated) return;

        _activated = true;

        UsingClipPlay();

        _animator.SetTrigger("Hit");

        if (!_abilityGameObject)
        {
            cs_Debug.Assert(false, "ufo_bonus not found at BonusButtonInput::Tap()");
            return;
        }
 
        _abilityGameObject.SendMessage("StartAction");
    }

	public void DestroyYourself()
	{
		Destroy(gameObject, 0.5f);
	}

    public void CreationClipPlay()
    {
        _audioSource.Stop();
        _audioSource.clip = CreationClip;
        _audioSource.Play();
    }

    public void UsingClipPlay()
    {
        _audioSource.Stop();
        _audioSource.clip = UsingClip;
        _audioSource.Play();
    }
}
