/*
 * What a level's play has counted: seconds played, moves, the coins and gems won, the gems
 * collected for the level and the earth gems found.
 */
using System;

[Serializable]
public class BoardStatistics
{
    public float TimePlaying;
    public int Movements;
    public int RewardsCoin;
    public int RewardsGem;
    public int LevelGem;
    public int EarthGem;
}
