/*
 * Turns both finger and mouse touch-start events into a GraveHitted message on this object.
 */
using UnityEngine;

public class GraveInput : InputGlobal 
{	
	private GameData _gameData;

	void Start () 
	{
		GameObject obj = GameObject.Find("$GameController");
		_gameData = obj.GetComponent<GameData>();
	}

	void OnFingerTouchStart()
	{
		Tap();
	}

	void OnMouseTouchStart()
	{       
		Tap();
	}

    void Tap()
	{
        SendMessage("GraveHitted");
	}
}
