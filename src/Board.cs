/*
 * The puzzle board of a level (static board): its info, configuration, objectives and statistics,
 * the grid of tabs, editor mode and the editor, its camera, its status and the time since the
 * last move. Starting, playing, skipping and the board's looks come with the level issue (8).
 */
using System;
using UnityEngine;

public class Board : MonoBehaviour {
    public static Board board;

    public BoardInfo Info = new BoardInfo();
    public BoardConfiguration Configuration = new BoardConfiguration();
    public BoardObjectives Objectives = new BoardObjectives();
    public BoardStatistics Statistics = new BoardStatistics();

    public BoardTab[,] Tabs;

    public bool EditorMode;
    public BoardEditor Editor;
    public Camera BoardCamera;

    public BoardStatus Status = BoardStatus.bsStopped;
    public float LastMovimentTickCount;

    public void StartBoard() {
        throw new NotImplementedException();
    }

    public void StartGame() {
        throw new NotImplementedException();
    }

    public bool isPlaying() {
        throw new NotImplementedException();
    }

    public void Skip() {
        throw new NotImplementedException();
    }

    public void HideAllTokenStillVisible() {
        throw new NotImplementedException();
    }

    public void FadeIn() {
        throw new NotImplementedException();
    }

    public void LoadBackground() {
        throw new NotImplementedException();
    }
}
