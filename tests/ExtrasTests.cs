/*
 * Tests what surrounds the game itself: the credits scroll, the rating prompt and its start
 * counts, store links for each publisher, the remove-ads offer and purchases, and the
 * cross-promotion screen. Each test boots through GameRun, often with a --publisher option. A new
 * boot on the same folder acts as an app restart, so counters saved in the folder carry over.
 * Checks read the printed output, objects found through Host.Find, and statics such as
 * RateControl.instance and Main.main.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ExtrasTests
{
    /// <summary>
    /// Ads ends in "(Clone)" because the dialog is found under that name. Send is prefixed to
    /// messages aimed at the cross-promotion games panel.
    /// </summary>
    const string Rate = "Main/Canvas/formRate", Ads = "Main/Canvas/formRemoveAds(Clone)", Wait = Ads + "/PleaseWait/labelPleaseWait",
        Games = "crosspromotion/Games", Send = "send " + Games + " ";
    /// <summary>
    /// Waits through the opening screens, clicks, then waits again. The credits and purchase tests
    /// then send their messages to MainMenu.
    /// </summary>
    static readonly string[] ToMenu = { "wait 8", "mouse", "wait 4" };

    static string New() => GameRun.NewDataFolder();
    static bool Active(string path) => Host.Find(path).activeInHierarchy;
    static string Text(string path) => Host.Find(path).GetComponent<TMP_Text>().text;
    /// <summary>
    /// Each call is one more start on the folder; the rating tests count starts this way. The
    /// publisher defaults to GoogleAndroidFree.
    /// </summary>
    static GameRun Boot(string folder, string publisher = "GoogleAndroidFree") => new GameRun(folder, "--publisher", publisher);

    /// <summary>
    /// The same steps as ToMenu, but with a wait of 3 after the click instead of 4. The tests that
    /// follow read the cross-promotion games at this point.
    /// </summary>
    static GameRun ToCross(string folder, string publisher = "GoogleAndroidFree")
    {
        var game = Boot(folder, publisher);
        game.Run("wait 8", "mouse", "wait 3");
        return game;
    }

    /// <summary>
    /// The games shown in the panel, by name and in their order.
    /// </summary>
    static string[] Avatars() => crosspromotion_games.instance.Avatars.Select(a => a.Game.Name).ToArray();

    [Fact]
    public void CreditsShowVersionScrollAndLeaveAfterThePause()
    {
        var game = new GameRun();
        game.Run(ToMenu);
        game.Run("send MainMenu Credits", "wait 3");
        Assert.Equal("Version " + MainBase.Version, Text("Credits/LabelVersion"));
        var credits = Host.Find("Credits").GetComponent<Credits>();
        game.Run("wait 10");
        // After 10 the scroll has moved into a band 320 to 480 above MinY. By 40.5 it rests at
        // MaxY and no scene has changed yet. The main menu comes only after 5 more.
        Assert.InRange(credits.Scroll.transform.position.y, credits.MinY + 320, credits.MinY + 480);
        string shown = game.Run("wait 30.5");
        Assert.Equal(credits.MaxY, credits.Scroll.transform.position.y);
        Assert.DoesNotContain("Scene:", shown);
        Assert.Contains("Scene: mainmenu", game.Run("wait 5"));
    }

    [Fact]
    public void AClickLeavesTheCredits()
    {
        var game = new GameRun();
        game.Run(ToMenu);
        // The pattern requires the credits scene, the click, and then the main menu, in that
        // order.
        Assert.Matches("Scene: credits[\\s\\S]*mouse[\\s\\S]*Scene: mainmenu", game.Run("send MainMenu Credits", "wait 4", "mouse", "wait 4"));
    }

    [Fact]
    public void TheThirdStartAsksForARatingAndRateNowStopsAsking()
    {
        string folder = New();
        Boot(folder);
        Boot(folder);
        // Each boot raises the saved start count. After two boots it is 2, and the third boot
        // shows the prompt.
        Assert.Equal(2, RateControl.instance.StartCount);
        var game = Boot(folder);
        string shown = game.Run("wait 3", "show " + Rate, "send " + Rate + " RateNow", "wait 2");
        Assert.Contains("formRate active", shown);
        // RateNow opens the store page built from Application.identifier. It also hides the form,
        // and a later start no longer asks.
        Assert.Contains("OpenURL: market://details?id=" + Application.identifier, shown);
        Assert.False(Active(Rate));
        Boot(folder).Run("wait 3");
        Assert.True(RateControl.instance.DontAsk && !Active(Rate));
        Assert.Equal(MainBase.Version, RateControl.instance.LastVersionRated);
    }

    [Fact]
    public void RemindLaterAsksAgainAfterEightStartsNoThanksNever()
    {
        string folder = New();
        Boot(folder);
        Boot(folder);
        // The third start shows the prompt, and RemindLater dismisses it.
        Boot(folder).Run("wait 3", "send " + Rate + " RemindLater", "wait 2");
        Assert.False(Active(Rate));
        // Starts 4 to 10 do not need the prompt. Start 11, eight starts after the reminder, shows
        // it again, which makes ShowCount 2.
        for (int i = 0; i < 7; i++)
        {
            Boot(folder);
            Assert.False(RateControl.instance.NeedShowRateScreen);
        }
        var game = Boot(folder);
        game.Run("wait 3", "send " + Rate + " NoThanks", "wait 2");
        Assert.Equal(2, RateControl.instance.ShowCount);
        Assert.False(Active(Rate));
        // After NoThanks, nine more starts still do not ask.
        for (int i = 0; i < 9; i++) Boot(folder);
        Assert.True(RateControl.instance.DontAsk && !RateControl.instance.NeedShowRateScreen);
    }

    [Fact]
    public void RateUsOpensTheStorePageOfThePublisher()
    {
        const string rateUs = "send Main/formExtras(Clone) RateUs";
        // The rating link depends on the publisher passed at boot. Each boot uses a new folder, so
        // no saved flag carries over.
        Assert.Contains("amzn://apps/android?p=com.garden.game", Boot(New(), "AmazonAndroidFree").Run(rateUs));
        Assert.Contains("viewContentsUserReviews?type=Purple+Software&id=100000001", Boot(New(), "iOSFree").Run(rateUs));
        string os = SystemInfo.operatingSystem;
        // The iOSFull link is checked while the system reports iPhone OS 12.4. The finally block
        // restores the old value so later tests see the original system.
        SystemInfo.operatingSystem = "iPhone OS 12.4";
        try
        {
            Assert.Contains("itms-apps://itunes.apple.com/app/id100000002", Boot(New(), "iOSFull").Run(rateUs));
        }
        finally
        {
            SystemInfo.operatingSystem = os;
        }
        Assert.DoesNotContain("OpenURL", Boot(New(), "WindowsStore").Run(rateUs));
        Assert.True(RateControl.instance.DontAsk);
    }

    [Fact]
    public void AnUnpaidPurchaseFailsAndTheOfferComesBack()
    {
        var game = new GameRun();
        game.Run(ToMenu);
        game.Run("send MainMenu RemoveAds", "wait 1", "send " + Ads + " Buy", "wait 0.2");
        // Shortly after Buy, the wait panel shows its waiting text.
        Assert.Equal("Please wait...", Text(Wait));
        Assert.Contains("Purchase failed", game.Run("wait 1"));
        Assert.Equal("The purchase could not be completed.", Text(Wait));
        // Within 8 after the failure, the wait panel hides and the offer is back at full opacity.
        // The game stays locked.
        game.Run("wait 8");
        Assert.False(Active(Ads + "/PleaseWait"));
        Assert.Equal(1f, Host.Find(Ads + "/RemoveAds").GetComponent<CanvasGroup>().alpha);
        Assert.False(Main.main.SaveData.UnlockedGame);
        // MaybeLater closes the offer, leaving no modal, and plays a rewarded video ad instead.
        Assert.Contains("Ad: rewarded video", game.Run("send " + Ads + " MaybeLater", "wait 1"));
        Assert.True(!Active(Ads) && Dialogs.Modals.Count == 0);
        Assert.Equal(5, Main.main.SaveData.ShowRemoveAdsCount);
    }

    static GameRun ToFrame(params string[] args)
    {
        var game = new GameRun(args);
        // Builds the remove-ads frame into the running scene, passing null, so tests can show it
        // without going through a garden.
        Engine.Build(() => MainExtras.BuildFrameRemoveAds(null));
        return game;
    }

    [Fact]
    public void TheFrameSlidesInAndOpensTheDialogWhereARestoreFindsNothing()
    {
        var game = ToFrame("--publisher", "iOSFree");
        game.Run("send frameRemoveAds Show", "wait 2.1");
        // After 2.1 the frame has slid in to y 31, checked to one decimal place.
        Assert.Equal(31f, Host.Find("frameRemoveAds").transform.localPosition.y, 1);
        game.Run("click frameRemoveAds/btRemoveAds", "wait 1", "click frameRemoveAds/btClose", "wait 2.1");
        Assert.False(Active("frameRemoveAds"));
        // Under iOSFree the offer includes the already-bought (restore) button.
        Assert.True(Active(Ads + "/RemoveAds/btAlreadyBought"));
        game.Run("send " + Ads + " AlreadyBought", "wait 0.2");
        // A store answer that comes while the offer is still fading out leaves the offer shown.
        MyIAPManager.instance.OnPurchaseFailed(new Product(), PurchaseFailureReason.PurchasingUnavailable);
        game.Run("wait 1");
        Assert.True(Active(Ads + "/RemoveAds"));
        // The failure reports the restore finding nothing, and the game stays locked.
        Assert.Equal("No earlier purchase was found.", Text(Wait));
        Assert.False(Main.main.SaveData.UnlockedGame);
    }

    [Fact]
    public void APaidPurchaseUnlocksSavesAndClosesTheDialog()
    {
        var game = ToFrame();
        Main.main.SaveData.playerList.Add(new Player("Ann"));
        game.Run("send frameRemoveAds Show", "wait 2.1", "click frameRemoveAds/btRemoveAds", "wait 1");
        Assert.True(Active(Ads) && Dialogs.Modals.Count == 1);
        // The stand-in store never takes payment, so the test plays the store: it hands the game's
        // listener a purchased product, as a store does once a payment goes through.
        var product = new Product
        {
            definition = new ProductDefinition { id = "qg3_removeads", storeSpecificId = "qg3_removeads", type = ProductType.NonConsumable },
            transactionID = "test-1"
        };
        // ProcessPurchase answers Complete at once, and the two log lines show the unlock and the
        // transaction id.
        var result = MyIAPManager.instance.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
        Assert.Equal(PurchaseProcessingResult.Complete, result);
        Assert.Contains("Purchase Completed - Game Unlocked", game.Output);
        Assert.Contains("Purchase OK: test-1", game.Output);
        game.Run("wait 2");
        Assert.True(!Active(Ads) && Dialogs.Modals.Count == 0);
        // A restart on the same folder finds the unlock saved and does not print "Starting InApp".
        var again = new GameRun(game.DataPath);
        Assert.True(Main.main.SaveData.UnlockedGame);
        Assert.DoesNotContain("Starting InApp", again.Output);
    }

    [Fact]
    public void CrossPromotionShowsPublishersGamesAndOpensLinks()
    {
        var game = ToCross(New());
        Assert.Contains("Fade In Banner - Tulip Lane", game.Output);
        // The Android free publisher lists two games. The second is marked new, and the first
        // shows a 30% discount.
        Assert.Equal(new[] { "Lantern Pond", "Tulip Lane" }, Avatars());
        Assert.True(Active(Games + "/GamesArea/Tulip Lane/NewGame"));
        Assert.Equal("30% OFF", Text(Games + "/GamesArea/Lantern Pond/Discount/OffPorcentage"));
        // PlayItFree opens the current game's link, Right moves to the other game, and PlayItFree
        // opens its link. The email, two social links and Close follow, and Close returns to the
        // main menu.
        string shown = game.Run(Send + "PlayItFree", Send + "Right", Send + "PlayItFree",
            "send crosspromotion SendEmail", "send crosspromotion Facebook", "send crosspromotion Twitter", "send crosspromotion Close", "wait 4");
        Assert.Matches("tuliplane\n[\\s\\S]*lanternpond\n[\\s\\S]*mailto:support@placeholderstudio.example\\?subject=Garden&body=\n"
            + "[\\s\\S]*social.example/placeholderstudio/\n[\\s\\S]*posts.example/placeholderstudio\n[\\s\\S]*Scene: mainmenu", shown);
    }

    [Fact]
    public void IOSGamesCycleAroundBothEnds()
    {
        var game = ToCross(New(), "iOSFree");
        var games = crosspromotion_games.instance;
        // On iOS the panel starts on the second of its two games, at position 1.
        Assert.Equal(new[] { "Moss Quest", "Tulip Lane" }, Avatars());
        Assert.Equal(1, games.CurrentAvatarPos);
        // Right from the last game wraps to the first. The banner changes to that game's sprite,
        // and this game shows More info in place of Play free.
        game.Run(Send + "Right");
        Assert.Equal("Moss Quest", games.CurrentAvatar.Game.Name);
        Assert.Same(games.CurrentAvatar.BannerSprite, games.Banner.sprite);
        Assert.True(Active(Games + "/btMoreInfo"));
        Assert.False(Active(Games + "/btPlayFree"));
        game.Run(Send + "Left");
        Assert.Equal("Tulip Lane", games.CurrentAvatar.Game.Name);
        // Left from the first game wraps to the last, and a second Left goes back to position 0.
        game.Run(Send + "Left");
        Assert.Equal(0, games.CurrentAvatarPos);
    }

    [Fact]
    public void AnUpdateFromALocalFolderReplacesTheList()
    {
        string server = New();
        Directory.CreateDirectory(Path.Combine(server, "iconsbanners"));
        // A games list with one game and one platform entry. Only the game's avatar image is
        // written, so its banner is missing.
        File.WriteAllText(Path.Combine(server, "games.txt"), "{\"Games\":[{\"Name\":\"Fern Hill\",\"AvatarImageName\":\"fern\","
            + "\"BannerImageName\":\"fern_banner\",\"Platforms\":[{\"GamePlatform\":8,\"Link\":\"market://fern\"}]}]}");
        File.WriteAllBytes(Path.Combine(server, "iconsbanners/fern.png"), new byte[1]);
        // The update reads from this folder in place of its server. The variable is cleared in
        // finally so other tests do not use it.
        Environment.SetEnvironmentVariable("GARDEN_CROSSPROMOTION_URL", server + "/");
        try
        {
            string folder = New();
            Assert.Contains("CrossPromotion - Update Completed", ToCross(folder).Output);
            // A banner the server lacks is not cached, so the next update fetches it.
            string banner = Path.Combine(folder, "crosspromotion/iconsbanners/fern_banner.png");
            Assert.False(File.Exists(banner));
            // Once the banner exists, the next boot fetches it into the cache, here as the one
            // byte written.
            File.WriteAllBytes(Path.Combine(server, "iconsbanners/fern_banner.png"), new byte[1]);
            var game = ToCross(folder);
            Assert.Equal(1, new FileInfo(banner).Length);
            Assert.Equal(new[] { "Fern Hill" }, Avatars());
            Assert.Contains("OpenURL: market://fern", game.Run(Send + "PlayItFree"));
            // The only game has no iOS platform entry, so the iOS list is empty. PlayItFree with
            // no game still goes on to the main menu.
            game = ToCross(folder, "iOSFree");
            Assert.Empty(Avatars());
            Assert.Contains("Scene: mainmenu", game.Run(Send + "PlayItFree", "wait 4"));
        }
        finally
        {
            Environment.SetEnvironmentVariable("GARDEN_CROSSPROMOTION_URL", null);
        }
    }
}
