/*
 * Handles the gate's visuals and sound. Shake and Break fire animator triggers. Break also plays
 * the audio clip and turns on physics for the stone pieces. ShowRedLight sets the red light's
 * alpha from how much damage the gate has taken, and Update then fades it out a little each frame
 * until it is transparent.
 */
using UnityEngine;

public class GateAnimationLogic : MonoBehaviour
{
	public GameObject RedLight;
	public Transform gatesLeft;
	public Transform gatesRight;
	public Transform gatesCenter;
	public Transform stoneLeft;
	public Transform stoneRight;
	public Transform grass;
	private const float _redLightTimerMax = 1.0f;
	private float _redLightTimer = _redLightTimerMax;
	private bool _gateStriked = false;

	private Animator _animator;
	private SpriteRenderer[] _gatesSprites;
	private SpriteRenderer _redLightSpriteRenderer;
	private AudioSource _audioSource;
	
	void Start()
	{
		_audioSource = GetComponent<AudioSource>();

		_animator = GetComponent<Animator>();
		// This collects every sprite renderer under the gate, which ChangeGateLayer later moves to
		// the "Grave" sorting layer.
		_gatesSprites = transform.GetComponentsInChildren<SpriteRenderer>();
		cs_Debug.Assert(_gatesSprites != null,
		                "No gate sprites found at GateAnimationlogic::Start()");
		_redLightSpriteRenderer = RedLight.GetComponent<SpriteRenderer>();
	}

	void Update()
	{
		if(_gateStriked == true)
		{
			Color redLightColor = _redLightSpriteRenderer.color;
			// The fade is per frame, not per second: from alpha 1 it takes about 167 frames, or
			// about 5.6 seconds at the 30 fps target set in GateLogic.
			redLightColor.a -= 0.006f;
			_redLightSpriteRenderer.color = redLightColor;
			if(redLightColor.a <= 0)
			{
				_gateStriked = false;
			}
		}
	}

	public void Shake()
	{
		_animator.SetTrigger("Shake");
	}

	public void Break()
	{
		// Sound
		_audioSource.Play();

		SetPartsPhisics(true);
		_animator.SetTrigger("Break");
	}
	
	private void ChangeGateLayer()
	{
		foreach (SpriteRenderer sr in _gatesSprites) 
		{
			sr.sortingLayerName = "Grave";
		}		
	}

	public void DisablePhisics()
	{
		SetPartsPhisics(false);
	}

	public void ShowRedLight(float percent)
	{
		SpriteRenderer ren = RedLight.GetComponent<SpriteRenderer>();
		Color c = ren.color;
		// Values above 1 are read as percents, so 50 becomes 0.5, while 0.25 is used as it is.
		if(percent > 1)
		{
			percent /= 100;
		}
		c.a = percent;
		ren.color = c;
		_gateStriked = true;
		_redLightTimer = _redLightTimerMax;	
	}

	/// <summary>
	/// Passing true enables the stone colliders and makes their rigidbodies non-kinematic, so they
	/// move under physics. Passing false disables the colliders and freezes the bodies.
	/// </summary>
	public void SetPartsPhisics(bool enable)
	{
		Collider2D[] colliders;
		colliders = stoneLeft.GetComponentsInChildren<Collider2D>();
		foreach(Collider2D coll in colliders)
		{
			coll.enabled = enable;
		}

		colliders = stoneRight.GetComponentsInChildren<Collider2D>();
		foreach(Collider2D coll in colliders)
		{
			coll.enabled = enable;
		}

		Rigidbody2D[] objs;
		objs = stoneLeft.GetComponentsInChildren<Rigidbody2D>();
		foreach(Rigidbody2D obj in objs)
		{
			obj.isKinematic = !enable;
		}

		objs = stoneRight.GetComponentsInChildren<Rigidbody2D>();
		foreach(Rigidbody2D obj in objs)
		{
			obj.isKinematic = !enable;
		}
	}
}
