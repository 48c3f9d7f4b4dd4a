/*
 * Easing curve families, and whether easing applies in, out or both.
 */
using UnityEngine;

public enum EaseActionType
{
    EaseNone = 0,
    EaseNormal,
    EaseCubic,
    EaseExponential,
    EaseElastic
}

public enum EaseType
{
    EaseIn = 0,
    EaseOut,
    EaseInOut
}
