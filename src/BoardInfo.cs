/*
 * A board's level settings, saved in the level file: its number, its columns and rows, the token
 * sprites it deals, the gold it pays and its time limit in seconds.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class BoardInfo
{
    public int Level = 1;
    public int TotalColunas;
    public int TotalLinhas;
    public List<string> AvailableTokens = new List<string>();
    public int LevelGold;
    public int TimeLimit;
}
