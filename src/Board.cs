/*
 * The puzzle board of a level (static board): its info, configuration, objectives and statistics,
 * the grid of tabs, editor mode and the editor, its camera, its status and the time since the
 * last move. StartBoard deals a token from the pool "BoardItems" onto each visible tab and starts
 * fresh statistics; StartGame sets it playing. While it plays with no dialog open, Update counts
 * the time played and the time since the last move; every frame it lets CoinBonus batch its coins.
 * Skip completes every objective and opens the results dialog.
 */
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

public class Board : MonoBehaviour
{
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
    /// <summary>
    /// Seconds since the last move; the board's moves set it back to zero.
    /// </summary>
    public float LastMovimentTickCount;

    private void Awake()
    {
        board = this;
    }

    private void Update()
    {
        if (Status == BoardStatus.bsPlaying && GameUtils.ModalDialogs.Count == 0)
        {
            Statistics.TimePlaying += Time.deltaTime;
            LastMovimentTickCount += Time.deltaTime;
        }
        CoinBonus.UpdateCoins();
    }

    /// <summary>
    /// Each visible tab without a token gets one, its sprite picked at random among the level's
    /// available tokens. A board that did not load (no tabs) deals nothing.
    /// </summary>
    public void StartBoard()
    {
        Statistics = new BoardStatistics();
        if (Tabs == null)
            return;
        foreach (var tab in Tabs)
        {
            if (!tab.Visible || tab.Token != null)
                continue;
            var token = PoolManager.Pools["BoardItems"].Spawn("Token", tab.transform.position, Quaternion.identity, tab.transform).GetComponent<Token>();
            token.GetComponent<tk2dSprite>().SetSprite(Info.AvailableTokens[Random.Range(0, Info.AvailableTokens.Count)]);
            tab.Token = token;
        }
    }

    public void StartGame()
    {
        Status = BoardStatus.bsPlaying;
        LastMovimentTickCount = 0f;
    }

    public bool isPlaying()
    {
        return Status == BoardStatus.bsPlaying;
    }

    /// <summary>
    /// Ends the level as completed: every objective reaches its count and the results open.
    /// </summary>
    public void Skip()
    {
        foreach (var objective in Objectives.All())
            objective.QtdeCompleted = objective.Qtde;
        Status = BoardStatus.bsStopped;
        GameUtils.ShowDialog(LevelInterface.instance.formLevelCompleted);
    }

    public void HideAllTokenStillVisible()
    {
        foreach (var token in Tokens())
        {
            if (token.gameObject.activeSelf)
                token.FadeInOutEffect.FadeOut();
        }
    }

    public void FadeIn()
    {
        foreach (var token in Tokens())
            token.FadeInOutEffect.FadeIn(true);
    }

    /// <summary>
    /// The board's background is its tabs: a visible tab shows the tab sprite, a hidden one none.
    /// </summary>
    public void LoadBackground()
    {
        foreach (var tab in Tabs)
            tab.GetComponent<tk2dSprite>().SetSprite(tab.Visible ? "tab" : string.Empty);
    }

    private List<Token> Tokens()
    {
        var tokens = new List<Token>();
        if (Tabs != null)
        {
            foreach (var tab in Tabs)
            {
                if (tab.Token != null)
                    tokens.Add(tab.Token);
            }
        }
        return tokens;
    }
}
