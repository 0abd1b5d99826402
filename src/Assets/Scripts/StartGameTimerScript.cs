/*
 * Destroys this object two seconds after HideStartTimerScreen is called.
 */
using UnityEngine;

public class StartGameTimerScript : MonoBehaviour {
	
	public void HideStartTimerScreen(){
		Destroy(gameObject, 2.0f);
	}
}
