/*
 * Destroys its game object 1.2 seconds after DestroySplash is called.
 */
using UnityEngine;

public class QuickZombieSplashScript : MonoBehaviour 
{
	public void DestroySplash () 
	{
		Destroy(this.gameObject, 1.2f);
	}
}
