/*
 * Drives the level editor end to end. Each test gets a fresh data folder holding the sample level
 * as levels/2.txt, boots the game in editor mode and sends typed commands (click, hold, wait,
 * call, show, dialogs) through GameRun. The checks then read the statics the editor and board
 * expose, such as BoardEditor.instance and Board.board, or the files written under the folder.
 * Most tests first run Load2, because the editor opens on level 1, which has no file.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EditorTests
{
    // A 3x2 board with two visible tabs, two tokens and two goals: four blue, two gems.
    const string Level2 = "{\"BoardTabs\":[{\"Coluna\":0,\"Linha\":0},{\"Coluna\":2,\"Linha\":1}],\"Configuration\":{}," +
        "\"Info\":{\"Level\":2,\"TotalColunas\":3,\"TotalLinhas\":2,\"AvailableTokens\":[\"token_red\",\"token_blue\"]}," +
        "\"Objetives\":{\"Token2\":{\"Qtde\":4},\"Gem\":{\"Qtde\":2}}}";
    /// <summary>
    /// Opens the load dialog and picks slot 2, waiting 1 after each click. Tests put it before or
    /// after their own commands.
    /// </summary>
    static readonly string[] Load2 = { "click Editor/btLoad", "wait 1", "click Editor/dlgLoad/Buttons/2", "wait 1" };
    /// <summary>
    /// Each goal in the objectives dialog is a child under this prefix, named by its goal (Token2,
    /// Gem and so on).
    /// </summary>
    const string Goals = "Editor/dlgObjectives/";

    /// <summary>The editor opened on a data folder whose levels/ holds Level2 as 2.txt.</summary>
    static GameRun Editor(bool player = false)
    {
        string path = GameRun.NewDataFolder();
        // A first boot on the folder saves a player. The editor boot below then finds that player
        // on disk, and the play test relies on it.
        if (player)
        {
            new GameRun(path);
            Main.main.SaveData.playerList.Add(new Player("Ann"));
            Main.main.Save();
        }
        Directory.CreateDirectory(Path.Combine(path, "levels"));
        File.WriteAllText(Path.Combine(path, "levels", "2.txt"), Level2);
        // Booting a second time on the same folder is a restart, this time with the editor option.
        return new GameRun(path, "editor");
    }

    /// <summary>
    /// Gives the name of the sprite a tk2d object shows, which is how the tests read token and slot
    /// colours.
    /// </summary>
    static string Sprite(string path) => Host.Find(path).GetComponent<tk2dBaseSprite>().CurrentSprite.name;

    /// <summary>
    /// Gives the count held by the goal's entry in the open objectives dialog.
    /// </summary>
    static int Count(string goal) => Host.Find(Goals + goal).GetComponent<EditorBoardObjective>().Objective.Qtde;

    [Fact]
    public void EditorRunsOnAnEditorBoardThatReadsThePersistentLevels()
    {
        var game = Editor();
        Assert.True(BoardEditor.Running);
        Assert.Same(BoardEditor.instance, Board.board.Editor);
        Assert.True(Board.board.EditorMode);
        // Level 1 has no file in levels/, so the built-in board is not used: an empty 9x9 grid.
        Assert.Equal(9, Board.board.Tabs.GetLength(0));
        // Loading level 2 replaces the empty 9-wide grid with the 3-column board from 2.txt.
        game.Run("call BoardSaveLoad.Load 2");
        Assert.Equal(3, Board.board.Tabs.GetLength(0));
    }

    [Fact]
    public void ObjectivesShowTheirCountsAndStepWithPlusAndMinus()
    {
        var game = Editor();
        string shown = game.Run(Load2.Concat(new[] { "click Editor/btObjectives", "wait 1", "show " + Goals + "Token2" }).ToArray());
        Assert.Contains("Token2 active sprite=token_blue", shown);
        Assert.Contains("label active text=\"x 4\"", shown);
        // Traced from the file's count of 4: a plain plus gives 5, and a plus with LeftShift held
        // adds 10, giving 15.
        game.Run("click " + Goals + "Token2/btPlus", "hold LeftShift", "click " + Goals + "Token2/btPlus");
        Assert.Equal(15, Count("Token2"));
        // A plain minus after the release gives 14. Closing the dialog carries that value into
        // Board.board.Objectives.
        game.Run("release LeftShift", "click " + Goals + "Token2/btMinus", "click " + Goals + "btClose", "wait 1");
        Assert.Equal(14, Board.board.Objectives.Token2.Qtde);
        // Nothing listed after "dialogs:" means no dialog is still open.
        Assert.Contains("dialogs:  |", game.Run("dialogs"));
    }

    [Fact]
    public void MinusNeverGoesBelowZero()
    {
        var game = Editor();
        // Gem starts at 2, so a shift-minus of 10 would give -8, but the count stops at 0. A later
        // plain minus also leaves it at 0.
        game.Run(Load2.Concat(new[] { "click Editor/btObjectives", "wait 1", "hold LeftShift", "click " + Goals + "Gem/btMinus" }).ToArray());
        Assert.Equal(0, Count("Gem"));
        game.Run("release LeftShift", "click " + Goals + "Gem/btMinus");
        Assert.Equal(0, Count("Gem"));
    }

    [Fact]
    public void UnusedGoalsHideAndTheRestStackInOneColumn()
    {
        var game = Editor();
        game.Run(Load2.Concat(new[] { "click Editor/btObjectives", "wait 1" }).ToArray());
        string[] shown = { "Token1", "Token2", "Gem" };
        // A hidden goal has its scale set to zero and is not deactivated. Token1 counts as used
        // because it stands for the level's first available token.
        foreach (var goal in new[] { "Token1", "Token2", "Token3", "Token4", "Token5", "SpecialToken1", "Butterfly", "Gem" })
            Assert.Equal(shown.Contains(goal) ? Vector3.one : Vector3.zero, Host.Find(Goals + goal).transform.localScale);
        // The goals that show are stacked 37 apart, starting at -50 and going down in the order
        // Token1, Token2, Gem.
        Assert.Equal(new[] { -50f, -87f, -124f }, shown.Select(g => Host.Find(Goals + g).transform.localPosition.y));
        // A token goal at zero still shows its token, without a count.
        Assert.Equal("token_red", Sprite(Goals + "Token1"));
        Assert.Equal("", Host.Find(Goals + "Token1/label").GetComponent<TMPro.TextMeshPro>().text);
    }

    [Fact]
    public void SaveWritesTheBoardUnderTheChosenSlot()
    {
        var game = Editor();
        game.Run("click Editor/btSave", "wait 1");
        // The save dialog offers 150 slot buttons.
        Assert.Equal(150, Host.Find("Editor/dlgSave/Buttons").transform.childCount);
        game.Run("click Editor/dlgSave/Buttons/7", "wait 1");
        // Saving to slot 7 also sets the board's own level number to 7, and the file written as
        // 7.txt carries that number.
        Assert.Equal(7, Board.board.Info.Level);
        Assert.Contains("\"Level\":7", File.ReadAllText(Path.Combine(game.DataPath, "levels", "7.txt")));
        Assert.Contains("dialogs:  |", game.Run("dialogs"));
    }

    [Fact]
    public void SlotsAreBlueForAFileAndYellowForTheCurrentLevel()
    {
        var game = Editor();
        game.Run("click Editor/btSave", "wait 1");
        // Slot 1 is yellow because it is the current level. Slot 2 is blue because 2.txt exists.
        // Slot 3 has no file and stays white.
        Assert.Equal(new[] { "base_yellow", "base_blue", "base_white" }, new[] { "1", "2", "3" }.Select(n => Sprite("Editor/dlgSave/Buttons/" + n)));
        Assert.Equal(Vector3.one, Host.Find("Editor/dlgSave/Buttons/1").transform.lossyScale);
        // After saving to slot 3, slot 3 becomes the current level (yellow), and slot 2 keeps its
        // file colour.
        game.Run("click Editor/dlgSave/Buttons/3", "wait 1", "click Editor/btLoad", "wait 1");
        Assert.Equal(new[] { "base_blue", "base_yellow" }, new[] { "2", "3" }.Select(n => Sprite("Editor/dlgLoad/Buttons/" + n)));
        Assert.Equal(Vector3.one, Host.Find("Editor/dlgLoad/Buttons/3").transform.lossyScale);
    }

    [Fact]
    public void LoadTakesTheBoardAndItsTokensIntoTheEditor()
    {
        var game = Editor();
        game.Run(Load2);
        // Loading fills the editor's token palette from the level's two AvailableTokens. Palette
        // entries past those are deactivated.
        Assert.Equal(new[] { "token_red", "token_blue" }, new[] { "Token1", "Token2" }.Select(t => Sprite("Editor/Tokens/" + t)));
        Assert.False(Host.Find("Editor/Tokens/Token3").activeSelf);
        // Only the two tabs listed in BoardTabs come out visible.
        Assert.Equal(2, Board.board.Tabs.Cast<BoardTab>().Count(t => t.Visible));
        Assert.Contains("dialogs:  |", game.Run("dialogs"));
    }

    [Fact]
    public void ASavedBoardLoadsBackWithItsTabsAndObjectives()
    {
        var game = Editor();
        // Gem goes from 2 to 3 and is saved to slot 4. Loading slot 2 again puts it back to 2, so
        // the later load of slot 4 must be what brings back the 3.
        game.Run(Load2.Concat(new[] {"click Editor/btObjectives", "wait 1", "click " + Goals + "Gem/btPlus", "click " + Goals + "btClose",
            "wait 1", "click Editor/btSave", "wait 1", "click Editor/dlgSave/Buttons/4", "wait 1"}).Concat(Load2).ToArray());
        Assert.Equal(2, Board.board.Objectives.Gem.Qtde);
        game.Run("click Editor/btLoad", "wait 1", "click Editor/dlgLoad/Buttons/4", "wait 1");
        Assert.Equal(3, Board.board.Objectives.Gem.Qtde);
        Assert.Equal("token_blue", Board.board.Objectives.Token2.spriteID);
        // Tabs are indexed [column, row], since GetLength(0) gave the 3 columns. The file's tab at
        // column 2, row 1 is visible and its neighbour is not.
        Assert.True(Board.board.Tabs[2, 1].Visible && !Board.board.Tabs[1, 1].Visible);
    }

    [Fact]
    public void AMissingLevelLeavesTheBoardAsItWas()
    {
        var game = Editor();
        // There is no 3.txt, so this load changes nothing: the level number and the board width
        // stay those of level 2.
        game.Run(Load2.Concat(new[] { "call BoardSaveLoad.Load 3" }).ToArray());
        Assert.Equal(2, Board.board.Info.Level);
        Assert.Equal(3, Board.board.Tabs.GetLength(0));
    }

    [Fact]
    public void PlayTestsTheBoardAndComesBackToTheEditor()
    {
        var game = Editor(true);
        string shown = game.Run(Load2.Concat(new[] { "click Editor/btPlay", "wait 1" }).ToArray());
        // Playing from the editor sets the saved player's level to the board's level.
        Assert.Equal(2, Main.main.player.Level);
        Assert.Contains("Scene: level", shown);
        // Each of the two visible tabs is given a token when the level is played.
        Assert.Equal(2, Board.board.Tabs.Cast<BoardTab>().Count(t => t.Visible && t.Token != null));
        Assert.True(Host.Find("Level/btBackToEditor").activeSelf);
        Assert.Contains("Scene: editor", game.Run("wait 4", "click Level/btBackToEditor"));
    }
}
