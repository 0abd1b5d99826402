/*
 * Shows the child named cross whenever MenuSettings reports sound off, checking at start and again
 * each time ChangeToggler is called.
 */
using UnityEngine;

public class IngameSoundToggler : MonoBehaviour {
	
	private SpriteRenderer _cross_sr;
	
	void Start () {
		_cross_sr = transform.FindChild("cross").GetComponent<SpriteRenderer>();
		
		_cross_sr.enabled = !MenuSettings.IsSound();
	}
	
	public void ChangeToggler(){
		_cross_sr.enabled = !MenuSettings.IsSound();
	}
}
