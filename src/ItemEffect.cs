/*
 * Defines three item effect choices: pulsing, fading, or no effect.
 */
using UnityEngine;

public enum ItemEffect
{
	Pulsing,
	Fade,
	None
}
