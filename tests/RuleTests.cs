// The rules that the jobs rest on: strike bonuses, and how the pins are set up and counted.
using UnityEngine;
using Xunit;

/// <summary>
/// Plays a fresh game through the JobTests helpers and checks the round, score and pin counts that
/// result, covering strike bonuses and pin handling across throws and rounds.
/// </summary>
public class RuleTests
{
    [Fact]
    public void StrikeBonusCountsOnBothThrowsOfNextRound()
    {
        var host = JobTests.NewGame();
        JobTests.Throw(host, 10);
        Assert.Equal((11, 0, 10), (host.Parameter.GameRound, host.Parameter.throwCount, host.Parameter.UserScore));
        JobTests.Throw(host, 3);
        JobTests.Throw(host, 4);
        // The strike is worth 10 + 3 + 4 = 17, and the 3 and 4 add 7, giving 24.
        Assert.Equal((12, 24), (host.Parameter.GameRound, host.Parameter.UserScore));
    }

    [Fact]
    public void DoubleStrikeCountsNextFirstThrowThreeTimes()
    {
        var host = JobTests.NewGame();
        JobTests.Throw(host, 10);
        JobTests.Throw(host, 10);
        Assert.Equal(30, host.Parameter.UserScore);
        JobTests.Throw(host, 5);
        // The 5 counts as pins, as the first strike's second bonus and as the second strike's
        // first bonus: 30 + 15 = 45.
        Assert.Equal(45, host.Parameter.UserScore);
    }

    [Fact]
    public void PinsAreClearedBetweenThrowsRespawnedEachRoundAndCountedAcrossRounds()
    {
        var host = JobTests.NewGame();
        JobTests.Flick(host);
        host.Run("knock 4");
        var spot = host.Pins[9].transform.position;
        // A pin moved off its spot must be back there after the frame.
        host.Pins[9].transform.position = spot + new Vector3(0.1f, 0, 0);
        host.Run("frame 3");
        Assert.False(host.Pins[0].activeSelf);
        Assert.Equal(spot, host.Pins[9].transform.position);
        Assert.Equal((6, 4), (host.Spawner.GetStandPins(), host.Spawner.GetNowFramePinNum()));

        JobTests.Throw(host, 1);
        Assert.True(host.Pins[0].activeSelf);
        // A new round stands all ten pins again, but the pin count carries over: 4 + 1 = 5.
        Assert.Equal((10, 5), (host.Spawner.GetStandPins(), host.Spawner.GetNowFramePinNum()));
        JobTests.Throw(host, 2);
        Assert.Equal(7, host.Spawner.GetNowFramePinNum());
    }
}
