/*
 * The goals of a board: five token goals, the special token, the butterfly and the gem. Start
 * readies them as play begins: nothing is collected yet.
 */
using System;

[Serializable]
public class BoardObjectives
{
    public BoardObjective Token1 = new BoardObjective();
    public BoardObjective Token2 = new BoardObjective();
    public BoardObjective Token3 = new BoardObjective();
    public BoardObjective Token4 = new BoardObjective();
    public BoardObjective Token5 = new BoardObjective();
    public BoardObjective SpecialToken1 = new BoardObjective();
    public BoardObjective Butterfly = new BoardObjective();
    public BoardObjective Gem = new BoardObjective();

    public void Start()
    {
        foreach (var objective in All())
            objective.QtdeCompleted = 0;
    }

    public BoardObjective[] All()
    {
        return new[] { Token1, Token2, Token3, Token4, Token5, SpecialToken1, Butterfly, Gem };
    }
}
