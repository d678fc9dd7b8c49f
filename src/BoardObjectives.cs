/*
 * The goals of a board: five token goals, the special token, the butterfly and the gem. Start
 * readies them as play begins; it comes with the level issue (8).
 */
using System;

[Serializable]
public class BoardObjectives {
    public BoardObjective Token1 = new BoardObjective();
    public BoardObjective Token2 = new BoardObjective();
    public BoardObjective Token3 = new BoardObjective();
    public BoardObjective Token4 = new BoardObjective();
    public BoardObjective Token5 = new BoardObjective();
    public BoardObjective SpecialToken1 = new BoardObjective();
    public BoardObjective Butterfly = new BoardObjective();
    public BoardObjective Gem = new BoardObjective();

    public void Start() {
        throw new NotImplementedException();
    }
}
