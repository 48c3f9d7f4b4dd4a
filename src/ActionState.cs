/*
 * Lifecycle states of an action: not running, running, paused or complete.
 */
using UnityEngine;

public enum ActionState
{
    ActionNotRunning = 0,
    ActionRun,
    ActionPause,
    ActionComplete
}
