/*
 * The state of the puzzle board: stopped until the game starts, then playing.
 */
public enum BoardStatus {
    bsStopped,
    bsPlaying
}
