/*
 * Turns a board into a JSON level file and back. The constructor snapshots a Board's info,
 * configuration, objectives and visible tabs, and Save writes that snapshot under the persistent
 * levels folder. Load reads that folder in the editor, or a built-in resource otherwise, and
 * copies the saved settings onto the shared Board.board. It then calls FinishLoading, which
 * returns the old tabs to the pool, spawns a fresh grid and replays each saved tab onto it.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using PathologicalGames;
using UnityEngine;

public class BoardSaveLoad
{
    public List<BoardTabSave> BoardTabs;
    public BoardConfiguration Configuration;
    public BoardInfo Info;
    /// <summary>
    /// These are serialized under their field names, so renaming Objetives changes the JSON key
    /// that existing level files use.
    /// </summary>
    public BoardObjectives Objetives;

    public BoardSaveLoad()
    {
    }

    /// <summary>
    /// Hidden tabs are not stored, so on load they come back as freshly initialised tabs.
    /// </summary>
    public BoardSaveLoad(Board _board)
    {
        Info = _board.Info;
        Configuration = _board.Configuration;
        Objetives = _board.Objectives;

        BoardTabs = new List<BoardTabSave>();

        BoardTab tab;
        var columns = _board.Tabs.GetLength(0);
        var rows = _board.Tabs.GetLength(1);
        for (var i = 0; i < columns; i++)
            for (var j = 0; j < rows; j++)
            {
                tab = _board.Tabs[i, j];
                if (tab.Visible)
                    BoardTabs.Add(new BoardTabSave(tab));
            }
    }

    public void Save()
    {
        // Level 7 writes levels/7.txt and replaces any earlier save. The levels folder must
        // already exist, and EditorSaveLevel creates it when it opens.
        var path = Application.persistentDataPath + "/levels/" + Info.Level + ".txt";

        var jsonString = JsonConvert.SerializeObject(this);
        var bytes = Encoding.UTF8.GetBytes(jsonString);
        File.WriteAllBytes(path, bytes);
    }

    public static bool Load(int _level)
    {
        string path;
        if (Board.board.EditorMode || BoardEditor.Running)
            path = Application.persistentDataPath + "/levels/" + _level + ".txt";
        else
            path = "Levels/" + _level;

        byte[] bytes;
        if (Board.board.EditorMode || BoardEditor.Running)
        {
            // A missing file or resource returns false and leaves the board untouched.
            if (!File.Exists(path))
                return false;
            bytes = File.ReadAllBytes(path);
        }
        else
        {
            var resource = Resources.Load(path, typeof(TextAsset)) as TextAsset;
            bytes = resource != null ? resource.bytes : null;
        }

        if (bytes != null)
        {
            var content = Encoding.UTF8.GetString(bytes, 0, bytes.Length);

            var save = JsonConvert.DeserializeObject<BoardSaveLoad>(content);
            Board.board.Info = save.Info;
            Board.board.Configuration = save.Configuration;
            Board.board.Objectives = save.Objetives;

            save.FinishLoading();

            if (BoardEditor.Running && Board.board.Editor)
                Board.board.Editor.LoadAvailableTokens();

            return true;
        }

        return false;
    }

    public void FinishLoading()
    {
        // Tabs is null before the first load. Otherwise each token and each tab goes back to the
        // pool before the new grid is built.
        if (Board.board.Tabs != null)
        {
            BoardTab tab;
            var columns = Board.board.Tabs.GetLength(0);
            var rows = Board.board.Tabs.GetLength(1);
            for (var i = 0; i < columns; i++)
                for (var j = 0; j < rows; j++)
                {
                    tab = Board.board.Tabs[i, j];
                    if (tab.Token)
                        PoolManager.Pools["BoardItems"].Despawn(tab.Token.transform);
                    PoolManager.Pools["BoardItems"].Despawn(tab.transform);
                }

            Board.board.Tabs = null;
        }

        Board.board.Tabs = new BoardTab[Info.TotalColunas, Info.TotalLinhas];
        // The first index runs over TotalColunas and the second over TotalLinhas, so with 9 and 8
        // this spawns 72 tabs.
        for (var i = 0; i <= Info.TotalColunas - 1; i++)
            for (var j = 0; j <= Info.TotalLinhas - 1; j++)
            {
                var tab = PoolManager.Pools["BoardItems"].Spawn("Tab").GetComponent<BoardTab>();
                tab.transform.parent = Board.board.transform;
                tab.Init(Board.board, i, j);
                Board.board.Tabs[i, j] = tab;
            }

        foreach (var tabSave in BoardTabs)
        {
            // A saved tab whose Coluna or Linha lies outside the new grid throws
            // IndexOutOfRangeException here.
            var tab = Board.board.Tabs[tabSave.Coluna, tabSave.Linha];
            tabSave.Load(tab);
        }

        Board.board.LoadBackground();
    }
}
