/*
 * A board cell as the level file keeps it: its column and row. Taking a cell's state and putting
 * it back onto a cell come with the level issue (8).
 */
using System;

[Serializable]
public class BoardTabSave {
    public int Coluna;
    public int Linha;

    public BoardTabSave() {
    }

    public BoardTabSave(BoardTab tab) {
        throw new NotImplementedException();
    }

    public void Load(BoardTab tab) {
        throw new NotImplementedException();
    }
}
