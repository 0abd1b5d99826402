/*
 * Sound button. A completed touch plays the click, flips the MenuSettings sound flag and sends
 * ChangeToggler to this object, where IngameSoundToggler, if present, updates its cross.
 */
using UnityEngine;

public class SoundSwitcherInputScript : InputMenu{	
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
		
		MenuSettings.SoundToggle();
		
		SendMessage("ChangeToggler");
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
