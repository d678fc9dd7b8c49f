/*
 * The "mainmenu" scene: MainMenu with the create-player and players dialogs, the error dialog,
 * the interface, the characters and the background.
 */
using TMPro;
using UnityEngine;
using static SceneKit;

public static class MainMenuScene {
    public static void Register() {
        Engine.RegisterScene("mainmenu", Build);
    }

    static void Build() {
        var menu = Obj<MainMenu>("MainMenu");
        var go = menu.gameObject;

        var create = Obj<interfaceCreatePlayer>("formCreatePlayer", go);
        create.btOk = Obj<tk2dUIItem>("btOk", create.gameObject);
        create.btOk.sendMessageTarget = create.gameObject;
        create.btOk.SendMessageOnReleaseMethodName = "btOk_OnReleaseUIItem";
        create.btCancel = Obj<tk2dUIHoverDisabledItem>("btCancel", create.gameObject);
        create.btCancel.uiItem = create.btCancel.gameObject.AddComponent<tk2dUIItem>();
        create.edName = Obj<TMP_InputField>("edName", create.gameObject);
        create.gameObject.SetActive(false);
        menu.formCreatePlayer = create.gameObject;

        menu.formPlayers = Inactive(Obj("formPlayers", go));
        menu.formError = Obj<formError>("formError", go);
        Fill(menu.formError);
        menu.formError.gameObject.SetActive(false);
        menu.edWelcome = Obj<TextMeshPro>("edWelcome", go);
        menu.edWelcomeMobile = Obj<TextMeshPro>("edWelcomeMobile", go);
        menu.interfaceBaseMobile = Inactive(Obj("interfaceBaseMobile", go));
        Obj("Bat", menu.interfaceBaseMobile);
        menu.Black = Inactive(Obj("Black", go)).AddComponent<SpriteRenderer>();
        Fill(menu);
    }
}
