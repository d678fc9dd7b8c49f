/*
 * A build's settings, set on Main in the first scene: the publisher it is made for, its language,
 * whether translation comes from outside the game, cheat mode and the iOS store ids of the free
 * and full editions.
 */
using System;

[Serializable]
public class Config
{
    public Publisher Publisher = Publisher.Default;
    public GameLanguage GameLanguage = GameLanguage.AutoDetect;
    public bool ExternalTranslation = false;
    public bool CheatMode = false;
    public string iOSAppIDFree = string.Empty;
    public string iOSAppIDFull = string.Empty;
}
