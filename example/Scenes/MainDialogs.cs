/*
 * The prefabs Main.LoadPrefabs loads: the options, game mode, quit, extras and remove-ads dialogs.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using static SceneKit;

public static class MainDialogs {
    public static void Register() {
        Engine.RegisterPrefab("Prefabs/formOptions", () => Fill(Obj<interfaceOptions>("formOptions")).gameObject);
        Engine.RegisterPrefab("Prefabs/formGameMode", () => Fill(Obj<formGameMode>("formGameMode")).gameObject);
        Engine.RegisterPrefab("Prefabs/formQuitGame", () => Fill(Obj<formQuitGame>("formQuitGame")).gameObject);
        Engine.RegisterPrefab("Prefabs/formExtras", () => Fill(Obj<formExtras>("formExtras")).gameObject);
        Engine.RegisterPrefab("Prefabs/formRemoveAds", () => {
            var go = Obj("formRemoveAds");
            go.AddComponent<RectTransform>();
            go.AddComponent<CanvasGroup>();
            go.AddComponent<Dialog>();
            Fill(go.AddComponent<formRemoveAds>());
            return go;
        });
    }
}
