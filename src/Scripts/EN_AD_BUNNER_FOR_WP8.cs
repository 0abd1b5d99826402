/*
 * COUNT follows the banner entries, so it equals their number.
 */
using UnityEngine;

public enum EN_AD_BUNNER_FOR_WP8 
{
		NEO_CARDIOGRAPH = 0,
		SPY_HUNTER,
		COUNT
} 
