/*
 * Allowed scroll axes: none, vertical, horizontal or all.
 */
using UnityEngine;

public enum eScrollType
{
	ScorllNone = 0,
	ScorllVertical,
	ScorllHorizontal,
	ScorllAll	
}
