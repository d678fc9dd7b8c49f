/*
 * The first scene as the game boots it ("loading": Main with its Canvas and the Loading overlay,
 * the LoadingScreen and the main menu's background) and the "loadingscreen" scene that hands a
 * load on to the Loading overlay.
 */
using TMPro;
using UnityEngine;
using static SceneKit;

public static class StartScenes
{
    public static void Register()
    {
        Engine.RegisterScene("loading", BuildLoading);
        Engine.RegisterScene("loadingscreen", () => Obj<LoadingScreenEmpty>("LoadingScreenEmpty"));
        MainDialogs.Register();
        MainExtras.Register();
    }

    /// <summary>The persistent Main: settings from the start command, its Canvas and the Loading overlay.</summary>
    public static void BuildMain()
    {
        var go = Obj("Main");
        var main = go.AddComponent<Main>();
        main.Config.Publisher = Host.Publisher;
        if (Host.Language != "") main.Config.GameLanguage = (GameLanguage)System.Enum.Parse(typeof(GameLanguage), Host.Language, true);
        main.Config.CheatMode = Host.Cheat;
        main.Canvas = Obj<Canvas>("Canvas", go);

        var loading = Obj<Loading>("Loading", go);
        loading.Black = Obj("Black", loading.gameObject);
        loading.SpriteFadeInOutBlack = Fade("FadeBlack", loading.gameObject);
        loading.SpriteFadeInOutLogo = Fade("FadeLogo", loading.gameObject);
        loading.label = Obj<TextMeshPro>("label", loading.gameObject);
        var bar = Obj<tk2dSlicedSprite>("Bar", loading.gameObject);
        loading.FillBarr = Obj<tk2dSlicedSprite>("Fill", bar.gameObject);
        Fill(main);
        MainExtras.Build(go);
    }

    /// <summary>A sprite that fades in and out.</summary>
    public static SpriteFadeInOut Fade(string name, GameObject parent)
    {
        var sprite = Obj<tk2dSprite>(name, parent);
        var fade = sprite.gameObject.AddComponent<SpriteFadeInOut>();
        fade._sprite = sprite;
        return fade;
    }

    static void BuildLoading()
    {
        if (Main.main == null) BuildMain();

        var screen = Obj<LoadingScreen>("LoadingScreen");
        screen.Black = Fade("Black", screen.gameObject);
        screen.LoadingBar = Obj("LoadingBar", screen.gameObject);
        screen.FillBarr = Obj<tk2dSlicedSprite>("Fill", screen.LoadingBar);
        screen.labelLoading = Obj<TextMeshPro>("labelLoading", screen.gameObject);
        screen.labelHint = Obj<TextMeshPro>("labelHint", screen.gameObject);
        Fill(screen);

        var background = Obj<MainMenuBackground>("MainMenuBackground");
        background.BatAnim = Inactive(Obj("BatAnim", background.gameObject));
        Fill(background);
    }
}
