using UnityEngine;

/// <summary>
/// Base for menu buttons. Subclasses get touch messages by method name through SendMessage.
/// </summary>
public class InputMenu : MonoBehaviour {
	private const int __MAX_FINGER_TOCHED = 10;
	static float fingerRadius = 0.2f;
    static float depthZ = 10;
	Collider2D collider2D;
    
    // touch events
	bool _mouseToched = false;
	bool[] _fingersToched = null;
    
	
	// Use this for initialization
	void Start () {
		// One flag per finger, up to __MAX_FINGER_TOCHED, all cleared at start.
		_fingersToched = new bool[__MAX_FINGER_TOCHED];
		
		for(int i=0; i<_fingersToched.Length; i++){
			_fingersToched[i] = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
        ProcessingTapsForMenu();
	}
	
	void ProcessingTapsForMenu()
	{

	}
	
		
	
}
