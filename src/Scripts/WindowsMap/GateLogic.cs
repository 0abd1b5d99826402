/*
 * Keeps the gate's health. Attacked subtracts the damage and shakes the gate. At zero or below it
 * breaks the gate and calls GameData's game over 3 seconds later. It then sets the red light to 1
 * minus health over max, so 75 of 100 gives 0.25.
 */
using UnityEngine;

public class GateLogic : MonoBehaviour
{
	public float MaxGateHealth;
	public float GateHealth;
	
	private GateAnimationLogic _gateAnimationLogic;
	
	void Start()
	{
		try
		{
			Transform gateObj = transform.parent.transform;
			// The animation component is looked for on a sibling "GatesAnimator" under the parent;
			// a failed lookup is only logged.
			_gateAnimationLogic = gateObj.FindChild("GatesAnimator").GetComponent<GateAnimationLogic>();
			cs_Debug.Assert(_gateAnimationLogic, "_gateAnimationLogic == null");
		}
		catch (UnityException e)
		{
			cs_Debug.LogError(e.Message);
		}
	}

	void Awake()
	{
		// This caps the frame rate at 30, which also sets the speed of per-frame effects such as
		// the red light fade.
		Application.targetFrameRate = 30;
	}
	
	public void Attacked(float damage)
	{
		GateHealth -= damage;
		_gateAnimationLogic.Shake();
		if(GateHealth <= 0)
		{
			Breaked();
		}
		float harm = 1.0f - GetHarmPercentage();
		_gateAnimationLogic.ShowRedLight(harm);
	}

	private float GetHarmPercentage()
	{
		return GateHealth / MaxGateHealth;
	}
	
	private void Breaked()
	{
		_gateAnimationLogic.Break();
		// GameOver is called by name after 3 seconds, which gives the break animation time to
		// play.
		Invoke("GameOver", 3);
	}

	private void GameOver()
	{
		GameObject obj = GameObject.Find("$GameController");
		GameData script = obj.GetComponent<GameData>();
		script.GameOver();
	}
}
