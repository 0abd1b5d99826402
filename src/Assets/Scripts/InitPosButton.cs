/*
 * Pins this object Distance units in from the left or right edge of the main orthographic camera's
 * view, keeping its y.
 */
using UnityEngine;

public class InitPosButton : MonoBehaviour {
	
	public bool IsLeft = false;
	public float Distance;
	
	void Start () {
		InitUIPos();
	}
	
	void InitUIPos()
	{
		float height = 2f * Camera.main.orthographicSize;
		float width = height * Camera.main.aspect;
		
		int multiplier = 1;
		
		if(IsLeft)
		{
			multiplier = -1;
		}
		
		// Example: size 5 and aspect 1.6 give width 16, so a right button sits at 8 - Distance and
		// a left one at -8 + Distance.
		transform.position = new Vector3(multiplier * (width / 2f) - multiplier * Distance, transform.position.y);
	}
}
