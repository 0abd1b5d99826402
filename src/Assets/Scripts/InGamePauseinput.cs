/*
 * Pause button. A completed touch toggles the pause through Press, which Escape in MenuGameLogic
 * also calls, and Update releases the button animation once no hold message has arrived for
 * unholdTimer seconds.
 */
using UnityEngine;

public class InGamePauseinput : InputMenu
{
	private float _currentTime = 0;
	public float unholdTimer = 0.5f;
	private bool _wasPressed = false;
	
	void Update()
	{
		// OnTouchHold resets the count each frame a finger stays on the button, so with the
		// default 0.5 the release fires half a second after holding stops.
		if(_wasPressed)
		{
			_currentTime += Time.deltaTime;
			
			if(_currentTime >= unholdTimer)
			{
				_wasPressed = false;
				_currentTime = 0;
				ButtonUp();
			}
		}
	}
	
	void OnTouchStart(){
		ButtonDown();
	}
	void OnTouchEnded(){
		ButtonUp();
		
		Tap();
	}
	
	void OnTouchHold(){
		_currentTime = 0;
	}
	
	void OnFingerLeave(){
		ButtonUp();
	}
	
	void Tap(){
		Press();
	}
	
	
	void ButtonDown(){
		_wasPressed = true;
		_currentTime = 0;
	}
	void ButtonUp(){
		Animator animator = GetComponent<Animator>();
		animator.SetTrigger("unpressed");
	}
	
	public static void Press()
	{
		// Only an exact 1 counts as running; any other scale, including 0, resumes the game.
		if(Time.timeScale == 1.0f){
			Time.timeScale = 0f;
			ShowPauseScreen();
		}else{
			Time.timeScale = 1.0f;
			HidePauseScreen();
		}
	}
	
	static void ShowPauseScreen()
	{
		GameObject menuScreens = GameObject.Find("$MenuScreens");
		MenuGameLogic menu = menuScreens.GetComponent<MenuGameLogic>();
		menu.ShowPause();
	}
	
	static void HidePauseScreen()
	{
		GameObject menuScreens = GameObject.Find("$MenuScreens");
		MenuGameLogic menu = menuScreens.GetComponent<MenuGameLogic>();
		menu.HidePause();
	}
}
