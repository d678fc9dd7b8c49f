/*
 * The prefabs Main.LoadPrefabs loads: the options, game mode, quit and extras dialogs
 * (the remove-ads dialog is in MainExtras).
 */
using UnityEngine;
using TMPro;
using static SceneKit;

public static class MainDialogs {
    public static void Register() {
        Engine.RegisterPrefab("Prefabs/formOptions", () => Fill(Obj<interfaceOptions>("formOptions")).gameObject);
        Engine.RegisterPrefab("Prefabs/formGameMode", () => Fill(Obj<formGameMode>("formGameMode")).gameObject);
        Engine.RegisterPrefab("Prefabs/formQuitGame", () => Fill(Obj<formQuitGame>("formQuitGame")).gameObject);
        Engine.RegisterPrefab("Prefabs/formExtras", () => Fill(Obj<formExtras>("formExtras")).gameObject);
    }
}
