/*
 * One pooled cell of the board: whether it is part of the board and the token on it. Init makes
 * it a fresh hidden cell at its column and row, the grid centred on the board, row 0 at the top.
 */
using UnityEngine;

public class BoardTab : MonoBehaviour
{
    public bool Visible;
    public Token Token;
    public int Coluna;
    public int Linha;

    public void Init(Board board, int coluna, int linha)
    {
        Coluna = coluna;
        Linha = linha;
        Visible = false;
        Token = null;
        name = "Tab" + coluna + "_" + linha;
        var size = board.Configuration.TabSize;
        transform.localPosition = new Vector3((coluna - (board.Info.TotalColunas - 1) / 2f) * size, ((board.Info.TotalLinhas - 1) / 2f - linha) * size, 0f);
    }
}
