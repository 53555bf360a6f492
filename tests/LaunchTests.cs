/*
 * Tests launching, aiming, flying and the moving platform. A Fire1 charge sets the launch power
 * and the arrow keys set the direction. Each launch updates GameStatus and writes the save file.
 * While the player is flying, the arrows spin it and Fold folds the arms.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LaunchTests : Play
{
    [Fact]
    public void ChargingDipsTheHeadAndReleaseLaunchesCountsAndSaves()
    {
        Start("Game", "1", "30 Fire1 RightArrow");
        // While charging, the head sits below the player's origin.
        Assert.True(Loop.Find("Head").transform.position.y < Player.transform.position.y);

        Run("30 Fire1", "1");

        // The two equal components of 7.07 make a 45° launch at a speed of about 10 (7.07 × √2 ≈
        // 10).
        Assert.Equal(7.07f, Body.velocity.x, 2);
        Assert.Equal(7.07f, Body.velocity.y, 2);
        Assert.Equal(1, Status.jumps);
        Assert.Contains("\"jumps\":1", File.ReadAllText(SavePath));
        Assert.Null(Loop.Find("Aim Slider"));
    }

    [Theory]
    [InlineData("30 Fire1", 0, 5)]
    [InlineData("30 Fire1 LeftArrow", -5, 0)]
    [InlineData("30 Fire1 RightArrow", 5, 0)]
    public void PowerAndDirectionComeFromTheTimeHeldStraightLeftAndRight(string hold, float x, float y)
    {
        Start("Game", "1", hold, "1");

        // The velocity is compared to three decimals, so a 30-step charge must give a speed of
        // exactly 5 along the expected axis.
        Assert.Equal(x, Body.velocity.x, 3);
        Assert.Equal(y, Body.velocity.y, 3);
    }

    [Fact]
    public void AFallIsCountedOnlyPastTheHalfUnitTolerance()
    {
        Start("Game", "1");
        Run(LaunchRight);
        Run("100");
        Run(LaunchRight);
        // Two launches from the default start count no fall.
        Assert.Equal(0, Status.falls);

        // Save writes falls as 1, so reaching 2 means this run counted exactly one new fall.
        Save(-11, 7.5f);
        Start("Game", "1");
        Run(LaunchRight);
        Run("200");
        Run(LaunchRight);
        Assert.Equal(2, Status.falls);
    }

    [Fact]
    public void AimSliderTurnsWithLeftRightAndFire1RunsItsMeterUpAndDown()
    {
        Start("Game", "1", "20 LeftArrow");
        // The slider's z angle is checked to one decimal after 20 LeftArrow steps.
        Assert.Equal(30, Loop.Find("Aim Slider").transform.eulerAngles.z, 1);

        Slider slider = Find<Slider>("Aim Slider");
        Run("15 Fire1");
        Assert.Equal(0.5f, slider.value, 2);
        Run("20 Fire1");
        // 15 steps gave 0.5, yet 35 steps stay below 0.95, so the meter has turned back down
        // instead of filling.
        Assert.InRange(slider.value, 0.6f, 0.95f);
    }

    [Fact]
    public void LeftRightSpinTheFlyingPlayerAndFoldFoldsTheArms()
    {
        Start("Game", "1", "20 Fire1", "1", "10 RightArrow Fold");

        Assert.True(Body.angularVelocity < 0);
        // An angle between 270 and 359.9 means the player turned clockwise, which matches the
        // negative angular velocity.
        Assert.InRange(Player.transform.eulerAngles.z, 270, 359.9f);
        HingeJoint2D arm = Find<HingeJoint2D>("Right Arm");
        Assert.Equal(60, arm.limits.min);
        Assert.True(arm.useMotor);
        // The right arm's collider is off while Fold is held and comes back on after one step
        // without it.
        Assert.False(Find<CircleCollider2D>("Right Arm").enabled);

        Run("1");
        Assert.True(Find<CircleCollider2D>("Right Arm").enabled);
    }

    [Fact]
    public void UpsideDownNearGroundTheFlyingPlayerFlipsUpright()
    {
        Start("Game", "1", "20 Fire1", "1");
        // The flying player is turned upside down by hand; one step later it must be back at 0.
        Player.transform.eulerAngles = new Vector3(0, 0, 180);

        Run("1");

        Assert.Equal(0, Player.transform.eulerAngles.z);
    }

    [Fact]
    public void StandingOnTheMovingPlatformThePlayerRidesWithIt()
    {
        // Starting at (-4.5, 0) puts the player on the platform. After 200 steps the player's y
        // must equal the platform's y plus 0.75, to one decimal.
        Save(-4.5f, 0);
        Start("Game", "200");

        Transform platform = Loop.Find("Platform").transform;
        Assert.True(platform.position.y > 0);
        Assert.Equal(platform.position.y + 0.75f, Player.transform.position.y, 1);
    }
}
