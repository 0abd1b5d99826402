/*
 * Names level index 1 as GAME; the enum defines no other level.
 */
using UnityEngine;

public enum en_levels
{
	GAME = 1
}
