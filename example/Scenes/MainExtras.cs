/*
 * What else Main's object carries in the first scene (the iOS store ids the rate prompt opens,
 * RateControl and formRate under the Canvas), the remove-ads dialog prefab Main.LoadPrefabs
 * loads, and the remove-ads frame the garden shows (BuildFrameRemoveAds).
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static class MainExtras
{
    public static void Build(GameObject main)
    {
        var m = main.GetComponent<Main>();
        m.Config.iOSAppIDFree = "100000001";
        m.Config.iOSAppIDFull = "100000002";
        var form = Fill(Obj<formRate>("formRate", m.Canvas.gameObject));
        form.gameObject.AddComponent<CanvasGroup>();
        Inactive(form.gameObject);
        main.AddComponent<RateControl>().formRate = form;
    }

    /// <summary>The frame that slides in with an ad; its buttons open the remove-ads dialog or close it.</summary>
    public static frameRemoveAds BuildFrameRemoveAds(GameObject parent)
    {
        var frame = Obj<frameRemoveAds>("frameRemoveAds", parent);
        foreach (string message in new[] { "RemoveAds", "Close" })
        {
            var button = Obj<tk2dUIItem>("bt" + message, frame.gameObject);
            button.sendMessageTarget = frame.gameObject;
            button.SendMessageOnClickMethodName = message;
        }
        Inactive(frame.gameObject);
        return frame;
    }

    public static void Register()
    {
        Engine.RegisterPrefab("Prefabs/formRemoveAds", () =>
        {
            var go = Obj("formRemoveAds");
            go.AddComponent<RectTransform>();
            go.AddComponent<CanvasGroup>();
            go.AddComponent<Dialog>();
            var form = go.AddComponent<formRemoveAds>();
            form.RemoveAdsCanvasGroup = Obj<CanvasGroup>("RemoveAds", go);
            var offer = form.RemoveAdsCanvasGroup.gameObject;
            form.labelEnjoy = Obj<TextMeshProUGUI>("labelEnjoy", offer);
            form.btRemoveAds = Obj<Button>("btRemoveAds", offer);
            form.btAlreadyBought = Obj<Button>("btAlreadyBought", offer);
            form.PleaseWaitCanvasGroup = Obj<CanvasGroup>("PleaseWait", go);
            form.labelPleaseWait = Obj<TextMeshProUGUI>("labelPleaseWait", Inactive(form.PleaseWaitCanvasGroup.gameObject));
            return go;
        });
    }
}
