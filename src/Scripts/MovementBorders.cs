/*
 * Gives the x positions of the two road borders and the y positions of the two bottom borders
 * through one shared instance. Each call finds its object by scene name again.
 */
using UnityEngine;

public class MovementBorders
{
	public static MovementBorders Instance = new MovementBorders();
	
	public MovementBorders()
	{
	}

	public float GetLeftBorderXpos()
	{
		return GameObject.Find("roadBorder1").transform.position.x;
	}
	public float GetRightBorderXpos()
	{
		return GameObject.Find("roadBorder2").transform.position.x;

	}
	public float GetFirstBottomBorderY()
	{
		return GameObject.Find("roadBorder_bottom_1").transform.position.y;
		
	}
	public float GetSecondBottomBorderY()
	{
		return GameObject.Find("roadBorder_bottom_2").transform.position.y;
		
	}
}
