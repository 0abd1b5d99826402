/*
 * Reacts to trigger contacts on a zombie. Bonus-tagged colliders are told apart by object name,
 * and each effect is sent to the zombie's own scripts by message, with a flag that blocks repeats.
 * A KillTrigger destroys the zombie outright, and Update ends dancing once the dance collider is
 * disabled.
 */
using UnityEngine;
using System;

public class ZombieActionTriggerChecker : MonoBehaviour 
{
	
	private bool _killedByWave = false;
	private bool _dancing = false;
	private bool _killedByUfo = false;
	private bool _killedByGodLight = false;
	private bool _killedByLightning = false;
	
	private bool _killedByDanceFog = false;

	private Collider _collider;
	
	void Update()
	{
		// _collider holds the dance bonus; once that collider is switched off, StopDancing is sent
		// a single time.
		if (_collider != null)
		{
			if (_dancing == true && !_collider.enabled)
			{
				_dancing = false;
				SendMessage("StopDancing");
			}
		}
	}
	
	void OnTriggerEnter (Collider col) 
	{
		try
		{
			if (col.tag.CompareTo("Bonus") == 0)
			{
				if(col.name == "death_wave" && !_killedByWave)
				{
					// send message to zombie
					_killedByWave = true;
					SendMessage("KilledByDeathwave");
				}
				else if(col.name == "Line_Killer" && !this._killedByDanceFog)
				{
					SendMessage("KilledByDanceFog");
					_killedByDanceFog = true;
				}
				else if(col.name == "dance_bonus" && !_dancing)
				{
					// send message to zombie
					_collider = col;
					_dancing = true;
					SendMessage("Dance");
				}
				else if(col.name == "UFObase" && !_killedByUfo)
				{
					// if UFO cannot shoot then do nothing
					if (!col.transform.parent.gameObject.GetComponent<UfoMovement>().CanShoot())
						return;				
					
					// send message to zombies near this UFO
					col.transform.parent.gameObject.SendMessage("Shoot", this.transform, SendMessageOptions.DontRequireReceiver);
					
					// The flag is set only after Shoot, so a UFO that could not shoot leaves this
					// zombie open to a later pass.
					_killedByUfo = true;
				}
				else if(col.name == "LightCircle" && !_killedByGodLight)
				{
					// send message to zombie
					SendMessage("KilledByGodLight");
					_killedByGodLight = true;
				}
				
			}
			else if (col.tag.CompareTo("KillTrigger") == 0)
			{
				// contact with kill trigger
				// no need to destroy corpse of zombie
				// just destroy the zombie at all
				Destroy(this.gameObject);
			}
			else if(col.name == "lightningTrigger" && !_killedByLightning)
			{
				try
				{
					// The flag is set before MakeAction, so a failure there still blocks a repeat.
					// This branch is reached only for colliders tagged neither Bonus nor
					// KillTrigger.
					_killedByLightning = true;
					transform.GetComponentInChildren<ZombieLightningTriggerChecker>().MakeAction();
					SendMessage("KilledByLightning");
				}
				catch (UnityException uneEx)
				{
					cs_Debug.LogError(uneEx.Message);
				}		
				
			}
		}
		catch (UnityException ex)
		{
			cs_Debug.LogWarning(ex.Message);
		}
	}
	
	void OnTriggerExit2D(Collider2D col) 
	{
		// Leaving the Skythe bonus re-arms the death wave check.
		if (col.tag == "Bonus" && col.name == "Skythe" && _killedByWave)
		{
			_killedByWave = false;
		}
		
		
	}
}
