using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ExtrasTests {
    const string Rate = "Main/Canvas/formRate", Ads = "Main/Canvas/formRemoveAds(Clone)", Games = "crosspromotion/Games";
    static readonly string[] ToMenu = {"wait 8", "mouse", "wait 4"};

    static bool Active(string path) => Host.Find(path).activeInHierarchy;
    static string Text(string path) => Host.Find(path).GetComponent<TMP_Text>().text;
    static GameRun Boot(string folder, string publisher = "Default") => new GameRun(folder, "--publisher", publisher);

    static GameRun ToCross(string folder, string publisher) {
        var game = Boot(folder, publisher);
        game.Run("wait 8", "mouse", "wait 3");
        return game;
    }

    static string[] Avatars() => crosspromotion_games.instance.Avatars.Select(a => a.Game.Name).ToArray();

    [Fact]
    public void CreditsShowTheVersionScrollAndGoBackAfterThePause() {
        var game = new GameRun();
        game.Run(ToMenu);
        game.Run("send MainMenu Credits", "wait 3");
        Assert.Equal("Version " + MainBase.Version, Text("Credits/LabelVersion"));
        var credits = Host.Find("Credits").GetComponent<Credits>();
        game.Run("wait 10");
        Assert.InRange(credits.Scroll.transform.position.y, credits.MinY + 320, credits.MinY + 480);
        string shown = game.Run("wait 30.5");
        Assert.Equal(credits.MaxY, credits.Scroll.transform.position.y);
        Assert.DoesNotContain("Scene:", shown);
        Assert.Contains("Scene: mainmenu", game.Run("wait 5"));
    }

    [Fact]
    public void AClickLeavesTheCredits() {
        var game = new GameRun();
        game.Run(ToMenu);
        Assert.Matches("Scene: credits[\\s\\S]*mouse[\\s\\S]*Scene: mainmenu", game.Run("send MainMenu Credits", "wait 4", "mouse", "wait 4"));
    }

    [Fact]
    public void TheThirdStartAsksForARatingAndRateNowStopsAsking() {
        string folder = GameRun.NewDataFolder();
        Boot(folder, "GoogleAndroidFree");
        Boot(folder, "GoogleAndroidFree");
        Assert.Equal(2, RateControl.instance.StartCount);
        var game = Boot(folder, "GoogleAndroidFree");
        string shown = game.Run("wait 3", "show " + Rate, "send " + Rate + " RateNow", "wait 2");
        Assert.Contains("formRate active", shown);
        Assert.Contains("OpenURL: market://details?id=" + Application.identifier, shown);
        Assert.False(Active(Rate));
        Boot(folder, "GoogleAndroidFree").Run("wait 3");
        Assert.True(RateControl.instance.DontAsk);
        Assert.Equal(MainBase.Version, RateControl.instance.LastVersionRated);
        Assert.False(Active(Rate));
    }

    [Fact]
    public void RemindLaterAsksAgainEightStartsLaterAndNoThanksNever() {
        string folder = GameRun.NewDataFolder();
        Boot(folder);
        Boot(folder);
        Boot(folder).Run("wait 3", "send " + Rate + " RemindLater", "wait 2");
        Assert.False(Active(Rate));
        for (int i = 0; i < 7; i++) {
            Boot(folder);
            Assert.False(RateControl.instance.NeedShowRateScreen);
        }
        var game = Boot(folder);
        game.Run("wait 3", "send " + Rate + " NoThanks", "wait 2");
        Assert.Equal(2, RateControl.instance.ShowCount);
        Assert.False(Active(Rate));
        for (int i = 0; i < 9; i++) Boot(folder);
        Assert.True(RateControl.instance.DontAsk);
        Assert.False(RateControl.instance.NeedShowRateScreen);
    }

    [Fact]
    public void TheTenthEventAsksForARating() {
        var game = new GameRun();
        MethodInfo logEvent = typeof(RateControl).GetMethod("LogEvent", BindingFlags.Static | BindingFlags.NonPublic);
        for (int i = 0; i < 9; i++) logEvent.Invoke(null, null);
        Assert.False(RateControl.instance.NeedShowRateScreen);
        logEvent.Invoke(null, null);
        game.Run("wait 3");
        Assert.True(Active(Rate));
        Assert.Equal(0, RateControl.instance.EventCount);
    }

    [Fact]
    public void RateUsOpensTheStorePageOfThePublisher() {
        const string rateUs = "send Main/formExtras(Clone) RateUs";
        Assert.Contains("OpenURL: amzn://apps/android?p=com.garden.game", Boot(GameRun.NewDataFolder(), "AmazonAndroidFree").Run(rateUs));
        Assert.Contains("OpenURL: itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=100000001",
            Boot(GameRun.NewDataFolder(), "iOSFree").Run(rateUs));
        string os = SystemInfo.operatingSystem;
        SystemInfo.operatingSystem = "iPhone OS 12.4";
        try {
            Assert.Contains("OpenURL: itms-apps://itunes.apple.com/app/id100000002", Boot(GameRun.NewDataFolder(), "iOSFull").Run(rateUs));
        } finally {
            SystemInfo.operatingSystem = os;
        }
        Assert.DoesNotContain("OpenURL", Boot(GameRun.NewDataFolder(), "WindowsStore").Run(rateUs));
        Assert.True(RateControl.instance.DontAsk);
    }

    [Fact]
    public void AnUnpaidPurchaseFailsAndTheOfferComesBack() {
        var game = new GameRun();
        game.Run(ToMenu);
        game.Run("send MainMenu RemoveAds", "wait 1", "send " + Ads + " Buy", "wait 0.2");
        Assert.Equal("Please wait...", Text(Ads + "/PleaseWait/labelPleaseWait"));
        Assert.Contains("Purchase failed", game.Run("wait 1"));
        Assert.Equal("The purchase could not be completed.", Text(Ads + "/PleaseWait/labelPleaseWait"));
        game.Run("wait 8");
        Assert.False(Active(Ads + "/PleaseWait"));
        Assert.Equal(1f, Host.Find(Ads + "/RemoveAds").GetComponent<CanvasGroup>().alpha);
        Assert.False(Main.main.SaveData.UnlockedGame);
        Assert.Contains("Ad: rewarded video", game.Run("send " + Ads + " MaybeLater", "wait 1"));
        Assert.False(Active(Ads));
        Assert.Empty(Dialogs.Modals);
        Assert.Equal(5, Main.main.SaveData.ShowRemoveAdsCount);
    }

    static GameRun ToFrame(params string[] args) {
        var game = new GameRun(args);
        Engine.Build(() => MainExtras.BuildFrameRemoveAds(null));
        return game;
    }

    [Fact]
    public void TheFrameSlidesInOpensTheDialogAndSlidesOut() {
        var game = ToFrame();
        game.Run("send frameRemoveAds Show", "wait 2.1");
        Assert.Equal(31f, Host.Find("frameRemoveAds").transform.localPosition.y, 1);
        game.Run("click frameRemoveAds/btRemoveAds", "wait 1", "send frameRemoveAds Close", "wait 2.1");
        Assert.True(Active(Ads));
        Assert.False(Active(Ads + "/RemoveAds/btAlreadyBought"));
        Assert.False(Active("frameRemoveAds"));
    }

    [Fact]
    public void AlreadyBoughtOnIOSFindsNothingToRestore() {
        var game = ToFrame("--publisher", "iOSFree");
        game.Run("click frameRemoveAds/btRemoveAds", "wait 1", "send " + Ads + " AlreadyBought", "wait 1");
        Assert.Equal("No earlier purchase was found.", Text(Ads + "/PleaseWait/labelPleaseWait"));
        Assert.False(Main.main.SaveData.UnlockedGame);
    }

    [Fact]
    public void APaidPurchaseUnlocksSavesAndClosesTheDialog() {
        var game = ToFrame();
        Main.main.SaveData.playerList.Add(new Player("Ann"));
        game.Run("click frameRemoveAds/btRemoveAds", "wait 1");
        StandinStore.Paid = true;
        Assert.Contains("Purchase Completed - Game Unlocked", game.Run("send " + Ads + " Buy", "wait 2"));
        Assert.False(Active(Ads));
        Assert.Empty(Dialogs.Modals);
        var again = new GameRun(game.DataPath);
        Assert.True(Main.main.SaveData.UnlockedGame);
        Assert.DoesNotContain("Starting InApp", again.Output);
    }

    [Fact]
    public void CrossPromotionShowsThePublishersGamesAndOpensTheirLinks() {
        var game = ToCross(GameRun.NewDataFolder(), "GoogleAndroidFree");
        Assert.Contains("Fade In Banner - Tulip Lane", game.Output);
        Assert.Equal(new[] {"Lantern Pond", "Tulip Lane"}, Avatars());
        Assert.True(Active(Games + "/GamesArea/Tulip Lane/NewGame"));
        Assert.Equal("30% OFF", Text(Games + "/GamesArea/Lantern Pond/Discount/OffPorcentage"));
        string shown = game.Run("send " + Games + " PlayItFree", "send " + Games + " Right", "send " + Games + " PlayItFree",
            "send crosspromotion SendEmail", "send crosspromotion Facebook", "send crosspromotion Twitter", "send crosspromotion Close", "wait 4");
        Assert.Contains("OpenURL: market://details?id=com.placeholderstudio.tuliplane\n", shown);
        Assert.Contains("OpenURL: market://details?id=com.placeholderstudio.lanternpond\n", shown);
        Assert.Contains("OpenURL: mailto:support@placeholderstudio.example?subject=Garden&body=\n", shown);
        Assert.Contains("OpenURL: https://www.facebook.com/placeholderstudio/\n", shown);
        Assert.Contains("OpenURL: https://twitter.com/placeholderstudio\n", shown);
        Assert.Contains("Scene: mainmenu", shown);
    }

    [Fact]
    public void IOSGamesCycleAroundBothEnds() {
        var game = ToCross(GameRun.NewDataFolder(), "iOSFree");
        var games = crosspromotion_games.instance;
        Assert.Equal(new[] {"Moss Quest", "Tulip Lane"}, Avatars());
        Assert.Equal(1, games.CurrentAvatarPos);
        game.Run("send " + Games + " Right");
        Assert.Equal("Moss Quest", games.CurrentAvatar.Game.Name);
        Assert.Same(games.CurrentAvatar.BannerSprite, games.Banner.sprite);
        Assert.True(Active(Games + "/btMoreInfo"));
        Assert.False(Active(Games + "/btPlayFree"));
        game.Run("send " + Games + " Left");
        Assert.Equal("Tulip Lane", games.CurrentAvatar.Game.Name);
        game.Run("send " + Games + " Left");
        Assert.Equal(0, games.CurrentAvatarPos);
    }

    [Fact]
    public void AnUpdateFromALocalFolderReplacesTheList() {
        string server = GameRun.NewDataFolder();
        Directory.CreateDirectory(Path.Combine(server, "iconsbanners"));
        File.WriteAllText(Path.Combine(server, "games.txt"), "{\"Games\":[{\"Name\":\"Fern Hill\",\"AvatarImageName\":\"fern\","
            + "\"BannerImageName\":\"fern\",\"Platforms\":[{\"GamePlatform\":8,\"Link\":\"market://fern\"}]}]}");
        File.Copy(Path.Combine(Application.streamingAssetsPath, "crosspromotion/iconsbanners/tulip_banner.png"), Path.Combine(server, "iconsbanners/fern.png"));
        Environment.SetEnvironmentVariable("GARDEN_CROSSPROMOTION_URL", server + "/");
        try {
            string folder = GameRun.NewDataFolder();
            Assert.Contains("CrossPromotion - Update Completed", ToCross(folder, "GoogleAndroidFree").Output);
            var game = ToCross(folder, "GoogleAndroidFree");
            Assert.Equal(new[] {"Fern Hill"}, Avatars());
            Assert.Contains("OpenURL: market://fern", game.Run("send " + Games + " PlayItFree"));
            game = ToCross(folder, "iOSFree");
            Assert.Empty(Avatars());
            Assert.Contains("Scene: mainmenu", game.Run("send " + Games + " PlayItFree", "wait 4"));
        } finally {
            Environment.SetEnvironmentVariable("GARDEN_CROSSPROMOTION_URL", null);
        }
    }
}
