/*
 * The "crosspromotion" scene: the panel (crosspromotion) and its games list (crosspromotion_games)
 * that fills GamesArea with one "Avatar" prefab a game. Updates come from the folder or local
 * server named by GARDEN_CROSSPROMOTION_URL (ending in '/'), else from the shipped
 * StreamingAssets/crosspromotion folder: never from the internet.
 */
using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static class CrossPromotionScene
{
    public static void Register()
    {
        Engine.RegisterScene("crosspromotion", Build);
        Engine.RegisterPrefab("Avatar", () =>
        {
            var avatar = Obj<crosspromotion_avatar>("Avatar");
            avatar.GameImage = Obj<Image>("GameImage", avatar.gameObject);
            avatar.LabelTitle = Obj<TextMeshProUGUI>("LabelTitle", avatar.gameObject);
            avatar.NewGame = Obj<RectTransform>("NewGame", avatar.gameObject);
            avatar.OffPorcentage = Obj<TextMeshProUGUI>("OffPorcentage", Obj("Discount", avatar.gameObject));
            return avatar.gameObject;
        });
    }

    static void Build()
    {
        var cross = Obj<crosspromotion>("crosspromotion");
        cross.CrossGroup = cross.gameObject.AddComponent<CanvasGroup>();
        cross.Email = "support@placeholderstudio.example";
        cross.FacebookURL = "https://social.example/placeholderstudio/";
        cross.TwitterURL = "https://posts.example/placeholderstudio";
        cross.UpdateUrl = Environment.GetEnvironmentVariable("GARDEN_CROSSPROMOTION_URL")
            ?? Path.Combine(Application.streamingAssetsPath, "crosspromotion") + "/";
        Fill(cross);
        var games = Obj<crosspromotion_games>("Games", cross.gameObject);
        var go = games.gameObject;
        games.GamesArea = Obj<RectTransform>("GamesArea", go);
        games.Banner = Obj<Image>("Banner", go);
        games.btPlayFree = Obj<RectTransform>("btPlayFree", go);
        games.btMoreInfo = Obj<RectTransform>("btMoreInfo", go);
        games.btPlayNow = Obj<RectTransform>("btPlayNow", go);
    }
}
