/*
 * Tests the camera zones and level objects: the platform, wind, door, fading and showing effects,
 * the popper flower, light and darkness, the F3 key overlay and mouse dragging.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class LevelTests : Play
{
    [Fact]
    public void CameraZonesHoldTheCameraOrHaveItFollowThePlayer()
    {
        Start("Game", "30");
        FollowPlayer follow = Object.FindObjectOfType<FollowPlayer>();
        Assert.False(follow.follow);
        // At the start the camera is held at (0, 1, -10).
        Assert.Equal(new Vector3(0, 1, -10), Camera.main.transform.position);

        Run(LaunchRight);
        Run("150");
        Run(LaunchRight);
        Run("150");
        // After two launches to the right the camera follows, staying within 0.5 of the player's
        // x.
        Assert.True(follow.follow);
        float x = Player.transform.position.x;
        Assert.InRange(Camera.main.transform.position.x, x - 0.5f, x + 0.5f);

        // Two launches back to the left return the camera to its held position.
        Run("30 Fire1 LeftArrow", "30 Fire1", "150", "30 Fire1 LeftArrow", "30 Fire1", "150");
        Assert.False(follow.follow);
        Assert.Equal(new Vector3(0, 1, -10), Camera.main.transform.position);
    }

    [Fact]
    public void OutOfViewTheCameraFollowsThePlayer()
    {
        // At x=40 the player starts outside the held view, so the camera must follow and centre
        // within 0.5 of it.
        Save(40, 0);
        Start("Game", "120");

        Assert.True(Object.FindObjectOfType<FollowPlayer>().follow);
        Assert.InRange(Camera.main.transform.position.x, 39.5f, 40.5f);
    }

    [Fact]
    public void PlatformMovesWindPushesAndSwingsAndTheDoorOpensForCarrierZero()
    {
        // Carrier 0 is saved as done, which is why the door is expected at 90° below.
        Save(33, 5, 0);
        Start("Game", "1");
        Transform platform = Loop.Find("Platform").transform;
        Assert.Equal(-0.75f, platform.position.y);

        Run("30");
        Assert.True(Body.velocity.x > 0);
        // An angle strictly between 91 and 179 shows the wind object has swung partway.
        Assert.InRange(Loop.Find("Wind").transform.eulerAngles.z, 91, 179);

        Run("170");
        Assert.True(platform.position.y > 0);
        Assert.Equal(90, Loop.Find("Door").transform.eulerAngles.z, 0);
    }

    [Fact]
    public void EffectsFadeShowPopPulseAndTheDarknessLifts()
    {
        Start("Game", "1");
        Assert.True(Find<SpriteRenderer>("Secret").enabled);
        SpriteRenderer fake = Find<SpriteRenderer>("Fake Block");
        SpriteRenderer hidden = Find<SpriteRenderer>("Hidden Ledge");
        float fakeAlpha = fake.color.a;
        float hiddenAlpha = hidden.color.a;

        Run(LaunchRight);
        Run("50");
        // Near the player, the fake block fades down and the hidden ledge fades up, each compared
        // to its own starting alpha.
        Assert.True(fake.color.a < fakeAlpha);
        Assert.True(hidden.color.a > hiddenAlpha);

        Run("100");
        Run(LaunchRight);
        Run("30");
        // Shown reads the popper flower's listed state; playerNear turns true once the player is
        // close and false after it moves on.
        Assert.Contains("playerNear=True", Shown("Popper Flower"));
        Run("60");
        Assert.Contains("playerNear=False", Shown("Popper Flower"));
        Assert.True(Find<Light>("Light").intensity > 1);
        Assert.True(Find<SpriteRenderer>("Darkness").color.a <= 0);
    }

    [Fact]
    public void F3ShowsTheKeyImagesAndEachLightsWhileHeld()
    {
        Start("Game", "1", "1 F3", "1 Fire1 Grab");
        Image z = Find<Image>("Key z");
        Assert.True(z.enabled);
        // The images for the held inputs are drawn at alpha 0.75, and the one not held at 0.25.
        Assert.Equal(0.75f, z.color.a);
        Assert.Equal(0.75f, Find<Image>("Key x").color.a);
        Assert.Equal(0.25f, Find<Image>("Key c").color.a);

        // A second F3 hides the images again.
        Run("1", "1 F3");
        Assert.False(z.enabled);
    }

    [Fact]
    public void HoldingMouse0OnTheDragObjectMovesItToTheMouse()
    {
        Start("Game", "1", "mouse 496 504", "1 Mouse0", "mouse 640 360", "1 Mouse0");

        Vector3 position = Loop.Find("Drag Me").transform.position;
        // Each coordinate is compared to two decimals.
        Assert.Equal(0, position.x, 2);
        Assert.Equal(1, position.y, 2);
        Assert.Equal(0, position.z, 2);
    }
}
