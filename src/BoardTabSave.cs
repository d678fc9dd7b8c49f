/*
 * A board cell as the level file keeps it: its column and row. Only visible cells are kept, so
 * putting one back onto a cell makes that cell visible.
 */
using System;

[Serializable]
public class BoardTabSave
{
    public int Coluna;
    public int Linha;

    public BoardTabSave()
    {
    }

    public BoardTabSave(BoardTab tab)
    {
        Coluna = tab.Coluna;
        Linha = tab.Linha;
    }

    public void Load(BoardTab tab)
    {
        tab.Visible = true;
    }
}
