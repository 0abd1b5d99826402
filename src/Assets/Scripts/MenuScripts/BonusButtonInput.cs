/*
 * A tappable bonus button that reacts to its first tap only. The tap plays a Hit animation and
 * sends a start message to the scene object that matches its ability. God light gets
 * StartGodLight, and the other abilities get StartAction. A countdown that runs once per second
 * fires the Disappear trigger when the timer runs out.
 */
using UnityEngine;
using System.Collections;

public class BonusButtonInput : InputGlobal 
{
	public enum en_Ability
	{
		CEMENT,
		LIGHTNING,
		GOD_LIGHT,
        DEATH_WAVE,
        UFO,
        MUSIC,
		NONE
	}

	/// <summary>
	/// NONE, or any value without a branch in Tap, makes a tap only play the Hit animation.
	/// </summary>
	public en_Ability ability;

	private Animator _animator;

	private bool _activated;
	/// <summary>
	/// Seconds left, counted down by CheckTimer in whole-second steps.
	/// </summary>
	public float activeStateTimer = 5;

	// Use this for initialization
	private void Start () 
	{
		_animator = GetComponent<Animator>();
		StartCoroutine(CheckTimer());
	}

	private IEnumerator CheckTimer () 
	{
	    while (true)
	    {
	        // The first decrement happens before any wait, so from 5 the values run 4, 3, 2, 1, 0.
	        // Disappear fires about 4 s after Start and again every second after that.
	        activeStateTimer -= 1.0f;

	        if (activeStateTimer <= 0.0f)
	            _animator.SetTrigger("Disappear");

            yield return new WaitForSeconds(1.0f);
	    }
	}

    private void OnFingerTouchStart()
    {
        Tap();
    }

    private void OnMouseTouchStart()
    {
        Tap();
    }

    private void Tap()
    {
        // The flag is set before the lookup, so the button stays spent even when the target object
        // is missing.
        if (_activated) return;

        _activated = true;

        _animator.SetTrigger("Hit");

        
        if(ability == en_Ability.DEATH_WAVE)
        {
            var obj = GameObject.Find("killing_wave");
            if (!obj)
            {
                // cs_Debug.Assert has an empty body, so this return is what keeps SendMessage from
                // being called on null.
                cs_Debug.Assert(false, "killing_wave not found at BonusButtonInput::Tap()");
                return;
            }

            obj.SendMessage("StartAction");
        }

        else if (ability == en_Ability.MUSIC)
        {
            var obj = GameObject.Find("dance_bonus");
            if (!obj)
            {
                cs_Debug.Assert(false, "dance_bonus not found at BonusButtonInput::Tap()");
                return;
            }

            obj.SendMessage("StartAction");
        }

        else if (ability == en_Ability.UFO)
        {
            var obj = GameObject.Find("ufo_bonus");
            if (!obj)
            {
                cs_Debug.Assert(false, "ufo_bonus not found at BonusButtonInput::Tap()");
                return;
            }

            obj.SendMessage("StartAction");
        }
        
        else if (ability == en_Ability.GOD_LIGHT)
        {
            var obj = GameObject.Find("godLight_bonus");
            if (!obj)
            {
                cs_Debug.Assert(false, "godLight_bonus not found at BonusButtonInput::Tap()");
                return;
            }

            obj.SendMessage("StartGodLight");
        }
        else if (ability == en_Ability.CEMENT)
        {
            var obj = GameObject.Find("cement_bonus");
            if (!obj)
            {
                cs_Debug.Assert(false, "cement_bonus not found at BonusButtonInput::Tap()");
                return;
            }

            obj.SendMessage("StartAction");
        }
        else if(ability == en_Ability.LIGHTNING)
        {
            var obj = GameObject.Find("lightning_bonus");
            if (!obj)
            {
                cs_Debug.Assert(false, "lightning_bonus not found at BonusButtonInput::Tap()");
                return;
            }

            obj.SendMessage("StartAction");
        }
        else return;
    }

	/// <summary>
	/// Destroys this object 0.5 s after the call rather than at once.
	/// </summary>
	public void DestroyYourself()
	{
		Destroy(gameObject, 0.5f);
	}
}
