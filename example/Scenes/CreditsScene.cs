/*
 * The "credits" scene: the version label and the scroll that Credits moves from MinY to MaxY.
 */
using TMPro;
using UnityEngine;
using static SceneKit;

public static class CreditsScene
{
    public static void Register()
    {
        Engine.RegisterScene("credits", () =>
        {
            var credits = Obj<Credits>("Credits");
            credits.MinY = -400;
            credits.MaxY = 1200;
            credits.CreditsTime = 40;
            credits.LabelVersion = Obj<TextMeshPro>("LabelVersion", credits.gameObject);
            credits.Scroll = Obj("Scroll", credits.gameObject);
            Obj<TextMeshPro>("Text", credits.Scroll).text = "A garden game\nMade by a small team\nThank you for playing!";
        });
    }
}
