/*
 * Reacts to Bonus-tagged triggers. Entering dance_bonus sends Dance and remembers that collider,
 * and Update sends StopDancing once that collider is disabled. Entering LightCircle sends
 * HideZombieToTheGrave.
 */
using UnityEngine;

public class GraveActionTriggerChecker : MonoBehaviour 
{    
	private bool _dancing;
	private Collider _collider;

    private void Update()
    { 
        if(_collider != null &&
	       _dancing == true &&
	       _collider.enabled == false)
	    {
            _dancing = false;
	        SendMessage("StopDancing", SendMessageOptions.DontRequireReceiver);
	    }
    }

	private void OnTriggerEnter(Collider col)
	{
        if(col.tag == "Bonus")
		{
			if (col.name == "dance_bonus" && _dancing == false)
			{
                // The collider is kept so that Update can detect when the bonus ends.
                _collider = col;
                _dancing = true;
                SendMessage("Dance", SendMessageOptions.DontRequireReceiver);
			}
			else if(col.name == "LightCircle")
			{                
                SendMessage("HideZombieToTheGrave", SendMessageOptions.DontRequireReceiver); 
			}
		}
	}
}
