/*
 * Options dialog that applies settings live and then commits or rolls them back. OnEnable loads
 * the checkboxes, sliders and language selection from the save data and player, then takes a
 * backup. Each control handler applies its change at once through Main. OK closes the dialog and
 * saves, while Cancel restores the backup and closes. The language methods set the save-data
 * language, switch the localization language when it differs, and refresh the mode label and flag
 * through UpdateGameModeText. Language and LanguageOk animate the language panel in and out.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using I2.Loc;
using System;
using System.Collections.Generic;
using TMPro;
using tk2dUIComponents;
using UnityEngine;

public class interfaceOptions : MonoBehaviour {
    public tk2dUIScrollbar MusicVolume;
    public tk2dUIScrollbar SFXVolume;
    public tk2dUIItem SfxSliderButton;
    public tk2dUIItem btCancel;
    public tk2dUIItem btOk;
    public tk2dUIItem btOptions;
    public tk2dUIItem btCredits;


    public tk2dUIToggleControl cbCustomCursor;
    public tk2dUIToggleControl cbFullScreen;
    public tk2dUIToggleControl cbShowHelp;
    public TextMeshPro labelGameMode;
    public tk2dUIToggleButtonGroup GroupLanguage;
    public GameObject PanelLanguage;
    public GameObject btLanguage;

    public SpriteRenderer Flag;
    public TextMeshPro FlagText;
    public List<Sprite> FlagSprites = new List<Sprite>();    

    private void Start() {
        // The language button shows only when the config language is AutoDetect.
        btLanguage.gameObject.SetActive(Main.main.Config.GameLanguage == GameLanguage.AutoDetect);
        this.SFXVolume.OnScroll += new Action<tk2dUIScrollbar>(SFXVolume_OnScroll);
        this.MusicVolume.OnScroll += new Action<tk2dUIScrollbar>(MusicVolume_OnScroll);
       
        this.SfxSliderButton.OnReleaseUIItem += new Action<tk2dUIItem>(SfxSliderButton_OnReleaseUIItem);
        // The cursor and fullscreen toggles are optional, so their handlers attach only when they
        // are assigned; OnEnable tests them the same way.
        if (this.cbFullScreen) {
            this.cbFullScreen.OnToggle += new Action<tk2dUIToggleButton>(this.cbFullScreen_OnToggle);
        }
        if(this.cbCustomCursor) {
            this.cbCustomCursor.OnToggle += new Action<tk2dUIToggleButton>(this.cbCustomCursor_OnToggle);
        }
        // cbShowHelp, btOk and the sliders get no such test and must be assigned.
        cbShowHelp.OnToggle += new Action<tk2dUIToggleButton>(cbShowHelp_OnToggle);
        btOk.OnReleaseUIItem += new Action<tk2dUIItem>(this.btOk_OnReleaseUIItem);
        UpdateGameModeText();
    }

    private void btCredits_OnReleaseUIItem(tk2dUIItem obj) {
        GameUtils.CloseDialog(this.gameObject, 0f);
        Loading.instance.LoadLevel("credits", LoadingStyle.ScreenLoading);
    }

    private void btCancel_OnReleaseUIItem(tk2dUIItem obj) {
        // Restore pairs with the Backup call at the end of OnEnable.
        Main.main.SaveData.Restore();
        GameUtils.CloseDialog(this.gameObject, 0f);
    }

    private void OnEnable() {
        if(this.cbCustomCursor) {
            this.cbCustomCursor.IsOn = Main.main.SaveData.CustomCursor;
        }
        if(this.cbFullScreen) {
            this.cbFullScreen.IsOn = Main.main.SaveData.FullScreen;
        }
        // Show-help is read from the current player, not from the save data.
        this.cbShowHelp.IsOn = Main.main.player.ShowHelp;
        this.SFXVolume.Value = Main.main.SaveData.SfxVolume;
        this.MusicVolume.Value = Main.main.SaveData.MusicVolume;

        if (this.GroupLanguage != null) {
            // Matches by substring. The index order is French 1, German 2, Dutch 3, Portuguese 4,
            // Italian 5 and Spanish 6, and anything else is 0, so it must match the order of the
            // toggle group's buttons.
            if (Main.main.SaveData.GameLanguage.Contains("French")) {
                this.GroupLanguage.SelectedIndex = 1;
            } else if (Main.main.SaveData.GameLanguage.Contains("German")) {
                this.GroupLanguage.SelectedIndex = 2;
            } else if (Main.main.SaveData.GameLanguage.Contains("Dutch")) {
                this.GroupLanguage.SelectedIndex = 3;
            } else if (Main.main.SaveData.GameLanguage.Contains("Portuguese")) {
                this.GroupLanguage.SelectedIndex = 4;
            } else if (Main.main.SaveData.GameLanguage.Contains("Italian")) {
                this.GroupLanguage.SelectedIndex = 5;
            } else if (Main.main.SaveData.GameLanguage.Contains("Spanish")) {
                this.GroupLanguage.SelectedIndex = 6;
            } else {
                this.GroupLanguage.SelectedIndex = 0;
            }
        }
        // The backup is taken after all controls are loaded, so it holds the settings as they were
        // when the dialog opened.
        Main.main.SaveData.Backup();
    }

    private void cbShowHelp_OnToggle(tk2dUIToggleButton obj) {
        Main.main.player.ShowHelp = obj.IsOn;
    }

    private void cbCustomCursor_OnToggle(tk2dUIToggleButton obj) {
        Main.main.SetCustomCursor(obj.IsOn);
    }

    private void btOk_OnReleaseUIItem(tk2dUIItem obj) {
        GameUtils.CloseDialog(this.gameObject, 0f);
        // Settings were already applied by the handlers, and Save writes them out after the dialog
        // closes.
        Main.main.Save();
    }

    private void cbFullScreen_OnToggle(tk2dUIToggleButton obj) {
        Main.main.SetFullScreen(obj.IsOn);
    }

    private void SfxSliderButton_OnReleaseUIItem(tk2dUIItem obj) {
        MasterAudio.PlaySound("sfx-click");
    }

    private void SFXVolume_OnScroll(tk2dUIScrollbar obj) {
        // Every scroll event passes the slider value straight to Main.
        Main.main.SetSFXVolume(obj.Value);
    }

    private void MusicVolume_OnScroll(tk2dUIScrollbar obj) {
        Main.main.SetMusicVolume(obj.Value);
    }

    void FixedUpdate() {
    }

    /// <summary>
    /// The nil, undefined and standard modes leave the label unchanged.
    /// </summary>
    void UpdateGameModeText() {
        switch (Main.main.player.GameMode) {
            case GameMode.nil:
                break;
            case GameMode.gmUndefined:
                break;
            case GameMode.gmStandart:
                break;
            case GameMode.gmTimed:
                labelGameMode.text = LocalizationManager.GetTranslation("timed");
                break;
            case GameMode.gmUntimed:
                labelGameMode.text = LocalizationManager.GetTranslation("untimed");
                break;
            case GameMode.gmPieceOfCake:
                labelGameMode.text = LocalizationManager.GetTranslation("pieceofcake");
                break;
            default:
                break;
        }

        // The flag index order differs from the GroupLanguage order: French 1, German 2,
        // Portuguese 3, Italian 4, Dutch 5, Spanish 6, and 0 for the English fallback. FlagSprites
        // needs at least seven entries.
        if (Main.main.SaveData.GameLanguage.Contains("French")) {
            FlagText.text = LocalizationManager.GetTranslation("french");
            Flag.sprite = FlagSprites[1];
        } else if (Main.main.SaveData.GameLanguage.Contains("German")) {
            FlagText.text = LocalizationManager.GetTranslation("german");
            Flag.sprite = FlagSprites[2];
        } else if (Main.main.SaveData.GameLanguage.Contains("Portuguese")) {
            FlagText.text = LocalizationManager.GetTranslation("portuguese");
            Flag.sprite = FlagSprites[3];
        } else if (Main.main.SaveData.GameLanguage.Contains("Italian")) {
            FlagText.text = LocalizationManager.GetTranslation("italian");
            Flag.sprite = FlagSprites[4];
        } else if (Main.main.SaveData.GameLanguage.Contains("Dutch")) {
            FlagText.text = LocalizationManager.GetTranslation("dutch");
            Flag.sprite = FlagSprites[5];
        } else if (Main.main.SaveData.GameLanguage.Contains("Spanish")) {
            FlagText.text = LocalizationManager.GetTranslation("spanish");
            Flag.sprite = FlagSprites[6];
        } else {
            FlagText.text = LocalizationManager.GetTranslation("english");
            Flag.sprite = FlagSprites[0];
        }
    }

    public void ChangeGameMode() {
        GameUtils.ShowDialog(Main.main.formGameMode, 0f, 1f, true);
    }

    public void English() {
        Main.main.SaveData.GameLanguage = "English";
        // The save data is always updated, but the localization language is set only when it
        // differs from the current one.
        if (LocalizationManager.CurrentLanguage != Main.main.SaveData.GameLanguage) {
            LocalizationManager.CurrentLanguage = Main.main.SaveData.GameLanguage;
        }
        UpdateGameModeText();
    }

    public void German() {
        Main.main.SaveData.GameLanguage = "German";
        if (LocalizationManager.CurrentLanguage != Main.main.SaveData.GameLanguage) {
            LocalizationManager.CurrentLanguage = Main.main.SaveData.GameLanguage;
        }
        UpdateGameModeText();
    }

    public void French() {
        Main.main.SaveData.GameLanguage = "French";
        if (LocalizationManager.CurrentLanguage != Main.main.SaveData.GameLanguage) {
            LocalizationManager.CurrentLanguage = Main.main.SaveData.GameLanguage;
        }
        UpdateGameModeText();
    }

    public void Spanish() {
        Main.main.SaveData.GameLanguage = "Spanish";
        if (LocalizationManager.CurrentLanguage != Main.main.SaveData.GameLanguage) {
            LocalizationManager.CurrentLanguage = Main.main.SaveData.GameLanguage;
        }
        UpdateGameModeText();
    }

    public void Portuguese() {
        Main.main.SaveData.GameLanguage = "Portuguese";
        if (LocalizationManager.CurrentLanguage != Main.main.SaveData.GameLanguage) {
            LocalizationManager.CurrentLanguage = Main.main.SaveData.GameLanguage;
        }
        UpdateGameModeText();
    }

    public void Dutch() {
        Main.main.SaveData.GameLanguage = "Dutch";
        if (LocalizationManager.CurrentLanguage != Main.main.SaveData.GameLanguage) {
            LocalizationManager.CurrentLanguage = Main.main.SaveData.GameLanguage;
        }
        UpdateGameModeText();
    }

    public void Italian() {
        Main.main.SaveData.GameLanguage = "Italian";
        if (LocalizationManager.CurrentLanguage != Main.main.SaveData.GameLanguage) {
            LocalizationManager.CurrentLanguage = Main.main.SaveData.GameLanguage;
        }
        UpdateGameModeText();
    }

    public void LanguageOk() {
        // Blocks the UI for half a second, the same length as the panel tween.
        Main.main.SetBlockedUITickCount(0.5f);
        // The panel is deactivated only after the shrink completes, so the animation stays
        // visible.
        PanelLanguage.transform.DOScale(Vector3.zero, 0.5f).SetEase(Ease.InBack).OnComplete(() => { PanelLanguage.gameObject.SetActive(false); });
    }

    public void Language() {
        Main.main.SetBlockedUITickCount(0.5f);
        // Zero scale is set before activation so that the panel grows from nothing instead of
        // appearing full-size for a frame.
        PanelLanguage.transform.localScale = Vector3.zero;
        PanelLanguage.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
        PanelLanguage.gameObject.SetActive(true);
    }
}
