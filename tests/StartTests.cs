using System.IO;
using Xunit;

public class StartTests {
    [Fact]
    public void EmptyFolderBootsToMainMenuAndAsksForAPlayer() {
        var game = new GameRun();
        string shown = game.Run("wait 8", "mouse", "wait 4", "dialogs");
        Assert.Contains("No Previous Game Found", game.Output);
        Assert.Contains("Scene: mainmenu", shown);
        Assert.Contains("dialogs: formCreatePlayer", shown);
    }
}
