/*
 * Tests the end sequence in the Game scene and the choice of ending in the Carrier scene. The
 * saved cInts flags decide which ending sprite is shown.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class EndingTests : Play
{
    [Fact]
    public void TheEndZoneSavesFadesToDarkThenTheEndingDeletesTheSaveFadesAndQuits()
    {
        // The player is placed at (44, 7) with carriers 0 to 4 done and carrier 5 not done, so the
        // bad ending is expected.
        Save(44, 7, 0, 1, 2, 3, 4);
        Start("Game", "1");
        // The save written while loading is deleted, so the check after 30 steps proves the end
        // zone wrote a new one.
        File.Delete(SavePath);
        Run("30");
        Assert.True(File.Exists(SavePath));
        Run("300");
        Assert.InRange(Find<SpriteRenderer>("Darkness").color.a, 0.1f, 0.9f);

        Run("200");
        Assert.False(Find<SpriteRenderer>("Good Ending").enabled);
        Assert.True(Find<SpriteRenderer>("Bad Ending").enabled);
        Assert.False(File.Exists(SavePath));

        Run("700");
        Assert.False(Loop.running);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TheGoodEndingShowsOnlyWhenAllSixCarriersAreDone(bool allDone)
    {
        // The false case leaves out carrier 4, so only five of the six flags are set.
        Save(0, 0, allDone ? new[] { 0, 1, 2, 3, 4, 5 } : new[] { 0, 1, 2, 3, 5 });
        Start("Carrier", "400");

        Assert.Equal(allDone, Find<SpriteRenderer>("Good Ending").enabled);
        Assert.Equal(!allDone, Find<SpriteRenderer>("Bad Ending").enabled);
        // The good ending's red channel is compared to 1 with precision 1, meaning one decimal
        // place.
        Assert.Equal(1, Find<SpriteRenderer>("Good Ending").color.r, 1);
    }
}
