/*
 * Menu button that plays a pressed animation on touch start and, on touch end, unpresses, plays
 * its sound and opens a fixed web page.
 */
using UnityEngine;

public class MenuButtonFacebook : InputMenu
{
	private float _currentTime;
	private bool _wasPressed;
	public float unholdTimer = 0.5f;
	
	void Update()
	{
		if (_wasPressed)
        {
            _currentTime += Time.deltaTime;
			// With unholdTimer 0.5, a press that gets no OnTouchHold for 0.5 s unpresses here
			// without calling Tap.
			if (_currentTime >= unholdTimer) 
			{
				_wasPressed = false;
                _currentTime = 0.0f;
				ButtonUp();
			}
        }
	}
	
	void OnTouchStart()
	{
		ButtonDown();
	}
	
	void OnTouchEnded()
	{
		ButtonUp();
        Tap();
	}
	
	void OnTouchHold()
	{
		_currentTime = 0.0f;
	}
	
	private void Tap()
	{
		GetComponent<AudioSource>().Play();
		Application.OpenURL("https://www.facebook.com/examplestudio/");
	}
	
	private void ButtonDown()
	{
		_wasPressed = true;
        _currentTime = 0;
		GetComponent<Animator>().SetTrigger("pressed");
	}
	
	private void ButtonUp()
	{
		_wasPressed = false;
		GetComponent<Animator>().SetTrigger("unpressed");
	}
}
