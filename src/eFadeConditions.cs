/*
 * Whether an element fades in, fades out, does both or does neither.
 */
using UnityEngine;


public enum eFadeConditions
{
	NoFade,
	FadeInOnly,
	FadeOutOnly,
	FadeInAndOut
}
