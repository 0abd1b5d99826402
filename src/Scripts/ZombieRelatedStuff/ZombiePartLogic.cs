/*
 * Throws one zombie body part: Explode turns on gravity and applies a random push and spin whose
 * direction depends on the part's side.
 */
using System;
using UnityEngine;

public class ZombiePartLogic : MonoBehaviour
{
	public enum en_PartType 
	{
		LEFT_UP,
		RIGHT_UP,
		LEFT_DOWN,
		RIGHT_DOWN
	}
	
	private const float MIN_EXPLODE_RANGE = 0.8f;
	private const float MAX_EXPLODE_RANGE = 2.0f;
	
	private const int MIN_TORQUE = 1000;
	private const int MAX_TORQUE = 5000;
	
	public en_PartType type;
	
	public void Explode ()
	{
		rigidbody2D.gravityScale = 1.0f;
		
		Vector2 forceForAdd = Vector2.zero;
		float torque = 0.0f;
		
		switch (type)
		{
			case en_PartType.LEFT_UP:
			case en_PartType.LEFT_DOWN:
				// Left parts get x in [-0.8, 0], y in [0.8, 2] and a positive int torque from 1000
				// to 4999; right parts mirror x and get a torque from -5000 to -1001.
				forceForAdd.x = UnityEngine.Random.Range(-MIN_EXPLODE_RANGE, 0.0f);
				forceForAdd.y = UnityEngine.Random.Range(MIN_EXPLODE_RANGE, MAX_EXPLODE_RANGE);
				torque = UnityEngine.Random.Range(MIN_TORQUE, MAX_TORQUE);
				break;
			
			case en_PartType.RIGHT_UP:
			case en_PartType.RIGHT_DOWN:
				forceForAdd.x = UnityEngine.Random.Range(0.0f, MIN_EXPLODE_RANGE);
				forceForAdd.y = UnityEngine.Random.Range(MIN_EXPLODE_RANGE, MAX_EXPLODE_RANGE);
				torque = UnityEngine.Random.Range(-MAX_TORQUE, -MIN_TORQUE);
				break;
		}
		
		
		rigidbody2D.AddTorque(torque);
		// The force is scaled by an int from 100 to 199, so y 1.5 at a scale of 150 gives 225.
		rigidbody2D.AddForce(forceForAdd * UnityEngine.Random.Range(100, 200));
	}
}
