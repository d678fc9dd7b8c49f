/*
 * Drives the main menu through scripted commands and checks player creation, the player list, the
 * game-mode and option forms, quitting, the extras, the more-games link, publisher-dependent
 * layout and the Play path. Menu writes a save with comma-separated players and an active index,
 * or no save when the list is empty, then reopens it and waits through the boot sequence. Tests
 * send clicks, keys and typed text, and search the returned log for dialog lists, saves, URLs and
 * scenes. Helpers read component state by hierarchy path, and the shared command strings chain
 * several newline-separated steps.
 */
using DarkTonic.MasterAudio;
using I2.Loc;
using TMPro;
using UnityEngine;
using Xunit;

public class MainMenuTests
{
    /// <summary>
    /// Path prefixes and ready-made command sequences: Delete opens the delete prompt and answers
    /// yes, Saved is the log line written on each save, and Mode opens options and then the
    /// game-mode form.
    /// </summary>
    const string C = "MainMenu/formCreatePlayer/", P = "MainMenu/formPlayers/", CP = "click " + P,
        O = "Main/formOptions(Clone)/", CO = "click " + O, G = "Main/formGameMode(Clone)/", CG = "click " + G, E = "Main/formExtras(Clone)/", CE = "click " + E,
        More = "click MainMenu/MoreGames/frame/btMoreGames", Opt = "send MainMenu Options\nwait 1", Ext = "send MainMenu Extras\nwait 1",
        Delete = CP + "btDelete\nwait 1\nclick MainMenu/formDeletePlayer/btYes", Saved = "Time taken Save Dat",
        Boot = "wait 8\nmouse\nwait 4", Mode = Opt + ThenClickOptions + "btGameMode\nwait 1";

    // The menu on a save with these players, the one at active playing.
    static GameRun Menu(string players = "Ann", int active = 0, params string[] args)
    {
        // With players left empty no save is written, so the game boots with no player and asks
        // for one.
        string folder = GameRun.NewDataFolder();
        if (players != "")
        {
            // This first GameRun only prepares Main.main on the folder, so players can be added
            // and saved before the real run.
            new GameRun(folder);
            // Names are added in order, so a three-name list with active 1 makes the second name
            // the active player.
            foreach (string name in players.Split(',')) Main.main.SaveData.playerList.Add(new Player(name));
            Main.main.SaveData.ActivePlayerIndex = active;
            Main.main.Save();
        }
        var game = new GameRun(folder, args);
        // Boot waits, moves the mouse and waits again, so the title sequence has passed before a
        // test acts.
        game.Run(Boot);
        return game;
    }

    static T Part<T>(string path) => Host.Find(path).GetComponent<T>();
    static bool Active(string path) => Host.Find(path).activeSelf;
    /// <summary>
    /// The flag sprite name shows which language options last applied.
    /// </summary>
    static string Flag() => Part<SpriteRenderer>(O + "btLanguage/Flag").sprite.name;
    static int Selected(string path) => Part<tk2dUIToggleButtonGroup>(path).SelectedIndex;

    [Fact]
    public void CreatingAPlayerSavesItAndAsksItsGameMode()
    {
        var game = Menu("");
        // For a new player neither Cancel nor Escape dismisses the game-mode form; it stays on the
        // dialog list until Ok closes it.
        string shown = game.Run("type " + C + "edName Ann", "click " + C + "btOk", "wait 1", CG + "btCancel", "key Escape", "dialogs");
        Assert.Equal("Ann", Main.main.player.Name);
        Assert.Contains(Saved, shown);
        Assert.Contains("dialogs: formGameMode(Clone) |", shown);
        Assert.Contains("dialogs:  |", game.Run(CG + "btOk", "dialogs"));
    }

    [Fact]
    public void BlankAndTakenNamesShowTheirErrors()
    {
        // Sending the Ok handler directly, first with an empty name and then with the existing
        // player's name, shows each error in turn.
        const string Ok = "send MainMenu/formCreatePlayer btOk_OnReleaseUIItem\nshow MainMenu/formError/message";
        string shown = Menu().Run(Ok, "type " + C + "edName Ann", Ok);
        Assert.Contains("Please type a name", shown);
        Assert.Contains("There is already a player", shown);
        // Neither attempt adds a player.
        Assert.Single(Main.main.SaveData.playerList);
    }

    [Fact]
    public void PlayersListShowsTheSaveDeletesAndSwitches()
    {
        var game = Menu("Ann,Bob,Cid", 1);
        // The active index 1 is preselected when the list opens; the unused fourth slot has both
        // its renderer and collider off.
        game.Run("send MainMenu ChangePlayer", "wait 1");
        Assert.Equal("Cid", Part<TextMeshPro>(P + "Player3").text);
        Assert.False(Part<Renderer>(P + "Player4").enabled || Part<Collider>(P + "Player4").enabled);
        Assert.Equal(1, Selected(P + "listPlayers"));
        // Deleting the first player shifts the rest up, so the third name moves to slot 2 and slot
        // 3 is hidden.
        Assert.Contains("delete the player Ann?", game.Run(CP + "Player1", Delete, "show MainMenu/formDeletePlayer/text"));
        Assert.Equal("Cid", Part<TextMeshPro>(P + "Player2").text);
        Assert.False(Part<Renderer>(P + "Player3").enabled);
        Assert.Contains("Welcome, Cid!", game.Run(CP + "Player2", CP + "btOk", "wait 1", "show MainMenu/edWelcome"));
    }

    [Fact]
    public void NewStopsAtFourPlayersAndDeleteAtOne()
    {
        var game = Menu("Ann,Bob,Cid,Dan");
        // At four players btNew opens nothing, so the players form stays on top.
        Assert.Contains("dialogs: formPlayers |", game.Run("send MainMenu ChangePlayer", "wait 1", CP + "btNew", "wait 1", "dialogs"));
        // Three deletes bring four players down to one; at one player, btDelete opens no prompt.
        game.Run(Delete, Delete, Delete, "wait 1");
        Assert.Single(Main.main.SaveData.playerList);
        Assert.Contains("dialogs: formPlayers |", game.Run(CP + "btDelete", "wait 1", "dialogs"));
    }

    [Fact]
    public void DeletingTheActivePlayerSelectsTheFirstSlot()
    {
        var game = Menu("Ann,Bob", 1);
        // Deleting the active second player moves the selection to slot 0, and Ok makes the
        // remaining player active.
        game.Run("send MainMenu ChangePlayer", "wait 1", Delete);
        Assert.Equal(0, Selected(P + "listPlayers"));
        game.Run(CP + "btOk");
        Assert.Equal("Ann", Main.main.player.Name);
    }

    [Fact]
    public void GameModeOpensOnTheCurrentAndOkSaves()
    {
        var game = Menu();
        // The mode is set before the form opens, so the form must read the player's current mode.
        Main.main.player.GameMode = GameMode.gmPieceOfCake;
        game.Run(Mode);
        Assert.Equal((int)GameMode.gmPieceOfCake, Selected(G + "GameModeGroup"));
        // A mode toggle writes to the player at once; Ok then saves.
        game.Run(CG + "GameModeGroup/Timed");
        Assert.Equal(GameMode.gmTimed, Main.main.player.GameMode);
        Assert.Contains(Saved, game.Run(CG + "btOk"));
    }

    [Fact]
    public void GameModeCancelPutsTheOldModeBack()
    {
        // Cancel restores the untimed mode the player started with and returns to the options
        // form.
        string shown = Menu().Run(Mode, CG + "GameModeGroup/PieceOfCake", CG + "btCancel", "wait 1", "dialogs");
        Assert.Equal(GameMode.gmUntimed, Main.main.player.GameMode);
        Assert.Contains("dialogs: formOptions(Clone) |", shown);
    }

    /// <summary>
    /// Changes sets music to 0.3, toggles fullscreen, the custom cursor and help off, then picks
    /// French in the language panel and confirms.
    /// </summary>
    const string ThenClickOptions = "\n" + CO, Changes = "slide " + O + "MusicVolume 0.3" + ThenClickOptions + "cbFullScreen" + ThenClickOptions
        + "cbCustomCursor" + ThenClickOptions + "cbShowHelp" + ThenClickOptions + "btLanguage\nwait 1"
        + ThenClickOptions + "PanelLanguage/GroupLanguage/French" + ThenClickOptions + "PanelLanguage/btLanguageOk\nwait 1";

    [Fact]
    public void OptionsApplyAtOnceAndOkSavesThem()
    {
        var game = Menu();
        // Every change takes effect before Ok is pressed.
        game.Run("click MainMenu/formMenu/btOptions", "wait 1", Changes);
        Assert.Equal(0.3f, MasterAudio.PlaylistMasterVolume);
        Assert.False(Screen.fullScreen || Main.main.SaveData.CustomCursor || Main.main.player.ShowHelp);
        Assert.Equal("French", LocalizationManager.CurrentLanguage);
        Assert.Equal("flag_french", Flag());
        // Confirming a language also closes the language panel.
        Assert.False(Active(O + "PanelLanguage"));
        game.Run(CO + "btLanguage", "wait 1", CO + "PanelLanguage/GroupLanguage/Spanish", CO + "PanelLanguage/btLanguageOk", "wait 1");
        Assert.Equal("flag_spanish", Flag());
        Assert.Contains(Saved, game.Run(CO + "btOk"));
    }

    [Fact]
    public void OptionsCancelPutsEverySettingBack()
    {
        // After Cancel, each setting touched by Changes is back to its boot value.
        Menu().Run(Opt, Changes, CO + "btCancel");
        Assert.Equal(1f, MasterAudio.PlaylistMasterVolume);
        Assert.True(Screen.fullScreen && Main.main.SaveData.CustomCursor && Main.main.player.ShowHelp);
        Assert.Equal("English", Main.main.SaveData.GameLanguage);
    }

    [Fact]
    public void OptionsCreditsLoadsTheCredits()
    {
        Assert.Contains("Scene: credits", Menu().Run(Opt, CO + "btCredits", "wait 6"));
    }

    [Fact]
    public void EscapeAsksToQuitAndQuitEndsTheGame()
    {
        var game = Menu();
        // Escape while options are open leaves them as the only dialog.
        Assert.Contains("dialogs: formOptions(Clone) |", game.Run(Opt, "key Escape", "wait 1", "dialogs"));
        // With options closed, Escape opens the quit prompt, and No empties the dialog list again.
        string shown = game.Run("send MainMenu CloseDialog", "key Escape", "wait 1", "dialogs", "click Main/formQuitGame(Clone)/btNo", "wait 1", "dialogs");
        Assert.Contains("dialogs: formQuitGame(Clone) |", shown);
        Assert.Contains("dialogs:  |", shown);
        game.Run("send MainMenu Quit", "wait 1", "click Main/formQuitGame(Clone)/btYes");
        // Yes only requests a quit from the engine.
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void ExtrasOpenTheirPagesAndCredits()
    {
        // Each extras button logs an OpenURL line, Close empties the dialog list, and Credits
        // loads the credits scene.
        string shown = Menu().Run(Ext, CE + "btPrivacy", CE + "btMoreGames",
            CE + "btClose", "wait 1", "dialogs", Ext, CE + "btCredits", "wait 6");
        Assert.Contains("placeholderstudio.example/privacy/", shown);
        Assert.Contains("OpenURL: http://www.placeholderstudio.example\n", shown);
        Assert.Contains("dialogs:  |", shown);
        Assert.Contains("Scene: credits", shown);
    }

    [Fact]
    public void ExtrasAndLayoutFollowThePublisher()
    {
        // The publisher and mobile arguments switch to the mobile interface and change which pages
        // the extras buttons open.
        string shown = Menu("Ann", 0, "--publisher", "AmazonAndroidFull", "--mobile")
            .Run(Ext, CE + "btFacebook", CE + "btRate", CE + "btMoreGames");
        Assert.True(Active("MainMenu/interfaceBaseMobile") && !Active("MainMenu/interfaceBase"));
        Assert.Contains("com/placeholderstudio/\n", shown);
        Assert.Contains("?p=com.garden.game", shown);
        Assert.Contains("Placeholder%20Studio&node", shown);
        // Under another publisher the extras more-games button is hidden.
        Menu("Ann", 0, "--publisher", "Steam").Run(Ext);
        Assert.False(Active(E + "btMoreGames"));
    }

    [Fact]
    public void MoreGamesOpensThePublisherLinkAndLogsIt()
    {
        // The click is also logged as analytics with the button's name.
        string shown = Menu().Run(More);
        Assert.Contains("OpenURL: https://games.example/more/en", shown);
        Assert.Contains("Analytics: MoreGames {Game=btMoreGames}", shown);
    }

    [Fact]
    public void MoreGamesFollowsTheLanguageOfItsPortal()
    {
        // One portal's more-games link uses the language in its path; for a language it lacks, the
        // MoreGames panel is hidden.
        Assert.Contains("more/fr", Menu("Ann", 0, "--publisher", "BigFish", "--language", "French").Run(More));
        Menu("Ann", 0, "--publisher", "BigFish", "--language", "Dutch");
        Assert.False(Active("MainMenu/MoreGames"));
    }

    [Fact]
    public void PlaySavesFadesAndLoadsTheGarden()
    {
        var game = Menu();
        // Play saves first, shows the black fade, and a second later loads the loading screen
        // aimed at the garden.
        Assert.Contains(Saved, game.Run("click MainMenu/interfaceBase/btPlay"));
        Assert.True(Active("MainMenu/Black"));
        Assert.Contains("Scene: loadingscreen", game.Run("wait 1"));
        Assert.Equal("garden", Loading.LevelToLoad);
    }

    [Fact]
    public void RemoveAdsButtonShowsOnlyWhileLocked()
    {
        var game = Menu();
        Assert.True(Active("MainMenu/interfaceBase/btRemoveAds"));
        // Unlocking, saving and rebooting hides the remove-ads button.
        Main.main.SaveData.UnlockedGame = true;
        Main.main.Save();
        new GameRun(game.DataPath).Run(Boot);
        Assert.False(Active("MainMenu/interfaceBase/btRemoveAds"));
    }

    [Fact]
    public void CloseDialogAndKeysActOnTheNewest()
    {
        var game = Menu();
        // Extras is opened after Options, and CloseDialog closes only the newest, leaving options.
        Assert.Contains("dialogs: formOptions(Clone) |", game.Run("send MainMenu Options", Ext, "send MainMenu CloseDialog", "wait 1", "dialogs"));
        // Escape in the create-player form returns to the players list without creating anyone;
        // Return then confirms the typed name.
        string shown = game.Run("send MainMenu CloseDialog", "send MainMenu ChangePlayer", CP + "btNew", "wait 1", "type " + C + "edName Bob", "key Escape", "dialogs");
        Assert.Contains("dialogs: formPlayers |", shown);
        game.Run(CP + "btNew", "wait 1", "type " + C + "edName Bob", "key Return");
        Assert.Equal("Bob", Main.main.player.Name);
    }
}
