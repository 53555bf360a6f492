using System.IO;
using Xunit;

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
        status.cInted(3);
        SaveSystem.SaveData(status);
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

        Assert.DoesNotContain("Exception", log.ToString());
        Assert.Equal(2, Status.timePlayed);
        Assert.Equal(0, Status.jumps);
    }
}
