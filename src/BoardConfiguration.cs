/*
 * A board's play configuration, saved in the level file next to its info and objectives: the
 * distance between two tabs, which the board lays its grid out by.
 */
using System;

[Serializable]
public class BoardConfiguration
{
    public float TabSize = 60f;
}
