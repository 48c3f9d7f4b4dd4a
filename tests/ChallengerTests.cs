/*
 * Plays a free build up to the tenth challenger, sets it as never beaten before, and wins its
 * match by giving the player twelve points straight through the scorer. It then checks that the
 * win screen shows, that the challenger is now defeated and that achievements 10 and 11 are each
 * sent once.
 */
using UnityEngine;
using Xunit;

using Stat = ChallengerStatus.challengerStatusData.challengerStat;

public class ChallengerTests : GameTest
{
    [Fact]
    public void BeatingTheLastChallengerTheFirstTimeWinsAndSendsAchievementsTenAndEleven()
    {
        Launch(eEXTERNAL_Build_Type.Free);
        ChallengerStatus.challengerStatusData[] data = ChallengerStatus.instance.challengerData;
        for (int i = 0; i < 9; i++)
            data[i].challengerstat = Stat.defeated;
        data[9].challengerstat = Stat.firstTimeWin;
        Do("click Play", "wait 1.5", "click Challenge10button", "wait 3");

        // Ceil(5 / 2) = 3 games of four points each.
        for (int point = 0; point < 12; point++)
            ScoreManager.instance.scoreCalculation(ScoreManager.eScorer.Player);
        string o = Do("wait 1");

        Assert.Contains("screen: WinScreen", o);
        Assert.Equal(Stat.defeated, data[9].challengerstat);
        // The trailing newline makes the pattern match a whole line, so a line for achievement 100
        // or 101 would not count as 10 or 11.
        Assert.Equal(1, Count(o, "platform: Send_Achievement 10\n"));
        Assert.Equal(1, Count(o, "platform: Send_Achievement 11\n"));
    }
}
