/*
 * Tests carrier dialogue and the repeater, mostly by running the Game scene and reading the
 * on-screen text. A carrier's sentence is typed out gradually, and an Ungrab step moves on to the
 * next sentence. Finishing a carrier records it in GameStatus.cInts, and carrier 0 also opens the
 * door.
 */
using TMPro;
using UnityEngine;
using Xunit;

public class DialogueTests : Play
{
    [Fact]
    public void ACarriersZoneTypesItsSentencesUngrabAdvancesAndTheEndMarksItDone()
    {
        Start("Game", "1");
        Run(LaunchRight);
        Run("20");
        TextMeshProUGUI text = Find<TextMeshProUGUI>("Carrier 0 Text");
        string[] sentences = Find<DialogueManager>("Carrier 0 Dialogue").sentences;
        // The text must be a non-empty, strict prefix of the first sentence, which shows it is
        // still being typed.
        Assert.InRange(text.text.Length, 1, sentences[0].Length - 1);
        Assert.StartsWith(text.text, sentences[0]);

        Run("70");
        Assert.Equal(sentences[0], text.text);
        Run("1 Ungrab", "1");
        Assert.StartsWith(text.text, sentences[1]);
        Run("90");
        Assert.Equal(sentences[1], text.text);

        Run("110");
        // When the dialogue ends, the canvas is removed but the carrier's body stays.
        Assert.Null(Loop.Find("Carrier 0 Canvas"));
        Assert.NotNull(Loop.Find("Carrier 0 Body"));
        Assert.Contains("doneTalking=True", Shown("Carrier 0"));
        Assert.True(Status.cInts[0]);
        SwingingDoor door = Find<SwingingDoor>("Door");
        Assert.True(door.open);

        // If the door is closed by hand and more steps are run, it stays shut, so a finished
        // carrier does not open it a second time.
        door.CloseDoor();
        Run("150", "1 Ungrab");
        Assert.False(door.open);
    }

    [Fact]
    public void Carrier0PostOpensTheDoorAndCarrier1PostOnlyFinishesItsCarrier()
    {
        Start("Game", "1");

        // Post is called directly, with no dialogue played, to test its effect on its own.
        Find<DialogueManager>("Carrier 1 Dialogue").Post();
        Assert.True(Status.cInts[1]);
        Assert.False(Find<SwingingDoor>("Door").open);

        Find<DialogueManager>("Carrier 0 Dialogue").Post();
        Assert.True(Status.cInts[0]);
        Assert.True(Find<SwingingDoor>("Door").open);
    }

    [Fact]
    public void TheRepeaterSaysOneOfItsLinesWhenEntered()
    {
        // The player starts at x=28 instead of the default start position.
        Save(28, 3);
        Start("Game", "1");
        string[] lines = Find<DialogueRepeater>("Repeater").sentences;

        Run("130");
        TextMeshProUGUI text = Find<TextMeshProUGUI>("Repeater Text");
        Assert.Contains(text.text, lines);

        Run("1 Ungrab");
        // The player is moved out to x=20 and then back, so the zone is entered a second time.
        Player.transform.position = new Vector3(20, 0, 0);
        Run("1");
        Player.transform.position = new Vector3(28, 0, 0);
        Run("150");
        Assert.Contains(text.text, lines);
    }
}
