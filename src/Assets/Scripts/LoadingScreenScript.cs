/*
 * Shows the loading sprite, hides the main menu, fades the Logic object's audio and loads the game
 * scene after two seconds; ShowLoadingScreen starts all of it.
 */
using UnityEngine;

public class LoadingScreenScript : MonoBehaviour {
	public GameObject MainMenuElements;
	public GameObject Logic;
	private AudioSource _audioSource;
	
	private bool _beginMute = false;
	private float _soundMuteStep = 0.5f;
	
	// Use this for initialization
	void Start () {
		_beginMute = false;
		
		cs_Debug.Assert(Logic, "LoadingScreenScript::Start()");
		_audioSource = Logic.GetComponent<AudioSource>();
	}
	
	void FixedUpdate () {
		if(_beginMute)
		{
			// At 0.5 per second a volume of 1 reaches 0 in two seconds, matching the delay before
			// LoadGameLevel.
			_audioSource.volume -= _soundMuteStep * Time.deltaTime;
			
			if(_audioSource.volume <= 0)
			{
				_beginMute = false;
			}
		}
	}
	
	public void ShowLoadingScreen()
	{
		_beginMute = true;
		Invoke("LoadGameLevel", 2.0f);
		MainMenuElements.SetActive(false);
		GetComponent<SpriteRenderer>().enabled = true;
	}
	
	void LoadGameLevel()
	{
		Application.LoadLevel((int)en_levels.GAME);
	}
}
