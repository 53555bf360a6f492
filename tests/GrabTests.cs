/*
 * Tests the arm grabbers. A latched grab freezes the body and turns the arm gray, and Ungrab
 * undoes both. A grab that cannot latch ends after a timer. A hand pulled too far from the body
 * drops its grab.
 */
using UnityEngine;
using Xunit;

public class GrabTests : Play
{
    [Fact]
    public void GrabOnABlockLatchesAndFreezesAndUngrabLetsGo()
    {
        Start("Game", "1", "1 Ungrab", "1 Grab", "40");
        Grabber left = Find<Grabber>("Left Arm");

        Assert.Equal(RigidbodyConstraints2D.FreezeAll, Body.constraints);
        Assert.True(left.grabbing && left.grabFixedJoint.enabled);
        Assert.Equal(Color.gray, left.GetComponent<SpriteRenderer>().color);

        Run("1 Ungrab");
        Assert.Equal(RigidbodyConstraints2D.None, Body.constraints);
        Assert.False(left.grabbing || left.grabFixedJoint.enabled);
        Assert.Equal(Color.white, left.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void AGrabNotLatchedFlashesTheBodyAndLetsGoAfterTheTimer()
    {
        // At x=0.95 the left arm's grab does not latch, which the timer message checked below
        // confirms.
        Save(0.95f, 0);
        Start("Game", "1", "1 Ungrab", "1 Grab", "5");
        Grabber left = Find<Grabber>("Left Arm");
        Assert.True(left.grabbing);

        Run("60");
        Assert.Equal(Color.gray, Player.GetComponent<SpriteRenderer>().color);
        Run("200");
        Assert.False(left.grabbing);
        // The message can be found here because Play sends Console output to log.
        Assert.Contains("Grab Timer ended and still not latching", log.ToString());
    }

    [Fact]
    public void AHandTooFarFromTheBodyBreaksItsGrab()
    {
        Start("Game", "1", "10 Fire1", "60", "1 Grab", "40");
        Grabber left = Find<Grabber>("Left Arm");
        Assert.True(left.grabbing);

        // The hand is moved 3 units to the right; one step later its grab must be broken while the
        // right arm keeps holding.
        left.hand.transform.position += new Vector3(3, 0, 0);
        Run("1");

        Assert.False(left.grabbing);
        Assert.True(Find<Grabber>("Right Arm").grabbing);
    }
}
