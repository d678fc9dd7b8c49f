/*
 * Which field of the current player a PlayerLabel shows.
 */
public enum PlayerLabelInfo
{
    Level,
    LevelFormatted,
    Score,
    Coin,
    Gem
}
