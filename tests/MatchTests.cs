/*
 * Plays matches through typed commands and checks scoring, serve judging and AI behaviour, reading
 * private fields through reflection where needed. Match launches with a seed, opens challenger n
 * from the menu and waits until a ball is up. WaitFor advances the game 0.05 seconds at a time
 * until a condition holds, and ToServe and Incoming recognise the two moments when the player can
 * act. WinPoint and LosePoint steer a point with swipes, and PointEnds judges its outcome by
 * comparing six-value Score snapshots taken before and after. Judge launches a ball by hand to
 * test single rulings, and the closing tests call ScoreManager and AIController methods directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// A match on the stand-in: the jobs through the example's scene and typed commands (a fixed seed
/// where the AI draws), then the rules of ScoreManager, trainingBallScript and AIController.
/// </summary>
public class MatchTests : GameTest
{
    /// <summary>
    /// Swipe commands take a start and an end pixel position. Lob swipes upward and Smash downward,
    /// and the shot test expects swipe2 with Lob's path to give a drop shot.
    /// </summary>
    const string Lob = "swipe 480 300 480 150", Smash = "swipe 480 150 480 300", Drop = "swipe2 480 300 480 150";
    /// <summary>
    /// Fault runs straight down, whereas ServeSwipe also moves sideways, and the tests rely on
    /// Fault being judged a fault on serve. Wide crosses sideways for the out test.
    /// </summary>
    const string HardSmash = "swipe 480 60 480 600", Wide = "swipe 400 150 560 300", Fault = "swipe 480 150 480 330";
    /// <summary>
    /// Broad enough to reach private and static members, such as the fault counters, the advantage
    /// flags and AIController's Choose.
    /// </summary>
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    /// <summary>
    /// Every match test here runs the Free edition; only the seed changes.
    /// </summary>
    void Launch(int seed) => Launch(eEXTERNAL_Build_Type.Free, seed);

    /// <summary>Launches and plays challenger n until its first ball is up.</summary>
    void Match(int seed, int n = 1)
    {
        Launch(seed);
        // The 1.5-second wait lets the challenge list come up before its button is clicked.
        // Buttons are named Challenge1button, Challenge2button and so on.
        Do("click Play", "wait 1.5", "click Challenge" + n + "button");
        // Which side serves first depends on the seed, so both a waiting player serve and a ball
        // sent by the AI count as ready.
        Assert.True(WaitFor(() => ToServe || (TB != null && TB.senderPlayer == trainingBallScript.eScoreEnum.scoreAI)), Out);
    }

    string Out => output.ToString();
    /// <summary>
    /// The output length at a given moment; Since returns only what was printed after that mark.
    /// </summary>
    int Mark => Out.Length;
    string Since(int mark) => Out.Substring(mark);

    static GameObject Ball => GameObject.Find("trainingBall(Clone)");
    static trainingBallScript TB => Ball == null ? null : Ball.GetComponent<trainingBallScript>();
    static ScoreManager SM => ScoreManager.instance;
    /// <summary>
    /// A fixed order of player points, AI points, player games, AI games, player advantage and AI
    /// advantage. PointEnds and the asserts compare whole arrays in this order.
    /// </summary>
    static int[] Score => new[] { SM.GetPlayerScore(), SM.GetAIScore(), SM.getPlayerSetCount(), SM.getAiSetCount(), Adv("miPlayeradvantage"), Adv("miAIadvantage") };
    /// <summary>
    /// The advantage flags are private fields, read here as ints.
    /// </summary>
    static int Adv(string side) => (int)typeof(ScoreManager).GetField(side, Any).GetValue(SM);
    static Vector3 AIPos => AIManager.instance.ai.transform.position;
    static Vector3 CamPos => Camera.main.transform.position;

    /// <summary>The player's ball waits at the serve point for a swipe.</summary>
    static bool ToServe => TB != null && TB.eServeOnOffCheck == trainingBallScript.eServeOnOff.serveOn
        && TB.senderPlayer == trainingBallScript.eScoreEnum.scorePlayer && Ball.rigidbody.isKinematic && userInput.instance.enabled;

    /// <summary>The AI's ball has bounced on the player's side and comes to be hit.</summary>
    static bool Incoming => TB != null && TB.senderPlayer == trainingBallScript.eScoreEnum.scoreAI && userInput.instance.enabled
        && TB.eServeOnOffCheck == trainingBallScript.eServeOnOff.serveOff && Ball.rigidbody.velocity.z < 0 && Ball.transform.position.z < 6;

    /// <summary>Lets the game run ("wait 0.05" at a time) until the condition holds.</summary>
    bool WaitFor(Func<bool> condition, float seconds = 15f)
    {
        // Checks the condition before each step and runs at most seconds × 20 steps, so the
        // default 15 seconds allows 300. It returns the final check so callers can assert it.
        for (int i = 0; i < seconds * 20 && !condition(); i++)
            Host.Run("wait 0.05");
        return condition();
    }

    /// <summary>Waits for the point to be scored; true when the player won it.</summary>
    bool PointEnds(int[] before)
    {
        Assert.True(WaitFor(() => !Score.SequenceEqual(before)), Out);
        // The player won if their points, games or advantage rose, or if the AI's advantage fell.
        // For example, from AI advantage (flags 0, 1), a player point gives deuce (0, 0): Score[5]
        // drops from 1 to 0, which counts as a player win.
        return Score[0] > before[0] || Score[2] > before[2] || Score[4] > before[4] || Score[5] < before[5];
    }

    /// <summary>
    /// Serves across the court: from x below 0 the swipe ends right of centre (560), otherwise left
    /// (400), matching the rule that a serve must land in the opposite box.
    /// </summary>
    static string ServeSwipe => Ball.transform.position.x < 0 ? "swipe 480 150 560 330" : "swipe 480 150 400 330";

    /// <summary>Serves well when it is the player's serve and lobs every ball back: Ray errs first.</summary>
    void WinPoint()
    {
        int[] before = Score;
        while (Score.SequenceEqual(before))
        {
            // Waits for either moment to act, or for the point to end. The re-check after waiting
            // avoids sending a swipe once the point is already scored.
            Assert.True(WaitFor(() => ToServe || Incoming || !Score.SequenceEqual(before)), Out);
            if (Score.SequenceEqual(before))
                Do(ToServe ? ServeSwipe : Lob);
        }
        // Lobbing every ball back only wins if the AI makes the first error; the assert fails if
        // the AI took the point instead.
        Assert.True(PointEnds(before), Out);
    }

    /// <summary>Two faults on the player's serve, or the AI's ball let past.</summary>
    void LosePoint()
    {
        int[] before = Score;
        while (Score.SequenceEqual(before))
        {
            // No assert and a shorter wait. On the AI's serve the loop just lets its ball pass; on
            // the player's serve, two Fault swipes make a double fault.
            WaitFor(() => ToServe || !Score.SequenceEqual(before), 5f);
            if (ToServe)
                Do(Fault);
        }
        // Whichever way the point ends, it must go to the AI.
        Assert.False(PointEnds(before));
    }

    // ------------------------------------------------------------------ jobs, by typed commands

    [Fact]
    public void PlayerServeIsReturnedFaultIsServedAgainDoubleFaultLoses()
    {
        Match(1);
        // With seed 1 the player serves first, from the left point at x -1.
        Assert.Equal(new Vector3(-1, 2.2f, -4), Ball.transform.position);
        Vector3 ai = AIPos;
        // After a serve toward the right box, the AI's return must drop within x 0..4.25 and z
        // 8.51..13.5, and the AI must have moved to make it.
        Do("swipe 480 150 560 330");
        Assert.True(WaitFor(() => TB.senderPlayer == trainingBallScript.eScoreEnum.scoreAI), Out);   // the AI's return
        Vector3 drop = TB.ballPositionDropPlayer;
        Assert.InRange(drop.x, 0f, 4.25f);
        Assert.InRange(drop.z, 8.51f, 13.5f);
        Assert.NotEqual(ai, AIPos);
        Assert.True(Ball.rigidbody.velocity.z < 0);
        int mark = Mark;
        // Nobody hits the return, so the AI scores. The player serves, so the pop-up shows the
        // server on 0 and the receiver on 15.
        Assert.False(PointEnds(new[] { 0, 0, 0, 0, 0, 0 }));                 // let past: the AI's point
        string pop = Screen(Since(mark), "scoreprefabScreenPopUp");
        Assert.Contains("text ServerScore: 0", pop);
        Assert.Contains("text ReceiverScore: 15", pop);

        Assert.True(WaitFor(() => ToServe), Out);                             // the other side now
        // After a point the serve moves from x -1 to x 1.
        Assert.Equal(1f, Ball.transform.position.x);
        mark = Mark;
        Do(Fault);
        Assert.True(WaitFor(() => ToServe), Out);
        Assert.Contains("screen: FaultScreenPopUp", Since(mark));
        // A first fault keeps the score and repeats the serve from the same point; only the second
        // fault gives the AI its next point, 15 to 30.
        Assert.Equal(new Vector3(1, 2.2f, -4), Ball.transform.position);      // served again from there
        Assert.Equal(15, SM.GetAIScore());
        Do(Fault);
        Assert.False(PointEnds(new[] { 0, 15, 0, 0, 0, 0 }));
        Assert.Equal(30, SM.GetAIScore());
        Assert.Contains("text AIPoints: 30", Since(mark));
    }

    [Fact]
    public void AIServeLandsInTheBoxAndEachShotReturnsIt()
    {
        Match(2);                                                             // the AI serves first
        // The last argument asks for precision to two decimal places.
        Assert.Equal(1f, CamPos.x, 2);                                        // the camera moved to the serving side
        Assert.InRange((Ball.transform.position - new Vector3(-1, 2.2f, 19)).magnitude, 0f, 0.5f);
        // Each swipe is played on the next incoming ball and must set the paired shot type and
        // send the ball away from the player (positive z velocity).
        foreach (var (swipe, shot) in new[] { (Lob, userInput.eShot.lobShot), (Smash, userInput.eShot.smashShot), (Drop, userInput.eShot.dropShot) })
        {
            Assert.True(WaitFor(() => Incoming), Out);
            if (swipe == Lob)                                                 // the serve's bounce, in the box
                Assert.True(TB.ballPositionDropAI.x is >= 0f and <= 4.25f && TB.ballPositionDropAI.z is >= 1.5f and < 6.5f);
            Do(swipe);
            Assert.True(WaitFor(() => TB.senderPlayer == trainingBallScript.eScoreEnum.scorePlayer, 3f), Out);
            Assert.Equal(shot, userInput.instance.eShotType);
            Assert.True(Ball.rigidbody.velocity.z > 0);
        }
    }

    [Fact]
    public void AIPredictsTheFlightAfterTheBounce()
    {
        Match(1);
        // Reads a private field of the current ball, whichever ball object is live at the time of
        // the call.
        T Get<T>(string field) => (T)typeof(trainingBallScript).GetField(field, Any).GetValue(TB);
        Do("swipe 480 150 560 330");
        Assert.True(WaitFor(() => TB.ballPositionDropPlayer.z > 0, 3f), Out);      // the serve's bounce
        Vector3 v = Get<Vector3>("outgoingVelocity"), drop = Get<Vector3>("Xdrop");
        float t = Get<float>("t");                                              // to z 19.5, at its own speed
        // t must equal the horizontal distance from the bounce to z 19.5 divided by the horizontal
        // speed. For example, a drop at z 11.5 and a speed of 8 give t = 1.
        Assert.InRange(t * new Vector3(v.x, 0, v.z).magnitude - (19.5f - drop.z), -0.01f, 0.01f);

        Assert.True(WaitFor(() => Incoming), Out);
        Vector3 serveDrop = TB.ballPositionDropPlayer;
        Do(Lob);
        Assert.True(WaitFor(() => TB.ballPositionDropPlayer != serveDrop, 4f), Out);   // the lob's bounce
        v = Get<Vector3>("outgoingVelocity");
        float g = Mathf.Abs(Physics.gravity.y);
        float[] times = Get<float[]>("hitTimeAI"), heights = TB.expectedHightPos;
        Assert.Contains(times, x => !float.IsNaN(x));
        // Each listed time must solve h = v.y·t − g·t²/2 for its expected height and must not
        // exceed the apex time v.y/g. NaN marks a height the ball never reaches, and at least one
        // height must be reachable.
        for (int i = 0; i < times.Length; i++)                                 // reached while rising, or never
            if (!float.IsNaN(times[i]))
                Assert.True(Mathf.Abs(v.y * times[i] - g / 2 * times[i] * times[i] - heights[i]) < 0.01f && times[i] <= v.y / g, i + ": " + times[i]);
    }

    [Fact]
    public void MissOutAndNetScoreAsJudged()
    {
        // With seed 6 the AI serves first. No swipe is made, so the serve passes and the point
        // goes to the AI.
        Match(6);
        int mark = Mark;
        Assert.False(PointEnds(new[] { 0, 0, 0, 0, 0, 0 }));                 // the serve let past
        Assert.InRange(TB.ballPositionDropAI.z, -4.5f, 8f);
        string pop = Screen(Since(mark), "scoreprefabScreenPopUp");
        Assert.Contains("text ServerScore: 15", pop);                         // the AI serves
        Assert.Contains("text ReceiverScore: 0", pop);
        Assert.True(WaitFor(() => TB != null && Ball.transform.position == new Vector3(1, 2.2f, 19)), Out);   // a new serve

        bool sawOut = false, sawNet = false;
        // Plays up to 12 points until both an out and a net have been seen. HardSmash is used
        // until a net occurs and Lob after that; a wide shot is used from the left side while no
        // out has been seen yet.
        for (int point = 0; point < 12 && !(sawOut && sawNet); point++)
        {
            int[] before = Score;
            int netMark = Mark;
            bool wide = false;
            for (int shots = 0; shots < 20 && Score.SequenceEqual(before); shots++)   // bounded: play stops when the match ends
            {
                // Waits until the incoming ball has come close (z below 1) so that the swipe meets
                // it.
                WaitFor(() => (Incoming && Ball.transform.position.z < 1) || !Score.SequenceEqual(before));
                if (!Score.SequenceEqual(before))
                    break;
                wide = !sawOut && Ball.transform.position.x < -1.5f;          // a wide shot from the left goes out
                Do(wide ? Wide : sawNet ? Lob : HardSmash);
            }
            // A net is detected by its sound in the output since the point began. The ball must
            // then rest at z 8 or less, and the player must not have won the point.
            bool net = Since(netMark).Contains("sound: ball_net");
            bool won = Score[0] > before[0] || Score[2] > before[2] || Score[4] > before[4] || Score[5] < before[5];
            if (net)
            {
                Assert.True(TB.collisionflag && Ball.transform.position.z <= 8f && !won);
                sawNet = true;
            }
            else if (wide && TB.senderPlayer == trainingBallScript.eScoreEnum.scorePlayer && Mathf.Abs(TB.ballPositionDropPlayer.x) > 4.25f)
            {
                Assert.False(won);
                sawOut = true;
            }
        }
        Assert.True(sawOut && sawNet, Out);
    }

    [Fact]
    public void DeuceThenAdvantageThenTheGame()
    {
        Match(1);
        // Three won points make 40-0, and three lost points then make 40-40, which must show
        // exactly one deuce pop-up.
        for (int i = 0; i < 3; i++) WinPoint();
        int mark = Mark;
        for (int i = 0; i < 3; i++) LosePoint();
        // The half-second wait gives the pop-up time to print before the count is taken.
        Do("wait 0.5");
        Assert.Equal(1, Count(Since(mark), "screen: DeucePopUp"));
        // The AI's advantage shows Ray's image. Winning the next point makes a second deuce, and
        // two more points give the player the advantage and then the game, which ends this
        // one-game match.
        LosePoint();
        Do("wait 0.5");
        Assert.Contains("item AdvantageImage [ai_Ray]", Screen(Since(mark), "AdvantagePopUp"));
        WinPoint();
        Do("wait 0.5");
        Assert.Equal(2, Count(Since(mark), "screen: DeucePopUp"));
        WinPoint();
        Do("wait 0.5");
        Assert.Contains("item AdvantageImage [Avatar1]", Screen(Since(mark), "AdvantagePopUp"));
        WinPoint();
        Assert.Equal(1, SM.getPlayerSetCount());
        Do("wait 1");
        Assert.Contains("screen: WinScreen", Since(mark));
    }

    [Fact]
    public void WonGameShowsTheSetPopUpThenPlayGoesOnWithTheOtherServe()
    {
        Launch(1);
        // Saved before Match relaunches, so the new launch reads it and lets the third challenger
        // be chosen.
        PlayerPrefs.SetString("challengerData.challengerstat2", "2");       // a player who has beaten the first two
        PlayerPrefs.Save();
        Match(1, 3);                                                          // Marco: three games
        Assert.Equal(3, SM.settingTotalMatchValue);
        // Read before the game so the test can check it rises by one. An even value before the
        // change means the AI serves the next game.
        int serveChange = BallGenerator.instance.serveChange;
        for (int i = 0; i < 4; i++) LosePoint();
        Do("wait 1");
        Assert.Contains("item WinnerImage [ai_Marco]", Screen(Out, "SetWinnerPopUp"));
        Do("click TapButton", "wait 2");
        // After tapping through the pop-up, the points are back to 0-0 and the AI holds one game.
        Assert.Equal(new[] { 0, 0, 0, 1, 0, 0 }, Score);
        Assert.Equal(serveChange + 1, BallGenerator.instance.serveChange);
        bool aiServes = serveChange % 2 == 0;                                 // the other side serves now
        Assert.True(WaitFor(() => TB != null && (TB.senderPlayer == trainingBallScript.eScoreEnum.scoreAI) == aiServes), Out);
        Assert.Contains("text AIPoints: 0", Screen(Out, "GameAreaScreenAids"));
    }

    [Fact]
    public void MatchEndsWithWinScreenThenLoseScreen()
    {
        Match(1);
        // Four points win the only game. The first challenger becomes defeated, the second gets a
        // first-time win, and one achievement and one played match are recorded.
        for (int i = 0; i < 4; i++) WinPoint();
        Do("wait 1");
        string o = Out;
        Assert.Contains("screen: WinScreen", o);
        var data = ChallengerStatus.instance.challengerData;
        Assert.Equal(ChallengerStatus.challengerStatusData.challengerStat.defeated, data[0].challengerstat);
        Assert.Equal(ChallengerStatus.challengerStatusData.challengerStat.firstTimeWin, data[1].challengerstat);
        Assert.Equal(1, Count(o, "platform: Send_Achievement"));
        Assert.Equal(1, PlayerPrefs.GetInt("noofplayedMatch"));
        int mark = Mark;
        Do("click MenuButtonGame", "wait 2");
        // Leaving for the menu shows a full-screen ad and the home screen, whose camera then
        // starts turning.
        Assert.Contains("platform: Show_FullScreen_Ads 3", Since(mark));
        Assert.Contains("screen: HomeScreenButton", Since(mark));
        Vector3 cam = CamPos;
        Do("wait 0.5");
        Assert.NotEqual(cam, CamPos);                                          // the menu camera turns again

        mark = Mark;
        Do("click Play", "wait 1.5");
        // With the first challenger defeated, the list no longer shows Locked2, and the second
        // challenger can be played.
        Assert.DoesNotContain("item Locked2\n", Screen(Since(mark), "ChallengeListScreen"));
        Do("click Challenge2button");
        for (int i = 0; i < 4; i++) LosePoint();
        Do("wait 1");
        Assert.Contains("screen: LoseScreen", Since(mark));
        Assert.Equal(2, PlayerPrefs.GetInt("noofplayedMatch"));
        mark = Mark;
        // Restarting from the lose screen begins a fresh match: zero score, a reset points display
        // and a new ball.
        Do("click RestartButtonGame", "wait 2.5");
        Assert.Contains("screen: PlayerVsAIScreen", Since(mark));
        Assert.Contains("text AIPoints: 0", Screen(Since(mark), "GameAreaScreenAids"));
        Assert.Equal(new[] { 0, 0, 0, 0, 0, 0 }, Score);
        Assert.True(WaitFor(() => TB != null), Out);
    }

    [Fact]
    public void PauseFreezesPlayResumeGoesOnRestartAndMenu()
    {
        Match(1);
        // The game is paused with a ball in flight. Ball, AI and camera must not move for two
        // seconds, and after resuming the ball carries on forward.
        Do(ServeSwipe, "wait 0.4");
        Do("click PauseButtonGame", "wait 1");
        Assert.True(Out.Contains("screen: PauseScreenGamePlay"), Out);
        Vector3 ball = Ball.transform.position, ai = AIPos, cam = CamPos;
        Do("wait 2");
        Assert.Equal(ball, Ball.transform.position);
        Assert.Equal(ai, AIPos);
        Assert.Equal(cam, CamPos);
        Do("click ResumeButtonGame", "wait 0.2");
        Assert.True(WaitFor(() => Ball.transform.position != ball, 1f));
        Assert.True(Ball.transform.position.z > ball.z);                      // on from where it stopped
        Assert.False(PointEnds(new[] { 0, 0, 0, 0, 0, 0 }));                 // nobody hits the AI's return

        Assert.True(WaitFor(() => ToServe), Out);
        int mark = Mark;
        // The back command brings up the pause screen; the shop opens from it and returns to it.
        Do("back", "wait 1", "click ChangePaddleButton", "wait 1.5");
        Assert.Contains("screen: ShopScreen", Since(mark));
        mark = Mark;
        Do("click ShopBackButton", "wait 1.5");
        Assert.Contains("screen: PauseScreenGamePlay", Since(mark));
        Do("click RestartButtonGame", "wait 2.5");
        Assert.Contains("screen: PlayerVsAIScreen", Since(mark));
        Assert.Equal(new[] { 0, 0, 0, 0, 0, 0 }, Score);
        Assert.True(WaitFor(() => TB != null), Out);

        mark = Mark;
        // Going to the menu removes the AI and turns the camera's rotation script back on.
        Do("click PauseButtonGame", "wait 1", "click MenuButtonGame", "wait 2");
        Assert.Contains("screen: HomeScreenButton", Since(mark));
        Assert.True(AIManager.instance.ai == null);
        Assert.True(Camera.main.GetComponent<GUICamRot>().enabled);

        Launch(1);                                                            // a new scene: the old one's parts leave the events
        // After a relaunch, no static event may still hold a handler whose target is a destroyed
        // engine object, which compares equal to null.
        foreach (string e in new[] { "Pause", "Resume", "GiveUp", "Rematch" })
            foreach (Delegate h in ((Delegate)typeof(EventManager).GetField(e, Any).GetValue(null))?.GetInvocationList() ?? new Delegate[0])
                Assert.False(h.Target is UnityEngine.Object o && o == null, e + ": " + h.Method);
    }

    [Fact]
    public void MatchPointPopUpLeavesAfterItsDelayButNotWhilePaused()
    {
        Match(1);
        GameObject first = Ball;
        // Raised directly. While paused it must outlast its delay; after resuming it must leave,
        // and the old ball must be gone with a new serve waiting.
        SM.generatePopUp(ScoreManager.ePopUp.MatchePopUp);
        Do("wait 0.5");
        Assert.Contains("screen: MatchpointPopUp", Out);
        GameManager.instance.gameModeState(GameManager.gameState.Pause);
        Do("wait 3");
        Assert.Contains(Host.Live(), m => m is MatchPointGUIItemsManager);
        GameManager.instance.gameModeState(GameManager.gameState.Resume);
        Do("wait 2.5");
        Assert.DoesNotContain(Host.Live(), m => m is MatchPointGUIItemsManager);
        Assert.True(first == null && WaitFor(() => ToServe), Out);            // a new serve
    }

    // ------------------------------------------------------------------ the rules, one by one

    [Fact]
    public void ScoreManagerCountsPointsGamesAndTheMatch()
    {
        Match(1);
        var (P, A) = (ScoreManager.eScorer.Player, ScoreManager.eScorer.AI);
        void Points(ScoreManager.eScorer who, int n) { for (int i = 0; i < n; i++) SM.scoreCalculation(who); }
        // In a three-game match, two games won end it.
        SM.settingTotalMatchValue = 3;
        Points(P, 1); Assert.Equal(15, SM.GetPlayerScore());
        Points(P, 1); Assert.Equal(30, SM.GetPlayerScore());
        Points(P, 1); Assert.Equal(40, SM.GetPlayerScore());
        // Three AI points after 40-0 make deuce.
        Points(A, 3);
        Assert.Equal(ScoreManager.eScore.scoreDeuce, SM.eScoreType);
        // Each step switches between advantage and deuce. The points stay at 40-40, and only the
        // advantage flags change.
        foreach (var (who, type, adv) in new[] { (A, ScoreManager.eScore.scoreAdvantage, new[] { 0, 1 }), (P, ScoreManager.eScore.scoreDeuce, new[] { 0, 0 }),
            (P, ScoreManager.eScore.scoreAdvantage, new[] { 1, 0 }), (A, ScoreManager.eScore.scoreDeuce, new[] { 0, 0 }), (P, ScoreManager.eScore.scoreAdvantage, new[] { 1, 0 }) })
        {
            Points(who, 1);
            Assert.Equal(type, SM.eScoreType);
            Assert.Equal(new[] { 40, 40, 0, 0 }.Concat(adv), Score);
        }
        // One more point from the player's advantage wins the game. Points and flags clear, and
        // the set pop-up appears rather than the win screen.
        Points(P, 1);                                                         // the game: the set pop-up, 0-0
        Assert.Equal(new[] { 0, 0, 1, 0, 0, 0 }, Score);
        Assert.NotNull(GameObject.Find("SetWinnerPopUp(Clone)"));
        Assert.Null(GameObject.Find("WinScreen(Clone)"));
        Points(A, 4);
        Assert.Equal(new[] { 0, 0, 1, 1, 0, 0 }, Score);
        Points(P, 4);                                                         // 40-0 then the game: 2 of 3 wins
        Assert.NotNull(GameObject.Find("WinScreen(Clone)"));
        Do("wait 0.5");
        Assert.Equal(2, SM.getPlayerSetCount());

        // Rematch clears the score but keeps the match length; giving up clears both.
        EventManager.GameRematchTrigger();
        Assert.Equal(new[] { 0, 0, 0, 0, 0, 0 }, Score);
        Assert.Equal(3, SM.settingTotalMatchValue);
        SM.settingTotalMatchValue = 5;
        // With five games, eight AI points make only two games, which does not end the match.
        Points(A, 8);
        Assert.Null(GameObject.Find("LoseScreen(Clone)"));
        Points(A, 4);                                                         // the third game of five
        Do("wait 1");                                                         // once the win screen has made way
        Assert.NotNull(GameObject.Find("LoseScreen(Clone)"));
        EventManager.GameGiveUpTrigger();
        Assert.Equal(new[] { 0, 0, 0, 0, 0, 0 }, Score);
        Assert.Equal(0, SM.settingTotalMatchValue);
    }

    /// <summary>Puts the ball waiting at the serve point in flight as set up, lets the game run
    /// and returns the change of the player's and the AI's points.</summary>
    (int player, int ai) Judge(Vector3 from, Vector3 velocity, bool serve, bool byPlayer, Action<trainingBallScript> setup = null, float seconds = 1f)
    {
        // Starts a fresh match on every call, so the scores and the static fault counters begin at
        // 0. Input is switched off so no swipe interferes, and physics then moves the ball at the
        // given velocity.
        Match(1);
        Assert.True(WaitFor(() => ToServe), Out);
        trainingBallScript t = TB;
        t.serveFind(serve ? trainingBallScript.eServeOnOff.serveOn : trainingBallScript.eServeOnOff.serveOff);
        t.scoreFind(byPlayer ? trainingBallScript.eScoreEnum.scorePlayer : trainingBallScript.eScoreEnum.scoreAI);
        setup?.Invoke(t);
        userInput.instance.enabled = false;
        Ball.transform.position = from;
        Ball.rigidbody.isKinematic = false;
        Ball.rigidbody.useGravity = true;
        Ball.rigidbody.velocity = velocity;
        Do("wait " + seconds);
        // Raw scores, which equal the change because every call starts from 0-0.
        return (SM.GetPlayerScore(), SM.GetAIScore());
    }

    /// <summary>
    /// Static fault counters, which Launch sets back to 0.
    /// </summary>
    static int Faults(string side) => (int)typeof(trainingBallScript).GetField("faultCount" + side, Any).GetValue(null);

    [Fact]
    public void TrainingBallJudgesServesOutsNetsAndBallsLeaving()
    {
        // Falling and heading toward higher z, from the player's side toward the AI.
        Vector3 down = new Vector3(0, -3, 10);
        // The player's serve from the left (x -1) must land in the right box, from the right in the left one.
        Assert.Equal((0, 0), Judge(new Vector3(2, 0.5f, 10), down, true, true));
        Assert.Equal((0, 1), (Faults("Player"), BallGenerator.serveCount));
        Assert.Equal(19.5f, ((Vector3)typeof(AIController).GetField("hitPositionAI", Any).GetValue(AIController.instance)).z);   // the AI goes
        // Moving the serve point to x 1 makes x -2 the correct box.
        Assert.Equal((0, 0), Judge(new Vector3(-2, 0.5f, 10), down, true, true, t => BallGenerator.instance.generationPointPosition.x = 1));
        Assert.Equal(1, BallGenerator.serveCount);
        int mark = Mark;
        // A landing at x -2 from the left point is a fault.
        Assert.Equal((0, 0), Judge(new Vector3(-2, 0.5f, 10), down, true, true));   // a fault: pop-up, served again
        Assert.Equal(1, Faults("Player"));
        Assert.True(WaitFor(() => ToServe), Out);
        Assert.Contains("screen: FaultScreenPopUp", Since(mark));
        // The second ball is thrown by hand without relaunching, so the fault count of 1 carries
        // over into a double fault.
        Ball.transform.position = new Vector3(2, 0.5f, 14);
        Ball.rigidbody.isKinematic = false;
        Ball.rigidbody.velocity = down;
        Do("wait 1");                                                         // the second: the AI's point
        Assert.Equal(15, SM.GetAIScore());

        // The AI's serve from x 1 must land in the player's left box (x -4.25..0, z 1.5..6.5).
        Vector3 up = new Vector3(0, -3, -10);
        // With the AI serving from x 1 toward the player, a landing at x -2 is in and one at x 2
        // is a fault.
        Assert.Equal((0, 0), Judge(new Vector3(-2, 0.5f, 5), up, true, false, t => BallGenerator.instance.aiServePosition.x = 1));
        Assert.Equal((0, 1), (Faults("AI"), BallGenerator.aiserveCount));
        Assert.Equal((0, 0), Judge(new Vector3(2, 0.5f, 5), up, true, false, t => BallGenerator.instance.aiServePosition.x = 1));
        Assert.Equal(1, Faults("AI"));

        // Out beyond the side lines: the other side's point.
        Assert.Equal((0, 15), Judge(new Vector3(4.6f, 0.5f, 14), down, false, true));
        Assert.Equal((15, 0), Judge(new Vector3(-4.6f, 0.5f, 4), up, false, false));
        // Into the net: the point goes against the side the ball rests on.
        Assert.Equal((0, 15), Judge(new Vector3(0, 0.5f, 6.5f), new Vector3(0, 0, 20), false, true, null, 0.7f));
        Assert.True(TB.collisionflag && Ball.transform.position.z <= 8f);
        Assert.Equal((15, 0), Judge(new Vector3(0, 0.5f, 9.5f), new Vector3(0, 0, -20), false, false, null, 0.7f));
        Assert.True(TB.collisionflag && Ball.transform.position.z > 8f);
        // Leaving the court: the hitter's point if the ball had landed in the other half.
        Assert.Equal((0, 15), Judge(new Vector3(0, 1, -9.8f), new Vector3(0, 0, -10), false, false, t => t.ballPositionDropAI = new Vector3(1, 0.2f, 3)));
        Assert.Equal((15, 0), Judge(new Vector3(0, 1, -9.8f), new Vector3(0, 0, -10), false, false, t => t.ballPositionDropAI = new Vector3(1, 0.2f, 9)));
        Assert.Equal((15, 0), Judge(new Vector3(0, 2, 24.8f), new Vector3(0, 0, 10), false, true, t => t.ballPositionDropPlayer = new Vector3(1, 0.2f, 15)));
    }

    [Fact]
    public void AIChoosesByWeightAndTires()
    {
        Match(1);
        AIController ai = AIController.instance;
        MethodInfo choose = typeof(AIController).GetMethod("Choose", Any);
        int Choose(params float[] w) => (int)choose.Invoke(ai, new object[] { w });
        UnityEngine.Random.seed = 7;
        // Weights 1 and 3 should pick index 0 about a quarter of the time, roughly 1000 of 4000,
        // with 880 to 1120 allowed.
        Assert.InRange(Enumerable.Range(0, 4000).Count(_ => Choose(1, 3) == 0), 880, 1120);   // a quarter
        // Zero weights are never chosen, and an empty list gives -1.
        Assert.Equal(2, Choose(0, 0, 2));
        Assert.Equal(-1, Choose());

        ai.AIStamina = 100; ai.pointStamina = 60;
        ai.calculateRemainingPointStamina();                                  // 1% of the way to the point's stamina
        // Worked out: 100 − (100 − 60)/100 = 99.6.
        Assert.Equal(99.6f, ai.pointStamina, 3);
        ai.pointStamina = 0;
        ai.calculateRemainingPointStamina();                                  // spent: raised to 10 first
        // 99.6 − (99.6 − 10)/100 = 99.6 − 0.896 = 98.704.
        Assert.Equal(99.6f - (99.6f - 10f) / 100f, ai.AIStamina, 3);
        ai.CalculateRemainingStaminaSet();
        Assert.Equal(90f, ai.pointStamina);                                   // Ray's own stamina

        // Queues one hit point 4 m in front of the AI, reached in 1 second, then moves the AI
        // toward a ball dropping at x dropX, z 15.
        void Run(float stamina, float dropX)
        {
            ai.pointStamina = stamina;
            ai.selectedhitPos.Add(ai.transform.position + new Vector3(0, 0, -4));
            ai.selectedhitTime.Add(1f);
            ai.aimovementBall(new Vector3(dropX, 0.2f, 15));
        }
        // The private movement mode, compared by its name.
        string Move() => typeof(AIController).GetField("aiTranslate", Any).GetValue(ai).ToString();
        Run(100, 0);                                                          // 100/5 >= 16: full speed, 4 m cost 4*60/100
        Assert.Equal(("inside", 4f, 97.6f), (Move(), MathF.Round(ai.appliedAISpeed, 2), MathF.Round(ai.pointStamina, 2)));
        Run(50, 0);                                                           // tired: half speed, slowing down
        Assert.Equal(("missinside", 2f, 47.6f), (Move(), MathF.Round(ai.appliedAISpeed, 2), MathF.Round(ai.pointStamina, 2)));
        Run(100, 6);                                                          // a ball landing out is not chased
        Assert.Equal(("outside", 0.5f), (Move(), ai.appliedAISpeed));
    }
}
