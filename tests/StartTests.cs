/*
 * Tests for game start-up and its shared helpers, driven through GameRun, which starts the game on
 * a data folder and feeds it scripted commands that return a text report of what was shown. The
 * tests cover the loading screen, the main menu, saving and loading, moving an old JSON save to
 * BSON, and the publisher switch. They also check the modal dialog stack, the UI block countdown,
 * and version and date text. Several tests read the result through the static Main.main and
 * GameUtils after a new GameRun, so each check depends on the run made just before it.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

public class StartTests
{
    /// <summary>
    /// Eight seconds matches the 2 + 6 seconds the first test waits, which is long enough for the
    /// loading screen to get to its click prompt.
    /// </summary>
    const string ToMenu = "wait 8";

    [Fact]
    public void EmptyFolderBootsToMainMenuAndAsksForAPlayer()
    {
        var game = new GameRun();
        // The main menu must not load by itself. It waits for the click that the next Run sends.
        string loading = game.Run("wait 2", "show LoadingScreen/labelHint", "wait 6", "show LoadingScreen");
        Assert.Contains("No Previous Game Found", game.Output);
        Assert.Contains("labelHint active text=\"Tip: ", loading);
        Assert.Contains("size=(300.0, 48.0)", loading);
        Assert.Contains("Sound: sfx_bat", loading);
        Assert.Contains("labelLoading active text=\"Click to continue", loading);
        Assert.DoesNotContain("Scene: mainmenu", loading);
        string shown = game.Run("mouse", "wait 4", "dialogs");
        Assert.Contains("Scene: mainmenu", shown);
        Assert.Contains("dialogs: formCreatePlayer", shown);
    }

    /// <summary>
    /// Makes Bob the active player through index 1, saves, and returns the folder so a new GameRun
    /// can load the save from it.
    /// </summary>
    static string SaveTwoPlayers()
    {
        var game = new GameRun();
        Main.main.SaveData.playerList.Add(new Player("Ann"));
        Main.main.SaveData.playerList.Add(new Player("Bob"));
        Main.main.SaveData.ActivePlayerIndex = 1;
        Main.main.SaveData.MusicVolume = 0.25f;
        Main.main.player.Garden3.CompletedPercentage = 42;
        Main.main.Save();
        return game.DataPath;
    }

    [Fact]
    public void WelcomeNamesTheActivePlayerOfTheSave()
    {
        var game = new GameRun(SaveTwoPlayers());
        string shown = game.Run(ToMenu, "mouse", "wait 4", "show MainMenu/edWelcome", "dialogs");
        Assert.Contains("text=\"Welcome, Bob", shown);
        // An empty dialog list shows that a save with players skips the create-player form the
        // empty-folder boot opens.
        Assert.Contains("dialogs:  |", shown);
    }

    [Fact]
    public void SaveIsBsonAndLoadsBackPlayersSettingsAndGardens()
    {
        string folder = SaveTwoPlayers();
        byte[] bytes = File.ReadAllBytes(Path.Combine(folder, "save.dat"));
        // A BSON document starts with its total byte length as a 32-bit integer, so the first four
        // bytes must equal the file size.
        Assert.Equal(bytes.Length, BitConverter.ToInt32(bytes, 0));
        new GameRun(folder);
        Assert.Equal(new[] { "Ann", "Bob" }, Main.main.SaveData.playerList.ConvertAll(p => p.Name));
        Assert.Equal("Bob", Main.main.player.Name);
        Assert.Equal(0.25f, Main.main.SaveData.MusicVolume);
        Assert.Equal(42, Main.main.player.Garden3.CompletedPercentage);
    }

    [Fact]
    public void LegacyJsonSaveIsMigratedToBson()
    {
        string folder = GameRun.NewDataFolder();
        var old = new SaveData();
        old.playerList.Add(new Player("Cid"));
        old.SfxVolume = 0.5f;
        File.WriteAllText(Path.Combine(folder, "save.sav"), JsonConvert.SerializeObject(old));
        new GameRun(folder);
        Assert.Equal("Cid", Main.main.player.Name);
        Assert.Equal(0.5f, Main.main.SaveData.SfxVolume);
        Assert.False(File.Exists(Path.Combine(folder, "save.sav")));
        Assert.True(File.Exists(Path.Combine(folder, "save.dat")));
        // An old save with no players still keeps its settings.
        folder = GameRun.NewDataFolder();
        File.WriteAllText(Path.Combine(folder, "save.sav"), JsonConvert.SerializeObject(new SaveData { SfxVolume = 0.25f }));
        new GameRun(folder);
        // The second start loads the save.dat written by the migration, so the settings must
        // survive a save that has no players.
        new GameRun(folder);
        Assert.Equal(0.25f, Main.main.SaveData.SfxVolume);
    }

    [Fact]
    public void GooglePublisherLoadsCrossPromotionInsteadOfMenu()
    {
        // The publisher argument sends the first click to the crosspromotion scene instead of the
        // menu.
        var game = new GameRun(GameRun.NewDataFolder(), "--publisher", "GoogleAndroidFree");
        string shown = game.Run(ToMenu, "mouse", "wait 2");
        Assert.Contains("Scene: crosspromotion", shown);
        Assert.DoesNotContain("Scene: mainmenu", shown);
    }

    /// <summary>The main menu once its opening block has run out and its dialogs are put away.</summary>
    static void QuietMenu()
    {
        new GameRun(GameRun.NewDataFolder(), "mainmenu");
        Engine.Run(6);
        GameUtils.CheckAndCloseModals();
    }

    [Fact]
    public void DialogStackKeepsOrderAndCloseRaisesOnClose()
    {
        QuietMenu();
        var a = new GameObject("a");
        var b = new GameObject("b");
        b.SetActive(false);
        int closed = 0;
        GameUtils.OnClose += () => closed++;
        GameUtils.ShowDialog(a);
        // The 1-second delay keeps b inactive until 1.1 s of engine time has passed. A dialog
        // stacked later ends up with a smaller z than the one below it.
        GameUtils.ShowDialog(b, 1f);
        Assert.Equal(new[] { a, b }, GameUtils.ModalDialogs);
        Assert.False(b.activeSelf);
        Engine.Run(1.1f);
        Assert.True(b.activeSelf);
        Assert.True(b.transform.position.z < a.transform.position.z);
        GameUtils.CloseDialog(a);
        Assert.Equal(new[] { b }, GameUtils.ModalDialogs);
        Assert.Equal(1, closed);
        // The step lets the Destroy take effect, so CheckAndCloseModals then has to empty a stack
        // holding a destroyed entry and still hide b.
        UnityEngine.Object.Destroy(a);
        Engine.Step();
        GameUtils.ShowDialog(a);
        GameUtils.CheckAndCloseModals();
        Assert.Empty(GameUtils.ModalDialogs);
        Assert.False(b.activeSelf);
        Assert.Equal(2, closed);
    }

    [Fact]
    public void UiBlockCountsDownPastZero()
    {
        QuietMenu();
        Main.main.SetBlockedUITickCount(1f);
        Engine.Run(0.5f);
        Assert.True(Main.main.BlockedUITickCount > 0);
        // After 2.1 s in total against a 1 s block, the count is at or below -1, so it keeps
        // falling past zero instead of stopping there.
        Engine.Run(1.6f);
        Assert.True(Main.main.BlockedUITickCount <= -1);
    }

    [Fact]
    public void VersionTextAndDates()
    {
        Assert.Equal("0.1 Beta", new GameVersion().GameVersionAsTextWithBetaLabel());
        Assert.Equal("1.2.3", new GameVersion { Major = 1, Minor = 2, Build = 3 }.GameVersionAsTextWithBetaLabel());
        var from = new GameDate(new DateTime(2024, 2, 27));
        var to = new GameDate(new DateTime(2024, 3, 1));
        // Feb 27 to Mar 1 in 2024 passes Feb 28 and Feb 29, giving 3 days.
        Assert.Equal(3, GameDate.DaysBetween(to, from));
        // A date with Year set to 0 gives -1 instead of a day count.
        Assert.Equal(-1, GameDate.DaysBetween(to, new GameDate(new DateTime(2024, 1, 1)) { Year = 0 }));
        Assert.Equal("Ago-5-2024", new GameDate(new DateTime(2024, 8, 5)).AsText());
        Assert.Equal("Out9", new GameDate(new DateTime(2024, 10, 9)).AsTextNoYear());
    }
}
