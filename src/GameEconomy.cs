/*
 * The game's clock and level curve. CurrentTime starts at the system clock and Main advances it
 * by the frame time, so build and removal timers run with the game. XPToLevelUp gives the XP that
 * takes a player from a level to the next: 100 at level 1, 100 more at each level after.
 */
using System;

public static class GameEconomy
{
    public static DateTime CurrentTime = DateTime.Now;

    public static int XPToLevelUp(int level)
    {
        if (level < 1)
            level = 1;
        return 100 * level;
    }
}
