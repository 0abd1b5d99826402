/*
 * Routes each touch, once per frame, to the first object it hits in a fixed layer order, and sends
 * that object OnTouchStart, OnTouchHold or OnTouchEnded according to the touch phase. On WP8 a hit
 * on the ad banner wins. Otherwise Menu is tried first, then Bonus, then Zombie, then Grave, each
 * with a ray of up to 100 units cast from the main camera.
 */
using UnityEngine;

public class GlobalGameInput : MonoBehaviour {
	
	int layerMask;
	
	void Update () {
		for(int i=0; i<Input.touchCount; i++){
			
			//////////////////////////////////////////////////ADBANNER INPUT
			layerMask = 1 << LayerMask.NameToLayer("AdBannerForWP8");
			RaycastHit hit;
			// The cascade runs unless this is WP8 and the banner was hit; off WP8 the banner
			// result is always replaced by the casts below.
			if(!Physics.Raycast(Camera.main.ScreenPointToRay(Input.GetTouch(i).position), out hit, 100, layerMask) || Application.platform != RuntimePlatform.WP8Player){
				////////////////////////////////////////////homeless bonus and zombie input
				layerMask = 1 << LayerMask.NameToLayer("Menu");
				if(!Physics.Raycast(Camera.main.ScreenPointToRay(Input.GetTouch(i).position), out hit, 100, layerMask)){
					// While time is stopped only Menu hits get through, so a paused game ignores
					// taps on bonuses, zombies and graves.
					if(Time.timeScale == 0){
						continue;
					}
					
					layerMask = 1 << LayerMask.NameToLayer("Bonus");
					if(!Physics.Raycast(Camera.main.ScreenPointToRay(Input.GetTouch(i).position), out hit, 100, layerMask)){
						layerMask = 1 << LayerMask.NameToLayer("Zombie");
						
						if(!Physics.Raycast(Camera.main.ScreenPointToRay(Input.GetTouch(i).position), out hit, 100, layerMask))
						{
							layerMask = 1 << LayerMask.NameToLayer("Grave");
							if(!Physics.Raycast(Camera.main.ScreenPointToRay(Input.GetTouch(i).position), out hit, 100, layerMask)){
								continue;
							}
						}
					}
				}
				////////////////////////////////////////////homeless bonus and zombie input END
			}
			//////////////////////////////////////////////////ADBANNER INPUT END
			
			if(hit.transform.gameObject == null){
				continue;
			}
			
			////////////////////////////////////////////////////////////////////
			if(Input.GetTouch(i).phase == TouchPhase.Began){
				hit.transform.gameObject.SendMessage("OnTouchStart", SendMessageOptions.DontRequireReceiver);
			}else if(Input.GetTouch(i).phase == TouchPhase.Moved || Input.GetTouch(i).phase == TouchPhase.Stationary){
				hit.transform.gameObject.SendMessage("OnTouchHold", SendMessageOptions.DontRequireReceiver);
			}else if(Input.GetTouch(i).phase == TouchPhase.Canceled || Input.GetTouch(i).phase == TouchPhase.Ended){
				hit.transform.gameObject.SendMessage("OnTouchEnded", SendMessageOptions.DontRequireReceiver);
			}
			////////////////////////////////////////////////////////////////////
		}
	}
}
