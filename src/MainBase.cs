/*
 * The base of Main, the object that lives through every scene. Awake keeps it across scene loads,
 * loads the save, builds the dialogs and applies the saved settings. It holds the build's Config,
 * its version (Version is the text with the beta label), the UGUI Canvas for Main's own dialogs,
 * and the UI block: BlockedUITickCount counts down by the frame time and keeps going below zero,
 * so above 0 means blocked and at most -1 means free for a good while. The settings setters store
 * into the save and apply at once through the screen, Master Audio and the cursor.
 */
using System;
using DarkTonic.MasterAudio;
using UnityEngine;

public class MainBase : MonoBehaviour
{
    [Header("Config")]
    public Config Config = new Config();
    public GameVersion GameVersion = new GameVersion();

    /// <summary>
    /// The running version as shown to the player, e.g. "0.1 Beta". Set again in Awake from
    /// GameVersion.
    /// </summary>
    public static string Version = new GameVersion().GameVersionAsTextWithBetaLabel();

    [Header("Interface")]
    public Canvas Canvas;
    public Texture2D CursorTexture;
    public Vector2 CursorHotSpot = Vector2.zero;

    [Header("Runtime")]
    public float BlockedUITickCount = 0f;

    /// <summary>
    /// The save data lives on Main; the base reaches it through the instance it is.
    /// </summary>
    protected BaseSaveData BaseData
    {
        get
        {
            var main = this as Main;
            return main != null ? main.SaveData : null;
        }
    }

    /// <summary>
    /// The player at SaveData.ActivePlayerIndex, or null when that index is outside the list.
    /// </summary>
    public Player player
    {
        get
        {
            var data = BaseData;
            if (data == null || data.playerList == null)
                return null;
            if (data.ActivePlayerIndex < 0 || data.ActivePlayerIndex >= data.playerList.Count)
                return null;
            return data.playerList[data.ActivePlayerIndex];
        }
    }

    public string SaveFolder
    {
        get { return Application.persistentDataPath; }
    }

    public virtual void Awake()
    {
        DontDestroyOnLoad(gameObject);
        Version = GameVersion.GameVersionAsTextWithBetaLabel();

        Load();
        LoadPrefabs();
        ApplySettings();
    }

    public virtual void Load()
    {
    }

    public virtual void Save()
    {
    }

    public virtual void LoadPrefabs()
    {
    }

    public virtual void Update()
    {
        // Left running below zero on purpose: callers tell "just ended" (0 to -1) from "free".
        BlockedUITickCount -= Time.deltaTime;
    }

    /// <summary>
    /// Blocks the UI for at least this many seconds; a longer block already running is kept.
    /// </summary>
    public void SetBlockedUITickCount(float seconds)
    {
        if (seconds > BlockedUITickCount)
            BlockedUITickCount = seconds;
    }

    public void ApplySettings()
    {
        var data = BaseData;
        if (data == null)
            return;
        SetFullScreen(data.FullScreen);
        SetMusicVolume(data.MusicVolume);
        SetSFXVolume(data.SfxVolume);
        SetCustomCursor(data.CustomCursor);
    }

    public void SetFullScreen(bool fullScreen)
    {
        if (BaseData != null)
            BaseData.FullScreen = fullScreen;
        Screen.fullScreen = fullScreen;
    }

    public void SetMusicVolume(float volume)
    {
        if (BaseData != null)
            BaseData.MusicVolume = volume;
        MasterAudio.PlaylistMasterVolume = volume;
    }

    public void SetSFXVolume(float volume)
    {
        if (BaseData != null)
            BaseData.SfxVolume = volume;
        MasterAudio.MasterVolumeLevel = volume;
    }

    public void SetCustomCursor(bool customCursor)
    {
        if (BaseData != null)
            BaseData.CustomCursor = customCursor;
        if (customCursor && CursorTexture != null)
            Cursor.SetCursor(CursorTexture, CursorHotSpot, CursorMode.Auto);
        else
            Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
    }

    /// <summary>
    /// Picks the language: the one saved, else the build's Config language unless AutoDetect,
    /// else the system's (English when the game has no such language). The choice is stored back
    /// into the save and made I2's current language.
    /// </summary>
    public void ConfiguraGameLanguage()
    {
        var data = BaseData;
        var language = data != null ? data.GameLanguage : string.Empty;

        if (string.IsNullOrEmpty(language))
        {
            if (Config.GameLanguage != GameLanguage.AutoDetect)
            {
                language = Config.GameLanguage.ToString();
            }
            else
            {
                GameLanguage system;
                if (Enum.TryParse(Application.systemLanguage.ToString(), out system) && system != GameLanguage.AutoDetect)
                    language = system.ToString();
                else
                    language = GameLanguage.English.ToString();
            }
        }

        if (data != null)
            data.GameLanguage = language;
        I2.Loc.LocalizationManager.CurrentLanguage = language;
    }

    /// <summary>
    /// A fresh save is locked: ads run and the remove-ads dialog comes after a few garden visits.
    /// Only a purchase sets UnlockedGame.
    /// </summary>
    public void StartUnlockedInfo()
    {
        var data = BaseData;
        if (data == null)
            return;
        data.UnlockedGame = false;
        data.ShowRemoveAdsCountToShow = 3;
        data.ShowRemoveAdsCount = data.ShowRemoveAdsCountToShow;
    }

    /// <summary>
    /// Called by the loading screen as the game starts; counts a start for the rate prompt.
    /// </summary>
    public void FinishLoading()
    {
        RateControl.LogStart();
    }

    public bool IsCheatEnabled()
    {
        return Config.CheatMode;
    }
}
