/*
 * Lets an object tagged Bonus, Grave or UIButtons detect touches on itself. Each frame it casts
 * every touch into the layer that matches its tag, and when the hit is this object it sends
 * OnFingerTouchStart on a new touch or OnFingerTouchEnded on release to its own components. Any
 * other tag sends nothing. Each such message starts a countdown that restores _canTap after
 * inputDelayTime seconds.
 */
using UnityEngine;

public class InputGlobal : MonoBehaviour {
	
	private float _currentTime;
	public float inputDelayTime = 0.5f;
	private bool _canTap = true;
	
	private int _currentFingerId = -1;
	
	
	void Update () {
		
		// Counts only after a touch start or end has cleared _canTap; with the default 0.5 it
		// becomes true again half a second later, and the finger id resets to -1.
		if(!_canTap){
			_currentTime += Time.deltaTime;
			
			if(_currentTime >= inputDelayTime){
				_currentFingerId = -1;
				_currentTime = 0;
				_canTap = true;
			}
		}
		
		
		
		if(tag == "Bonus"){
			// bonus layer
			int layerMask = 1 << LayerMask.NameToLayer("Bonus");
			
			for(int i=0; i<Input.touchCount; i++){
				RaycastHit hit;
				if(!Physics.Raycast(Camera.main.ScreenPointToRay(Input.GetTouch(i).position), out hit, 100, layerMask)){
					continue;
				}
				
				// The cast returns the nearest collider on the layer, so a touch that lands on
				// another object in front of this one is dropped.
				if(hit.transform.gameObject != gameObject){
					continue;
				}
				
				
				if(Input.GetTouch(i).phase == TouchPhase.Began){
					SendMessage("OnFingerTouchStart", SendMessageOptions.DontRequireReceiver);
					_canTap = false;
				}
				
				if(Input.GetTouch(i).phase == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled){
					SendMessage("OnFingerTouchEnded", SendMessageOptions.DontRequireReceiver);
					_canTap = false;
				}
			}
		}else if(tag == "Grave"){
			// grave layer
			int layerMask = 1 << LayerMask.NameToLayer("Grave");
			
			for(int i=0; i<Input.touchCount; i++){
			
				RaycastHit hit;
				if(!Physics.Raycast(Camera.main.ScreenPointToRay(Input.GetTouch(i).position), out hit, 100, layerMask)){
					continue;
				}
				
				if(hit.transform.gameObject != gameObject){
					continue;
				}
				
				if(Input.GetTouch(i).phase == TouchPhase.Began){
					SendMessage("OnFingerTouchStart", SendMessageOptions.DontRequireReceiver);
					_canTap = false;
				}
				
				if(Input.GetTouch(i).phase == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled){
					SendMessage("OnFingerTouchEnded", SendMessageOptions.DontRequireReceiver);
					_canTap = false;
				}
			}
		}else if(tag == "UIButtons"){
			// ui layer
			int layerMask = 1 << LayerMask.NameToLayer("UI");
			
			// The UIButtons tag maps to the UI layer, unlike the other two branches, whose tag and
			// layer names match.
			for(int i=0; i<Input.touchCount; i++){
			
				RaycastHit hit;
				if(!Physics.Raycast(Camera.main.ScreenPointToRay(Input.GetTouch(i).position), out hit, 100, layerMask)){
					continue;
				}
				if(hit.transform.gameObject != gameObject){
					continue;
				}
				
				if(Input.GetTouch(i).phase == TouchPhase.Began){
					SendMessage("OnFingerTouchStart", SendMessageOptions.DontRequireReceiver);
					_canTap = false;
				}
				
				if(Input.GetTouch(i).phase == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled){
					SendMessage("OnFingerTouchEnded", SendMessageOptions.DontRequireReceiver);
					_canTap = false;
				}
			}
		}
	}
}
