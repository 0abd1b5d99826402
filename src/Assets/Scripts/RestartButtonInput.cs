/*
 * Restart button. Touch start and end drive the press animation, and a completed touch plays the
 * click sound and reloads the current scene.
 */
using UnityEngine;

public class RestartButtonInput : InputMenu{	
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
		source.Play();
		
		Application.LoadLevel(Application.loadedLevel);
		// Time scale survives the reload, so it is reset here.
		Time.timeScale = 1.0f;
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
