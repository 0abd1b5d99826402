/*
 * Fades the object's AudioSource. PauseSoundtrack or ResumeSoundtrack sets a direction; after a
 * 0.5 s wait, FixedUpdate steps the volume by 0.02 until it reaches 0 or 1, then clears the
 * direction.
 */
using UnityEngine;

public class SoundControllerScript : MonoBehaviour 
{
	private const float MAX_TIME_TO_ACTION = 0.5f;
	
	private bool? volumeGoDown = null;
	private float timeToAction = 0.0f;
	
	private AudioSource gameMusic;
	
	void Start () 
	{
		AudioListener.pause = !MenuSettings.IsSound();
		
		gameMusic = GetComponent<AudioSource>();
		
		cs_Debug.Assert(gameMusic, "Audio source not found [SoundControllerScript::Start()]");
	}
	
	void FixedUpdate () 
	{			
		if (volumeGoDown != null)
		{
			timeToAction += Time.deltaTime;
			
			if (timeToAction < MAX_TIME_TO_ACTION)
			{
				return;
			}
			
			if (volumeGoDown != null && volumeGoDown == true)
			{
				gameMusic.volume -= 0.02f; 
			
				if (gameMusic.volume <= 0.0f) 
				{	
					// The wait counter resets only when a fade finishes, so a call that reverses a
					// running fade starts moving at once.
					timeToAction = 0.0f;
					volumeGoDown = null;
				}
				
			}	
			else 
			{
				gameMusic.volume += 0.02f; 
			
				if (gameMusic.volume >= 1.0f) 
				{	
					timeToAction = 0.0f;
					volumeGoDown = null;
				}
			}
		}
	}
	
	public void PauseSoundtrack() 
	{	
		volumeGoDown = true;
	}
	
	public void ResumeSoundtrack() 
	{	
		volumeGoDown = false;
	}
}
