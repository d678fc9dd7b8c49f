/*
 * The level editor scene's controller (static instance). Running is true from the moment the
 * editor runs, and stays true through a test play, so boards come from the persistent levels
 * folder instead of the built-in levels. SaveOk writes the board, UpdateBoardObjectives gives the
 * token goals the sprites of the board's tokens, LoadAvailableTokens shows a loaded board's
 * tokens in the palette, and TestPlay plays the board as the player's level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BoardEditor : MonoBehaviour
{
    public static BoardEditor instance;
    public static bool Running = false;

    /// <summary>
    /// The palette: one sprite per token the board deals, the rest hidden.
    /// </summary>
    public tk2dSprite[] Tokens;

    private void Awake()
    {
        instance = this;
        Running = true;
    }

    private void Start()
    {
        // Opens on the board's level when it was saved, else on an empty grid of the board's size.
        if (!BoardSaveLoad.Load(Board.board.Info.Level))
        {
            new BoardSaveLoad { Info = Board.board.Info, BoardTabs = new List<BoardTabSave>() }.FinishLoading();
            LoadAvailableTokens();
        }
    }

    public void SaveOk()
    {
        new BoardSaveLoad(Board.board).Save();
        Debug.Log("Level saved: " + Board.board.Info.Level);
    }

    public void UpdateBoardObjectives()
    {
        var tokens = Board.board.Info.AvailableTokens;
        var objectives = Board.board.Objectives;
        var goals = new[] { objectives.Token1, objectives.Token2, objectives.Token3, objectives.Token4, objectives.Token5 };
        for (var i = 0; i < goals.Length; i++)
            goals[i].spriteID = i < tokens.Count ? tokens[i] : string.Empty;
    }

    public void LoadAvailableTokens()
    {
        var tokens = Board.board.Info.AvailableTokens;
        for (var i = 0; i < Tokens.Length; i++)
        {
            Tokens[i].gameObject.SetActive(i < tokens.Count);
            if (i < tokens.Count)
                Tokens[i].SetSprite(tokens[i]);
        }
    }

    public void TestPlay()
    {
        Main.main.player.Level = Board.board.Info.Level;
        SceneManager.LoadScene("level");
    }
}
