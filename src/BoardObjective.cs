/*
 * One goal of a board: how many to collect (Qtde), how many are collected, the sprite it shows and
 * its icon in the level (not saved). Gold is the goal's reward on the results screen: one gold an
 * item to collect.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class BoardObjective
{
    public int Qtde;
    public int QtdeCompleted;
    public string spriteID = string.Empty;

    [JsonIgnore]
    [NonSerialized]
    public LevelObjective LevelObjective;

    public int Gold()
    {
        return Qtde;
    }
}
