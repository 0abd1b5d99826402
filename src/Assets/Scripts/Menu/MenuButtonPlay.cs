/*
 * Menu play button whose animation follows the touch. A completed tap plays the click sound and,
 * half a second later, messages the scene object named LoadingScreen to show itself.
 */
using UnityEngine;

namespace Assets.Scripts.Menu
{
	public class MenuButtonPlay : InputMenu
	{
		private float _currentTime;
		private bool _wasPressed;
		public float unholdTimer = 0.5f;
	
		void Update()
		{
			if (_wasPressed)
	        {
	            _currentTime += Time.deltaTime;
				// A press left without OnTouchHold for unholdTimer seconds is released here, and
				// the loading screen is not started.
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

        private void Tap()
        {
            this.GetComponent<AudioSource>().Play();
            // ShowLoadingScreen is invoked by its string name, so renaming it breaks this call
            // without a compile error.
            this.Invoke("ShowLoadingScreen", 0.5f);
        }
		private void ShowLoadingScreen() 
		{
            GameObject loadingGO = GameObject.Find("LoadingScreen");
			cs_Debug.Assert(loadingGO, "Loading screen not found!");
			loadingGO.SendMessage ("ShowLoadingScreen");
		}
	}
}
