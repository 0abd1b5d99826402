/*
 * Exit button for the touch messages GlobalGameInput sends: touch start and end set the Animator
 * triggers, and a completed touch plays the click, loads scene 0 and shows an ad.
 */
using UnityEngine;

public class ExitToMenuButtonInput : InputMenu{	
	void OnTouchStart(){
		ButtonDown();
	}
	void OnTouchEnded(){
		ButtonUp();
		
		Tap();
	}
	void OnFingerLeave(){
		ButtonUp();
	}
	
	void Tap(){
		AudioSource source = GetComponent<AudioSource>();
		cs_Debug.Assert(source, "AudioSource not found at ExitToMenuButtonInput::Tap()");
		source.Play();
		
		// Time scale persists across scene loads, so the 0 left by pause or loss is reset here.
		Application.LoadLevel(0);
		Time.timeScale = 1.0f;
		
		Ad.ForAndroid.AppNext.ShowAdForBackToLobby();
	}
	
	void ButtonDown(){
		Animator animator = GetComponent<Animator>();
		animator.SetTrigger("pressed");
	}
	void ButtonUp(){
		Animator animator = GetComponent<Animator>();
		animator.SetTrigger("unpressed");
	}
}
