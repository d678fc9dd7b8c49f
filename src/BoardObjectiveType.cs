/*
 * Which of the board's objectives an editor widget shows.
 */
public enum BoardObjectiveType
{
    Token1,
    Token2,
    Token3,
    Token4,
    Token5,
    SpecialToken1,
    Butterfly,
    Gem
}
