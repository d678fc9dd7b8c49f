/*
 * The language a build is set to in Config. AutoDetect lets the player's saved choice or the
 * system language decide; each other value names an I2 language column.
 */
public enum GameLanguage
{
    AutoDetect,
    English,
    French,
    German,
    Portuguese,
    Spanish,
    Italian,
    Dutch
}
