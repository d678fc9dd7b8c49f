/*
 * The state of the puzzle board: stopped until the game starts, then playing until the level
 * ends.
 */
public enum BoardStatus
{
    bsStopped,
    bsPlaying
}
