/*
 * Static hub for game-flow events: components subscribe to GameStart, GameOver, Pause, Resume,
 * Rematch and GiveUp, and each trigger method invokes every current subscriber of its event.
 */
using UnityEngine;
public static class EventManager
{
    public delegate void GameEvent();
    public static event GameEvent GameStart;
    public static event GameEvent GameOver; //gaming is over actully for those case where round winner got declared
    public static event GameEvent Resume;
    public static event GameEvent Pause;
    public static event GameEvent Rematch;
    public static event GameEvent GiveUp;

    /// <summary>
    /// Each trigger checks for null first, so firing an event with no subscribers does nothing. The
    /// events are static, so a handler stays attached until its owner unsubscribes.
    /// </summary>
    public static void GameStartTrigger()
    {
        if (GameStart != null)
            GameStart();

    }
    public static void GameOverTrigger()
    {
        if (GameOver != null)
            GameOver();
    }

    public static void GamePauseTrigger()
    {
        if (Pause != null)
            Pause();
    }

    public static void GameResumeTrigger()
    {
        if (Resume != null)
            Resume();
    }

    public static void GameRematchTrigger()
    {
        if (Rematch != null)
            Rematch();
    }

    public static void GameGiveUpTrigger()
    {
        if (GiveUp != null)
            GiveUp();
    }
}
