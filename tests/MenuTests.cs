/*
 * Tests the intro story and the game-select menu. The story types its sentences, moves on by
 * itself, and Fire1 fades it out before the menu scene loads. In the menu,
 * ButtonSelector.selectedButton counts from the bottom: 0 is Quit, 1 is New Game and 2 is
 * Continue. Continue is only selectable when a save exists.
 */
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests : Play
{
    [Fact]
    public void StoryTypesAdvancesByItselfAndFire1SkipsToTheMenu()
    {
        Start("Intro", "10");
        TextMeshProUGUI text = Find<TextMeshProUGUI>("Story Text");
        string[] sentences = Object.FindObjectOfType<StoryDialogueManager>().sentences;
        // A non-empty, strict prefix of the first sentence shows the text is still being typed.
        Assert.InRange(text.text.Length, 1, sentences[0].Length - 1);
        Assert.StartsWith(text.text, sentences[0]);

        Run("200");
        Assert.Equal(sentences[1], text.text);

        Run("1 Fire1");
        // Fire1 turns the text black; after 125 more steps the menu scene is loaded.
        Assert.Equal(Color.black, text.color);
        Run("125");
        Assert.NotNull(Loop.Find("Button Selector"));
    }

    [Fact]
    public void UpDownMoveTheSelectionAndContinueLoadsTheGame()
    {
        Save(0, 0);
        Start("Game Select", "1");
        ButtonSelector selector = Object.FindObjectOfType<ButtonSelector>();
        Assert.True(Find<Button>("Continue").interactable);
        // With a save present, Continue (index 2) is selected first.
        Assert.Equal(2, selector.selectedButton);

        Run("1 DownArrow");
        Assert.Equal(1, selector.selectedButton);
        // The "Select" marker moves to the same height as the selected button.
        Assert.Equal(Loop.Find("New Game").transform.position.y, Loop.Find("Select").transform.position.y);

        Run("1", "1 UpArrow", "1", "1 Fire1", "1");
        Assert.NotNull(Loop.Find("Player"));
        Assert.True(File.Exists(SavePath));
    }

    [Fact]
    public void WithoutSaveTheSelectionPassesOverContinueAndQuitQuits()
    {
        Start("Game Select", "1");
        ButtonSelector selector = Object.FindObjectOfType<ButtonSelector>();
        Assert.False(Find<Button>("Continue").interactable);
        // Without a save, the selection starts on New Game (1), and UpArrow cannot move onto the
        // disabled Continue.
        Assert.Equal(1, selector.selectedButton);

        Run("1 UpArrow", "1");
        Assert.Equal(1, selector.selectedButton);

        Run("1 DownArrow", "1", "1 Fire1");
        // Index 0 is Quit, and choosing it stops the loop.
        Assert.False(Loop.running);
    }

    [Fact]
    public void TheSelectionStepsBackOffAButtonAtTheBottomThatIsNotInteractable()
    {
        Save(0, 0);
        Start("Game Select", "1");
        Find<Button>("Quit").interactable = false;

        // With Quit disabled, the second DownArrow leaves the selection on New Game (1).
        Run("1 DownArrow", "1", "1 DownArrow", "1");
        Assert.Equal(1, Object.FindObjectOfType<ButtonSelector>().selectedButton);

        Run("1 Fire1", "1");
        Assert.NotNull(Loop.Find("Player"));
    }

    [Fact]
    public void NewGameDeletesTheSaveAndLoadsAFreshGame()
    {
        // The save holds x=20 with carrier 0 done; New Game must delete it and restore the
        // defaults.
        Save(20, 0, 0);
        Start("Game Select", "1", "click New Game", "1");

        Assert.False(File.Exists(SavePath));
        Assert.Equal(0, Status.jumps);
        Assert.Equal(0, Player.transform.position.x);
        Assert.NotNull(Loop.Find("Carrier 0"));
    }
}
