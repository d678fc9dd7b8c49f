/*
 * The prefabs Main.LoadPrefabs loads: the options, game mode, quit and extras dialogs
 * (the remove-ads dialog is in MainExtras), each saved inactive as a dialog prefab is, so none
 * wakes before it is first shown. Also the button helpers the menu scenes use.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using TMPro;
using static SceneKit;

public static class MainDialogs
{
    public static void Register()
    {
        // slide PATH VALUE: the slider's thumb dragged to the value (0..1).
        Host.Commands["slide"] = (host, w) => Host.Find(w[1]).GetComponent<tk2dUIScrollbar>().Value = float.Parse(w[2], CultureInfo.InvariantCulture);
        Engine.RegisterPrefab("Prefabs/formOptions", Options);
        Engine.RegisterPrefab("Prefabs/formGameMode", GameMode);
        // The quit dialog's buttons message the dialog itself.
        Engine.RegisterPrefab("Prefabs/formQuitGame", () =>
        {
            var go = Obj<formQuitGame>("formQuitGame").gameObject;
            Button("btYes", go, go, "QuitGame");
            Button("btNo", go, go, "CloseQuitGame");
            return Inactive(go);
        });
        Engine.RegisterPrefab("Prefabs/formExtras", () =>
        {
            var extras = Obj<formExtras>("formExtras");
            var go = extras.gameObject;
            Button("btPrivacy", go, go, "Privacy");
            Button("btCredits", go, go, "Credits");
            Button("btClose", go, go, "CloseExtras");
            // Privacy, credits and close are only wired. These three are also kept on the form as
            // GameObjects.
            extras.btFacebook = Button("btFacebook", go, go, "Facebook").gameObject;
            extras.btRate = Button("btRate", go, go, "RateUs").gameObject;
            extras.btMoreGames = Button("btMoreGames", go, go, "MoreGames").gameObject;
            return Inactive(go);
        });
    }

    /// <summary>A button that can be switched off.</summary>
    public static tk2dUIHoverDisabledItem Switch(string name, GameObject parent, GameObject target, string method)
    {
        return Button(name, parent, target, method).gameObject.AddComponent<tk2dUIHoverDisabledItem>();
    }

    /// <summary>A toggle button or check box with its item, its on and off looks, and a wired message when named.</summary>
    public static T Toggle<T>(string name, GameObject parent, GameObject target = null, string method = null) where T : tk2dUIToggleButton
    {
        // The on and off looks start as empty children.
        var toggle = Button(name, parent, target, method).gameObject.AddComponent<T>();
        toggle.onStateGO = Obj("on", toggle.gameObject);
        toggle.offStateGO = Obj("off", toggle.gameObject);
        return toggle;
    }

    /// <summary>Enter and Escape press these buttons while the dialog is the newest.</summary>
    public static void Keys(GameObject dialog, tk2dUIHoverDisabledItem ok, tk2dUIHoverDisabledItem cancel)
    {
        var keys = dialog.AddComponent<UISaveOriginalPosition>();
        keys.ReturnButton = ok;
        keys.CancelButton = cancel;
    }

    static GameObject Options()
    {
        var o = Obj<interfaceOptions>("formOptions");
        var go = o.gameObject;
        // The SFX slider's button is a child of the SFX slider.
        o.MusicVolume = Obj<tk2dUIScrollbar>("MusicVolume", go);
        o.SFXVolume = Obj<tk2dUIScrollbar>("SFXVolume", go);
        o.SfxSliderButton = Obj<tk2dUIItem>("SfxSliderButton", o.SFXVolume.gameObject);
        // The three check boxes have no target or message.
        o.cbCustomCursor = Toggle<tk2dUIToggleControl>("cbCustomCursor", go);
        o.cbFullScreen = Toggle<tk2dUIToggleControl>("cbFullScreen", go);
        o.cbShowHelp = Toggle<tk2dUIToggleControl>("cbShowHelp", go);
        // OK is a plain item; Cancel and Credits send their handler names to the form.
        o.btOk = Obj<tk2dUIItem>("btOk", go);
        o.btCancel = Button("btCancel", go, go, "btCancel_OnReleaseUIItem");
        o.btCredits = Button("btCredits", go, go, "btCredits_OnReleaseUIItem");
        var gameMode = Button("btGameMode", go, go, "ChangeGameMode").gameObject;
        o.labelGameMode = Obj<TextMeshPro>("labelGameMode", gameMode);
        o.btLanguage = Button("btLanguage", go, go, "Language").gameObject;
        o.Flag = Obj<SpriteRenderer>("Flag", o.btLanguage);
        o.FlagText = Obj<TextMeshPro>("FlagText", o.btLanguage);
        // Seven sprites that differ only in their names, "flag_english" and so on. They are added
        // to FlagSprites in this list's order.
        foreach (string flag in new[] { "english", "french", "german", "portuguese", "italian", "dutch", "spanish" })
        {
            var sprite = Sprite.Create(null, new Rect(0, 0, 1, 1), Vector2.zero);
            sprite.name = "flag_" + flag;
            o.FlagSprites.Add(sprite);
        }
        o.PanelLanguage = Inactive(Obj("PanelLanguage", go));
        o.GroupLanguage = Obj<tk2dUIToggleButtonGroup>("GroupLanguage", o.PanelLanguage);
        // Each language toggle is named after its language and sends a message of the same name to
        // the form.
        o.GroupLanguage.AddNewToggleButtons(new[] { "English", "French", "German", "Dutch", "Portuguese", "Italian", "Spanish" }
            .Select(l => Toggle<tk2dUIToggleButton>(l, o.GroupLanguage.gameObject, go, l)).ToArray());
        Button("btLanguageOk", o.PanelLanguage, go, "LanguageOk");
        return Inactive(go);
    }

    static GameObject GameMode()
    {
        var mode = Obj<formGameMode>("formGameMode");
        var go = mode.gameObject;
        var group = mode.GameModeGroup = Obj<tk2dUIToggleButtonGroup>("GameModeGroup", go);
        // A change in the group sends GameModeChange to the form. The three mode toggles
        // themselves send nothing.
        group.sendMessageTarget = go;
        group.SendMessageOnChangeMethodName = "GameModeChange";
        group.AddNewToggleButtons(new[] { "Untimed", "Timed", "PieceOfCake" }
            .Select(m => Toggle<tk2dUIToggleButton>(m, group.gameObject)).ToArray());
        mode.btCancel = Switch("btCancel", go, go, "Cancel");
        // Enter presses OK and Escape presses Cancel, both Switch buttons.
        Keys(go, Switch("btOk", go, go, "Ok"), mode.btCancel);
        return Inactive(go);
    }
}
