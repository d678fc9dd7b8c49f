/*
 * A player's game mode. The first three values are the indexes of formGameMode's toggle group
 * (untimed, timed, piece of cake); the rest mark a mode not chosen.
 */
public enum GameMode
{
    gmUntimed = 0,
    gmTimed = 1,
    gmPieceOfCake = 2,
    nil,
    gmUndefined,
    gmStandart
}
