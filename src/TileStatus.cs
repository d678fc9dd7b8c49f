/*
 * The state of a garden tile, saved with its pathway. Free is a tile nothing holds.
 */
public enum TileStatus
{
    Free
}
