/*
 * What else Main's object carries in the first scene (the rate prompt and its dialog), and the
 * remove-ads dialog prefab Main.LoadPrefabs loads.
 */
using UnityEngine;
using static SceneKit;

public static class MainExtras {
    public static void Build(GameObject main) {
    }

    public static void Register() {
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
