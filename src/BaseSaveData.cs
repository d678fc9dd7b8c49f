/*
 * The saved game: the players and which one is active, the remove-ads state and counters, and the
 * settings (full screen, volumes, custom cursor, language). TemPlayer tells whether a name is
 * taken. Backup keeps the settings and the active player's ShowHelp as the options dialog opens,
 * and Restore puts them back and applies them again through Main. The backup is private, so it is
 * never written to the save.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class BaseSaveData
{
    public List<Player> playerList = new List<Player>();
    public int ActivePlayerIndex = 0;

    public bool UnlockedGame = false;
    public int ShowRemoveAdsCount = 0;
    public int ShowRemoveAdsCountToShow = 0;

    public bool FullScreen = true;
    public float MusicVolume = 1f;
    public float SfxVolume = 1f;
    public bool CustomCursor = true;
    public string GameLanguage = string.Empty;

    private bool backupFullScreen;
    private float backupMusicVolume;
    private float backupSfxVolume;
    private bool backupCustomCursor;
    private string backupGameLanguage;
    private bool backupShowHelp;

    /// <summary>
    /// True when a player with exactly this name is in the list.
    /// </summary>
    public bool TemPlayer(string name)
    {
        foreach (var p in playerList)
        {
            if (p.Name == name)
                return true;
        }
        return false;
    }

    public void Backup()
    {
        backupFullScreen = FullScreen;
        backupMusicVolume = MusicVolume;
        backupSfxVolume = SfxVolume;
        backupCustomCursor = CustomCursor;
        backupGameLanguage = GameLanguage;

        var player = ActivePlayer();
        backupShowHelp = player != null && player.ShowHelp;
    }

    /// <summary>
    /// Puts back what Backup kept, applies screen, volumes and cursor through Main and sets the
    /// localization language again when one was saved.
    /// </summary>
    public void Restore()
    {
        FullScreen = backupFullScreen;
        MusicVolume = backupMusicVolume;
        SfxVolume = backupSfxVolume;
        CustomCursor = backupCustomCursor;
        GameLanguage = backupGameLanguage ?? string.Empty;

        var player = ActivePlayer();
        if (player != null)
            player.ShowHelp = backupShowHelp;

        if (Main.main != null)
        {
            Main.main.SetFullScreen(FullScreen);
            Main.main.SetMusicVolume(MusicVolume);
            Main.main.SetSFXVolume(SfxVolume);
            Main.main.SetCustomCursor(CustomCursor);
        }

        if (GameLanguage != string.Empty && I2.Loc.LocalizationManager.CurrentLanguage != GameLanguage)
            I2.Loc.LocalizationManager.CurrentLanguage = GameLanguage;
    }

    private Player ActivePlayer()
    {
        if (ActivePlayerIndex < 0 || ActivePlayerIndex >= playerList.Count)
            return null;
        return playerList[ActivePlayerIndex];
    }
}
