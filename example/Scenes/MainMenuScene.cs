/*
 * The "mainmenu" scene: MainMenu with its buttons, the create-player, players, delete and error
 * dialogs, formMenu, the more-games button, the characters and the interfaces (desktop and
 * mobile). The background comes from the first scene; opened directly, the scene makes its own.
 */
using TMPro;
using UnityEngine;
using static SceneKit;
using static MainDialogs;

public static class MainMenuScene
{
    /// <summary>
    /// Maps the scene name "mainmenu" to Build, so the engine calls Build whenever that scene is
    /// built.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("mainmenu", Build);
    }

    static void Build()
    {
        // When no background exists yet, it gets its own Bat and a BatAnim that starts inactive,
        // as StartScenes.BuildLoading also leaves it.
        if (MainMenuBackground.instance == null)
        {
            var background = Obj<MainMenuBackground>("MainMenuBackground");
            background.Bat = Obj("Bat", background.gameObject);
            background.BatAnim = Inactive(Obj("BatAnim", background.gameObject));
        }
        var menu = Obj<MainMenu>("MainMenu");
        var go = menu.gameObject;
        var ui = menu.interfaceBase = Obj("interfaceBase", go);
        menu.btChangePlayer = Button("btChangePlayer", ui, go, "ChangePlayer");
        menu.btOptions = Button("btOptions", ui, go, "Options");
        menu.btPlay = Button("btPlay", ui, go, "Play");
        menu.btQuit = Button("btQuit", ui, go, "Quit");
        // Extras and Credits get buttons like the others but are not kept in any MainMenu field.
        Button("btExtras", ui, go, "Extras");
        Button("btCredits", ui, go, "Credits");
        menu.btRemoveAds = Button("btRemoveAds", ui, go, "RemoveAds").gameObject;
        menu.BatSprite = Obj("Bat", ui);
        menu.edWelcome = Obj<TextMeshPro>("edWelcome", go);
        // The mobile interface starts inactive with its own Bat and welcome label, while the
        // desktop interfaceBase stays active.
        menu.interfaceBaseMobile = Inactive(Obj("interfaceBaseMobile", go));
        Obj("Bat", menu.interfaceBaseMobile);
        menu.edWelcomeMobile = Obj<TextMeshPro>("edWelcomeMobile", menu.interfaceBaseMobile);
        menu.jack = Obj("jack", go, -300);
        menu.princess = Obj("princess", go, 300);
        menu.Black = Inactive(Obj("Black", go)).AddComponent<SpriteRenderer>();
        var menuForm = Obj<formMenu>("formMenu", go);
        menuForm.btOptions = Obj<tk2dUIItem>("btOptions", menuForm.gameObject);
        // Each dialog is built as a child of the menu object and starts hidden.
        menu.formError = ErrorDialog(go);
        menu.formCreatePlayer = CreatePlayer(go);
        menu.formPlayers = Players(go);

        // The button sits two levels down, under frame under MoreGames; its tk2dUIItem sends
        // "Click" to the MoreGames component on its own object when tapped.
        var more = Obj<MoreGames>("btMoreGames", Obj("frame", Obj("MoreGames", go)));
        var item = more.gameObject.AddComponent<tk2dUIItem>();
        item.sendMessageTarget = more.gameObject;
        item.SendMessageOnClickMethodName = "Click";
        // All links but the NL one are this prefix plus a language or shop suffix, for example
        // site + "de".
        const string site = "https://games.example/more/";
        more.BigFishLink = site + "en";
        more.BigFishLinkDE = site + "de";
        more.BigFishLinkES = site + "es";
        more.BigFishLinkFR = site + "fr";
        more.BigFishLinkPT = site + "pt";
        more.BigFishLinkNL = "";
        more.BigFishLinkIT = site + "it";
        more.GameHouseLink = site + "shop1";
        more.IWINLink = site + "shop2";
        more.MacGameStoreLink = site + "shop3";
        more.MacAppStoreLink = site + "shop4";
        more.IOSLink = site + "shop5";
        more.AndroidLink = site + "shop6";
        more.AndroidAmazonLink = site + "shop7";
    }

    /// <summary>
    /// The text goes to formError.message; the Ok button sends CloseDialog to the menu object, and
    /// the dialog is returned hidden.
    /// </summary>
    static formError ErrorDialog(GameObject menu)
    {
        var error = Obj<formError>("formError", menu);
        var go = error.gameObject;
        error.message = Obj<TextMeshPro>("message", go);
        Button("btOk", go, menu, "CloseDialog");
        Inactive(go);
        return error;
    }

    /// <summary>
    /// Returns the hidden GameObject rather than the component. Ok sends btOk_OnReleaseUIItem to
    /// the dialog itself on release, while Cancel sends CloseDialog to the menu; Keys gets the
    /// dialog, a tk2dUIHoverDisabledItem added to Ok, and Cancel.
    /// </summary>
    static GameObject CreatePlayer(GameObject menu)
    {
        var create = Obj<interfaceCreatePlayer>("formCreatePlayer", menu);
        var go = create.gameObject;
        create.edName = Obj<TMP_InputField>("edName", go);
        create.btOk = Obj<tk2dUIItem>("btOk", go);
        create.btOk.sendMessageTarget = go;
        create.btOk.SendMessageOnReleaseMethodName = "btOk_OnReleaseUIItem";
        create.btCancel = Switch("btCancel", go, menu, "CloseDialog");
        Keys(go, create.btOk.gameObject.AddComponent<tk2dUIHoverDisabledItem>(), create.btCancel);
        return Inactive(go);
    }

    static GameObject Players(GameObject menu)
    {
        var players = Obj<MainMenu_Players>("formPlayers", menu);
        var go = players.gameObject;
        // Four slots are named Player1 to Player4 (i + 1 counts from one); each gets text,
        // renderer and collider components before all four join listPlayers as a single toggle
        // group.
        var slots = new tk2dUIToggleButton[4];
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i] = Toggle<tk2dUIToggleButton>("Player" + (i + 1), go);
            slots[i].gameObject.AddComponent<TextMeshPro>();
            slots[i].gameObject.AddComponent<MeshRenderer>();
            slots[i].gameObject.AddComponent<BoxCollider>();
        }
        players.listPlayers = Obj<tk2dUIToggleButtonGroup>("listPlayers", go);
        players.listPlayers.AddNewToggleButtons(slots);
        // New, Delete and Ok all send their messages to formPlayers itself.
        players.btNew = Switch("btNew", go, go, "New");
        players.btDelete = Switch("btDelete", go, go, "Delete");
        Button("btOk", go, go, "Ok");

        // The delete confirmation is a child of the menu, not of formPlayers, yet players keeps
        // both its text and its object. Yes sends DeletePlayerOk to the confirmation, and No sends
        // CloseDialog to the menu.
        var delete = Obj<formDeletePlayer>("formDeletePlayer", menu).gameObject;
        players.deleteplayertext = Obj<TextMeshPro>("text", delete);
        Keys(delete, Switch("btYes", delete, delete, "DeletePlayerOk"), Switch("btNo", delete, menu, "CloseDialog"));
        // Both the confirmation and the players list start hidden.
        players.dialogDeletePlayer = Inactive(delete);
        return Inactive(go);
    }
}
