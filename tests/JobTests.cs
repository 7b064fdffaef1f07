// One test for each job of the game, played through the example's scenes and commands.
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test makes a new Host. Engine, Input and GUI state is static, so the Host constructor's
/// reset, the Title load that clears the object list, and the assembly attribute (which runs tests
/// one at a time) keep tests apart.
/// </summary>
public class JobTests
{
    internal static Host NewGame()
    {
        var host = new Host();
        // The click's frame builds Game at its end, and the host's extra frame starts every
        // script, so tests begin after all Starts have run.
        host.Run("click Start");
        return host;
    }

    /// A drag and a flick up the screen.
    internal static void Flick(Host host)
    {
        // A 200-pixel drag straight up the screen, with no sideways part.
        host.Run("down 640 100");
        host.Run("move 640 300");
        host.Run("up 640 300");
    }

    /// A flick, the given number of pins knocked, and the frames for the ball to pass.
    internal static void Throw(Host host, int pins)
    {
        Flick(host);
        host.Run("knock " + pins);
        host.Run("frame 3");
    }

    private static Rigidbody BallBody(Host host)
    {
        return host.Ball.GetComponent<Rigidbody>();
    }

    [Fact]
    public void TitleStartButtonLoadsGame()
    {
        var host = new Host();
        Assert.Equal("Title", host.Status());
        Assert.StartsWith("Game | round 10 throw 0 score 0", host.Run("click Start"));
    }

    [Fact]
    public void DragPlacesBallAtPinnedDepthAndPressStopsIt()
    {
        var host = NewGame();
        // The velocity is set by hand so the press can be seen to zero it.
        BallBody(host).velocity = new Vector3(0, 0, 5);
        host.Run("down 640 100");
        Assert.Equal(Vector3.zero, BallBody(host).velocity);
        host.Run("move 690 150");
        host.Run("move 740 200");
        // The offset from the drag's start: 100 pixels are 1 unit, height scale 0.4 above 0.7.
        var position = host.Ball.transform.position;
        // The drag moves 100 pixels right and up from its start: x becomes 1.0, and y becomes 0.7
        // + 1 * 0.4 = 1.1.
        Assert.Equal(1.0f, position.x, 3);
        Assert.Equal(1.1f, position.y, 3);
        Assert.Equal(0.0f, position.z);
    }

    [Fact]
    public void ReleaseThrowsWithFlickScaledByPower()
    {
        var host = NewGame();
        host.Run("down 640 100");
        host.Run("move 740 300");
        host.Run("up 740 300");
        // Flick (100 x 0.15, 200) pixels, screen y thrown as depth, x power 150, one 0.02 s step.
        var velocity = BallBody(host).velocity;
        // Traced: x is 100 * 0.15 * 150 * 0.02 = 45, z is 200 * 150 * 0.02 = 600, and y stays 0.
        Assert.Equal((45, 0, 600), (System.Math.Round(velocity.x, 3), velocity.y, System.Math.Round(velocity.z, 3)));
    }

    [Fact]
    public void DragAndThrowIgnoredWhileThrowLockHolds()
    {
        var host = NewGame();
        // Power falls by 1 per held frame (see the arrow-key test), so 140 frames take it from 150
        // to 10. The flick then gives z velocity 200 * 10 * 0.02 = 40.
        host.Run("key LeftArrow 140");
        Flick(host);
        Assert.Equal(40, BallBody(host).velocity.z, 3);
        var position = host.Ball.transform.position;
        host.Run("down 100 100");
        host.Run("move 300 600");
        host.Run("up 300 600");
        // A second drag during the throw moves nothing and keeps the throw's speed.
        Assert.Equal(position.x, host.Ball.transform.position.x);
        Assert.Equal(40, BallBody(host).velocity.z, 3);

        host.Run("frame 30");
        // After 30 frames the ball is back at its start, and a new 100-pixel drag moves it to x
        // 1.0 again.
        Assert.Equal(new Vector3(0, 0.7f, 0), host.Ball.transform.position);
        host.Run("down 640 360");
        host.Run("move 740 360");
        Assert.Equal(1.0f, host.Ball.transform.position.x, 3);
    }

    [Fact]
    public void SpecialShotUsesCreditAndEndsWithRound()
    {
        var host = NewGame();
        host.Run("key Space");
        Assert.True(host.DeathBlow.activeSelf);
        // The one credit is spent; the second press afterwards shows nothing.
        Assert.Equal(0, host.Parameter.DeathBlowCredit);
        Throw(host, 10);
        Assert.False(host.DeathBlow.activeSelf);

        host.Run("key Space");
        Assert.False(host.DeathBlow.activeSelf);
    }

    [Fact]
    public void ThrowsAreScoredAndTurnsMoveOn()
    {
        var host = NewGame();
        Throw(host, 7);
        // After 7 pins: round 10, one throw, score 7 and 3 pins standing. After the other 3, the
        // round advances, throws reset, and all 10 pins stand again.
        Assert.Equal((10, 1, 7, 3), (host.Parameter.GameRound, host.Parameter.throwCount, host.Parameter.UserScore, host.Spawner.GetStandPins()));
        Assert.Equal(new Vector3(0, 0.7f, 0), host.Ball.transform.position);
        Assert.Equal(Vector3.zero, BallBody(host).velocity);

        Throw(host, 3);
        Assert.Equal((11, 0, 10, 10), (host.Parameter.GameRound, host.Parameter.throwCount, host.Parameter.UserScore, host.Spawner.GetStandPins()));
        // A spare's bonus counts on the next round's first throw only.
        Throw(host, 4);
        // A score of 10 + 4 * 2 = 18: the 4 counts twice. The next 2 count once, giving 20.
        Assert.Equal(18, host.Parameter.UserScore);
        Throw(host, 2);
        Assert.Equal(20, host.Parameter.UserScore);
    }

    [Fact]
    public void MissionsRunInTurnAndAllDoneReturnsToTitle()
    {
        var host = NewGame();
        Assert.Equal("ピンを3本倒せ!!", host.MissionText.text);
        // Each throw of 10 completes the current mission, and after the third the game returns to
        // Title.
        Throw(host, 10);
        Assert.Equal("ピンを10本倒せ!!", host.MissionText.text);
        Throw(host, 10);
        Assert.Equal("ピンを30本倒せ!!", host.MissionText.text);
        Throw(host, 10);
        Assert.Equal("Title", host.Status());
    }

    [Fact]
    public void MissionWindowClosesAndNextMissionOpensIt()
    {
        var host = NewGame();
        host.Run("key Return");
        // Return hides the mission window.
        Assert.False(host.Viewer.activeSelf);
        // Two pins leave the first mission (three pins) running, so the window stays closed.
        Throw(host, 2);
        Assert.False(host.Viewer.activeSelf);
        // The third pin completes the first mission, and the next mission opens the window with
        // its text.
        Throw(host, 1);
        Assert.True(host.Viewer.activeSelf);
        Assert.Equal("ピンを10本倒せ!!", host.MissionText.text);
    }

    [Fact]
    public void OptionsPanelSetsHeightAndPowerAndCloses()
    {
        var host = NewGame();
        // The labels are those the panel drew in the frame of the key press.
        Assert.Contains("options shown [MoveHightPercentage :0.4; PlayerPower:150; Volume :0]", host.Run("key Escape"));
        // Slider 0 sets height and slider 1 sets power.
        host.Run("slider 0 0.8");
        host.Run("slider 1 300");
        Assert.Equal((0.8f, 300f), (host.Parameter.HeightScrollPercentage, host.Parameter.PlayerPower));
        Assert.Contains("options hidden", host.Run("click Close"));
        host.Run("key Escape");
        // Quit loads Title, so the status is the bare scene name.
        Assert.Equal("Title", host.Run("click Quit"));
    }

    [Fact]
    public void ArrowKeysTuneHeightWithinRangeAndPower()
    {
        var host = NewGame();
        // Height stops at 1.0 going up and at 0.0 going down, however long the key is held.
        host.Run("key UpArrow 70");
        Assert.Equal(1.0f, host.Parameter.HeightScrollPercentage);
        host.Run("key DownArrow 150");
        Assert.Equal(0.0f, host.Parameter.HeightScrollPercentage);
        host.Run("key RightArrow 5");
        host.Run("key LeftArrow 2");
        // 150 + 5 - 2 = 153, one step per frame held.
        Assert.Equal(153, host.Parameter.PlayerPower);
    }

    [Fact]
    public void HoldingWPushesPlaneForward()
    {
        var host = NewGame();
        host.Run("key W 3");
        // Three frames of W give z velocity 6, or 2 a frame. Engine moves bodies by their velocity
        // each frame, so z has grown.
        Assert.Equal(6, host.Plane.GetComponent<Rigidbody>().velocity.z, 3);
        Assert.True(host.Plane.transform.position.z > 0);
    }

    [Fact]
    public void GutterGuardSpreadsLeftAndRight()
    {
        var host = NewGame();
        // A width of 4 puts Left at -2 and Right at 2.
        Assert.EndsWith("Left -2.00 Right 2.00", host.Run("safe 4"));
    }
}
