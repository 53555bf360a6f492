/*
 * Tests saving and loading GameStatus through SaveSystem and GameData.txt. It also covers how a
 * continued game restores its stats and hides finished carriers, the GameStatus singleton across
 * scene loads, and the pause menu's stats and volume slider. The volume is remembered in
 * PlayerPrefs.
 */
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class SaveTests : Play
{
    [Fact]
    public void SavedStatusLoadsBackFromGameDataUnderPersistentDataPath()
    {
        Start("Game", "1");
        GameStatus status = Status;
        status.jumps = 4;
        status.falls = 2;
        status.playerPosition = new float[] { 1, 2, 0 };
        // cInted(3) sets only flag 3, as the loaded array checked below shows.
        status.cInted(3);
        SaveSystem.SaveData(status);
        // The flags are cleared before loading, so the values checked below must come from the
        // file.
        status.cInts = new bool[6];

        GameData data = SaveSystem.LoadData(status);

        Assert.True(File.Exists(SavePath));
        Assert.Equal((4, 2), (data.jumps, data.falls));
        Assert.Equal(new float[] { 1, 2, 0 }, data.playerPosition);
        Assert.Equal(new[] { false, false, false, true, false, false }, data.cInts);
    }

    [Fact]
    public void NewGameWithoutSaveStartsCleanAndCountsTime()
    {
        Start("Game", "130");

        // Starting with no save file must not log any exception.
        Assert.DoesNotContain("Exception", log.ToString());
        Assert.Equal(2, Status.timePlayed);
        Assert.Equal(0, Status.jumps);
    }

    [Fact]
    public void ALaunchSavesTheStatsAndCancelTogglesThePauseMenuWithThem()
    {
        Start("Game", "1");
        Run(LaunchRight);
        // A single launch already writes jumps 1 and falls 0 to the save.
        Assert.Contains("\"jumps\":1,\"falls\":0", File.ReadAllText(SavePath));

        Run("1 Cancel");
        Assert.Equal("1 Jumps", Find<TextMeshProUGUI>("Jumps").text);
        Assert.Equal("0 Falls", Find<TextMeshProUGUI>("Falls").text);
        // A second Cancel closes the pause menu and removes it.
        Run("1", "1 Cancel");
        Assert.Null(Loop.Find("Pause Menu"));

        Run("200");
        // Quitting writes the current state, so the save now holds the player's landed x (starting
        // "10.") and the updated time. Dispose calls Quit again afterwards.
        Loop.Quit();
        Assert.Contains("\"playerPosition\":[10.", File.ReadAllText(SavePath));
        Assert.Contains("\"timePlayed\":4", File.ReadAllText(SavePath));
    }

    [Fact]
    public void ContinueRestoresTheSaveAndHidesCarriersAlreadyDone()
    {
        Save(20, 0, 0, 2);
        Start("Game", "1");

        // These are the fixed values that Save writes.
        Assert.Equal((3, 1, 50f), (Status.jumps, Status.falls, Status.timePlayed));
        Assert.Equal(20, Player.transform.position.x);
        // Carriers 0 and 2 are saved as done, so their objects are absent and carrier 1 remains.
        Assert.Null(Loop.Find("Carrier 0"));
        Assert.Null(Loop.Find("Carrier 2"));
        Assert.NotNull(Loop.Find("Carrier 1"));
        Assert.Equal(new[] { true, false, true, false, false, false }, Status.cInts);
    }

    [Fact]
    public void TheGameStatusSingletonKeepsOneAcrossSceneLoads()
    {
        Start("Game", "1");
        GameStatus status = Status;
        status.jumps = 7;

        // The scene is loaded again; GameStatus must still be the one original instance, with its
        // changed jumps value kept.
        SceneManager.LoadScene("Game");
        Run("2");

        Assert.Same(status, Assert.Single(Object.FindObjectsOfType<GameStatus>()));
        Assert.Equal(7, status.jumps);
    }

    [Fact]
    public void TheVolumeSliderSetsAndRemembersTheVolumeThatScalesTheWindByHeight()
    {
        Start("Game", "1", "1 Cancel", "1");
        Slider slider = Find<Slider>("Volume");
        // The slider starts at 0.75 when no volume has been stored.
        Assert.Equal(0.75f, slider.value);

        Run("slide Volume 0.3", "1");
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("volume"));
        float height = Player.transform.position.y;
        // The wind volume is (height + 1) / 10 × the slider value; for example, at height 0 with
        // 0.3 it is 0.03.
        Assert.Equal((height + 1) / 10 * 0.3f, Find<AudioSource>("Wind Sound").volume, 4);

        Loop.Quit();
        // After a restart the multiplier is read back as 0.3, which shows the value persisted.
        Start("Game", "1");
        Assert.Equal(0.3f, Find<IncreaseVolumeWithHeight>("Wind Sound").volumeMultiplayer);
    }
}
