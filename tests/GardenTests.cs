/*
 * Plays the garden scene from saved data. Saved builds a save for one active player through a
 * setup callback and returns its folder. Enter restarts on that folder and walks from the main
 * menu into the garden. Checks then read tiles, buildings and statics such as IsoManager.instance,
 * Garden.garden and Main.main.player. Booting again on the same folder shows what leaving saved.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GardenTests
{
    /// <summary>
    /// Goes through the opening screens to the main menu, presses Play, and waits 8 for the garden.
    /// That is 20 in all.
    /// </summary>
    static readonly string[] Play = { "wait 8", "mouse", "wait 4", "send MainMenu Play", "wait 8" };
    /// <summary>
    /// The name of a button on the top bar is appended to this prefix.
    /// </summary>
    const string ClickTopButton = "click UI/TopInterface/bt";
    static readonly string[] Leave = { ClickTopButton + "MainMenu", "wait 8" };

    // Ann's save, the first hints seen unless hints.
    static string Saved(Action<Player> setup, bool hints = false)
    {
        var game = new GameRun();
        var p = new Player("Ann");
        // Setting the three garden hint flags marks those hints as seen. With hints=true they stay
        // unseen, and the hint test gets its dialogs.
        p.Messages.tutorial_garden1 = p.Messages.tutorial_garden2 = p.Messages.tutorial_garden3 = !hints;
        Main.main.SaveData.playerList.Add(p);
        Main.main.SaveData.ActivePlayerIndex = 0;
        setup(p);
        // Saved to the new folder, which callers reopen as a restart.
        Main.main.Save();
        return game.DataPath;
    }

    static GameRun Enter(string folder)
    {
        var game = new GameRun(folder);
        game.Run(Play);
        return game;
    }

    static BoughtItem Bought(string name, int x, int y, bool done)
    {
        return new BoughtItem
        {
            prefab_name = "Garden/prefab_" + name,
            _CTileSnap = new CTileSnapData { GridPosition = new Vector2(x, y) },
            _baseData = new BaseSpriteSave { BuldingCompleted = done, TimeWillComplete = GameEconomy.CurrentTime.AddSeconds(30) }
        };
    }

    static IsoManager Iso => IsoManager.instance;

    static CTile Tile(Vector2 c)
    {
        return Iso.GetCTile(c);
    }

    static BaseSprite Built(int x, int y)
    {
        return Tile(new Vector2(x, y)).GameObjectBuilt;
    }

    [Fact]
    public void PlayEntersTheBaseGardenWhenTheSlotHasNoScenarioItems()
    {
        var game = Enter(Saved(p => p.Garden.ListBoughtItems.Add(Bought("rose", 10, 5, true))));
        // The loading screen comes before the garden, and an interstitial ad follows.
        Assert.Matches("Scene: loadingscreen(.|\n)*Scene: garden(.|\n)*Ad: interstitial", game.Output);
        string shown = game.Run("show IsoManager/IsoObjectsWrapper/Scenario", "show Garden/GardenLabel", "show UI/frameRemoveAds");
        Assert.Matches("greenhouse active(.|\n)*GardenLabel active text=\"1\"(.|\n)*frameRemoveAds active", shown);
        // The slot has no scenario items, so the base garden is built with its greenhouse at
        // (26,10). The saved rose at (10,5) is not placed.
        Assert.Null(Built(10, 5));
        Assert.Equal("greenhouse", Built(26, 10).MyName);
        Assert.Equal(5, Garden.garden.GardenerList.Count(g => g != null));
        Assert.Equal(new[] { 12, 4 }, new[] { Garden.garden.GardenPathWay.Count, Garden.garden.GardenPool.Count });
        var rose = GardenPlants.instance.getPlantCard("rose").prefabObject;
        // The rose card's coin price is 80, its XP on buying is 16, and it unlocks at level 1.
        Assert.Equal(new[] { 80, 16, 1 }, new[] { rose.Data.PriceCoin, rose.Information.XPonBuy, rose.Data.UnlockInfo.XPLevelToUnlock });
        Assert.Equal(10, GardenPlants.instance.BuyPlantCards.Count);
    }

    [Fact]
    public void LeavingSavesTheSlotAndEnteringRebuildsItOnTheSameTiles()
    {
        var game = Enter(Saved(p =>
        {
            p.Garden.ListScenarioItem.Add(new ScenarioItem { prefab_name = "Garden/prefab_greenhouse", _CTileSnap = new CTileSnapData { GridPosition = new Vector2(25, 9) } });
            p.Garden.ListBoughtItems.Add(Bought("rose", 10, 5, true));
            p.Garden.ListBoughtItems.Add(Bought("boxwood", 12, 5, false));
            p.Garden.ListCTile.Add(new CTileSaveData { Position = new Vector2(10, 6), pathWay = new CObjectInfo { SpriteName = "s" }, spriteNoChaoName = "s" });
        }));
        Assert.Equal("rose", Built(10, 5).MyName);
        // The boxwood is still building on entry and completes during the wait.
        Assert.False(Built(12, 5).SaveData.BuldingCompleted);
        Assert.Null(Built(10, 10));
        game.Run("wait 12");
        Assert.True(Built(12, 5).SaveData.BuldingCompleted);
        Assert.Equal(10, Main.main.player.XP);
        Assert.Contains("Scene: mainmenu", game.Run(Leave));

        // A restart on the same folder. The slot's lists come back from the save in their saved
        // order.
        game = new GameRun(game.DataPath);
        var slot = Main.main.player.Garden;
        Assert.Equal(new[] { "Garden/prefab_rose", "Garden/prefab_boxwood" }, slot.ListBoughtItems.Select(b => b.prefab_name));
        Assert.Equal("Garden/prefab_greenhouse", slot.ListScenarioItem.Single().prefab_name);
        Assert.Equal(new Vector2(10, 6), slot.ListCTile.Single().Position);
        Assert.Equal(12 / 509f, slot.CompletedPercentage, 5);
        game.Run(Play);
        Assert.True(Built(12, 5).SaveData.BuldingCompleted);
        Assert.Equal("rose", Built(10, 5).MyName);
        Assert.Equal(10, Main.main.player.XP);
        // The saved path tile at (10,6) is taken back into the garden's pathways on entry.
        Assert.Contains(Tile(new Vector2(10, 6)), Garden.garden.GardenPathWay);
    }

    [Fact]
    public void GardensPickerShowsLocksAndPercentagesAndSwitchesTheSlot()
    {
        // Level 21, help off, and the second garden saved at 49%.
        var game = Enter(Saved(p => { p.XPLevel = 21; p.ShowHelp = false; p.Garden2.CompletedPercentage = 0.49f; }));
        string shown = game.Run(ClickTopButton + "Gardens", "wait 1", "show UI/dialogGardens") + "  Garden";
        // Opening the picker saves first, which prints the timing line.
        Assert.Contains("Time taken Save Dat", shown);
        // Splitting on "  Garden" plus a digit gives the text of Garden1 to Garden3 as b[1] to
        // b[3].
        string[] b = Regex.Split(shown, "  Garden\\d");
        Assert.Matches("sprite=garden_on(.|\n)*text=\"[1-9]\\d*%\"(.|\n)*GardenLock inactive", b[1]);
        // At level 21, the entry showing 20 has no lock and the entry showing 22 shows its lock.
        Assert.Matches("sprite=garden_off(.|\n)*text=\"49%\"(.|\n)*text=\"20\"(.|\n)*GardenLock inactive", b[2]);
        Assert.Matches("text=\"22\"(.|\n)*GardenLock active", b[3]);
        Assert.True(DG.Tweening.DOTween.IsTweening(Host.Find("UI/dialogGardens/Garden1").transform));
        // Clicking the locked third garden changes no scene.
        Assert.DoesNotContain("Scene:", game.Run("click UI/dialogGardens/Garden3", "wait 2"));
        Assert.Contains("Scene: garden", game.Run("click UI/dialogGardens/Garden2", "wait 8"));
        Assert.Equal(2, Main.main.player.ActiveGardenIndex);
        Assert.Contains("text=\"2\"", game.Run("show Garden/GardenLabel"));
        Assert.NotEmpty(Main.main.player.Garden.ListScenarioItem);
        Assert.Contains("dialogs:  |", game.Run(ClickTopButton + "Gardens", "wait 1", "click UI/dialogGardens/btClose", "wait 1", "dialogs"));
    }

    [Fact]
    public void GardenMenuOpensOptionsQuitsAndReturnsToTheMainMenuSaving()
    {
        var game = Enter(Saved(p => { }));
        Assert.Contains("dialogs:  |", game.Run(ClickTopButton + "ShowMenu", "wait 1", "click UI/formMenuGarden/btMenuClose", "wait 1", "dialogs"));
        // Options opens on top of the menu, so both are listed.
        Assert.Contains("dialogs: formMenuGarden, formOptions", game.Run(ClickTopButton + "ShowMenu", "wait 1", "click UI/formMenuGarden/btOptions", "wait 1", "dialogs"));
        // The slot's scenario list is still empty until Quit saves it.
        Assert.Empty(Main.main.player.Garden.ListScenarioItem);
        string quit = game.Run("click UI/formMenuGarden/btQuit", "wait 1", "dialogs");
        Assert.Matches("Time taken Save Dat(.|\n)*, formQuitGame", quit);
        Assert.NotEmpty(Main.main.player.Garden.ListScenarioItem);
        Assert.Contains("Scene: mainmenu", game.Run("click UI/formMenuGarden/btMainMenu", "wait 8"));
    }

    [Fact]
    public void DayNightZoomShowHideBoundsAndPinch()
    {
        var game = Enter(Saved(p => { }));
        bool night = Iso.Night;
        string switched = game.Run("click UI/" + (night ? "btDay" : "btNight"), "wait 3", "show UI/btDay");
        Assert.Equal(!night, Iso.Night);
        Assert.Contains("Sound: Ambience_" + (night ? "Day" : "Night"), switched);
        Assert.Contains("btDay " + (night ? "inactive" : "active"), switched);
        game.Run("click UI/CameraZoomUI/btZoomPlus", "click UI/CameraZoomUI/btZoomPlus", "click UI/CameraZoomUI/btZoomMinus");
        // Two zoom-ins and one zoom-out leave dist at 0.7, to three places.
        Assert.Equal(0.7f, CameraZoom.cameraZoom.dist, 3);
        game.Run("pinch in 60", "wait 1");
        Assert.True(CameraZoom.cameraZoom.dist > 0.75f);
        // Hiding moves btPlay down by 150, and showing brings it back to 0.
        Assert.Contains("btPlay active pos=(0.0, -150.0", game.Run("click UI/btShowHide", "wait 1", "show UI/btPlay"));
        Assert.Contains("btPlay active pos=(0.0, 0.0", game.Run("click UI/btShowHide", "wait 1", "show UI/btPlay"));
        game.Run("swipe 3000 -3000", "wait 3");
        var cam = Iso.isoCamera.GetComponent<Camera>();
        // A long swipe is clamped. The view's edge, the centre less orthographicSize times aspect
        // across and less orthographicSize down, ends within 1 of x 192 and z -192.
        Assert.InRange(cam.transform.position.x, 192 + cam.orthographicSize * cam.aspect, 193 + cam.orthographicSize * cam.aspect);
        Assert.InRange(cam.transform.position.z, -193 - cam.orthographicSize, -192 - cam.orthographicSize);
    }

    [Fact]
    public void HintsComeInOrderOnceEachAndAutoHideArrowsGoWithTheDialog()
    {
        var game = Enter(Saved(p =>
        {
            p.Coin = 100;
            p.Garden.ListScenarioItem.Add(new ScenarioItem { prefab_name = "Garden/prefab_oak", _CTileSnap = new CTileSnapData { GridPosition = new Vector2(10, 10) } });
            p.Garden.ListBoughtItems.Add(Bought("rose", 15, 15, false));
            p.Garden.ListBoughtItems[0]._baseData.TimeWillComplete = GameEconomy.CurrentTime.AddSeconds(45);
        }, true));
        // The speaker of each of hints 1 to 6, in order.
        string[] persons = { "Princess", "Jack", "Princess", "Princess", "Princess", "Jack" };
        for (int i = 0; i < persons.Length; i++)
        {
            // Hint 5 waits for the first plant to finish (the rose, 45 s after the save); the oak is none.
            if (i == 4)
                Assert.Contains("dialogTutorial inactive", game.Run("wait 3", "show UI/dialogTutorial"));
            string shown = game.Run(i == 4 ? "wait 20" : "wait 3", "show UI/dialogTutorial");
            Assert.Contains(persons[i] + " active", shown);
            // Each hint shows its translated text with {0} replaced by the player's name.
            Assert.Contains(I2.Loc.LocalizationManager.GetTranslation("tutorial_garden" + (i + 1)).Replace("{0}", "Ann"), shown);
            game.Run("click UI/dialogTutorial/btClose");
        }
        // The XP arrow shows at first. After 2 it has hidden, while the play and buy arrows stay.
        Assert.Contains("arrow_xp active", game.Run("show GardenTutorial/arrow_xp"));
        string arrows = game.Run("wait 2", "show GardenTutorial");
        Assert.Matches("arrow_play active(.|\n)*arrow_buy active(.|\n)*arrow_xp inactive", arrows);
        game.Run(Leave);
        // A second entry shows no dialog, since each hint comes only once.
        Assert.Contains("dialogs:  |", game.Run("send MainMenu Play", "wait 12", "dialogs"));
    }

    [Fact]
    public void BankedXPRaisesTheLevelWithTheCardsOfExactlyThatLevel()
    {
        var game = Enter(Saved(p => p.XPToReceive = 250));
        // Of the 250 banked, level 2 is reached with 150 left over on a bar of 200.
        Assert.Equal(new[] { 2, 150, 0 }, new[] { Main.main.player.XPLevel, Main.main.player.XP, Main.main.player.XPToReceive });
        string shown = game.Run("wait 3", "show UI/interfaceLevelUp/ScrollArea/UpgradeCardsArea", "show UI/TopInterface/XPBar");
        // Exactly two cards show, Clover and Gravel, the cards of level 2.
        Assert.Equal(2, Regex.Matches(shown, "CardLevelUp\\(Clone\\) active").Count);
        Assert.Matches("text=\"Clover\"(.|\n)*text=\"Gravel\"(.|\n)*XPValue active text=\"150/200\"", shown);
        Assert.Contains("interfaceLevelUp inactive", game.Run("click UI/interfaceLevelUp/btContinue", "wait 2", "show UI/interfaceLevelUp"));
        // The 50 spawned XP fill the 150/200 bar, raising the level to 3, which shows the Pond
        // card.
        game.Run("call XP_win.SpawnXP 0,0,0 50", "wait 2");
        Assert.Equal(3, Main.main.player.XPLevel);
        Assert.Contains("text=\"Pond\"", game.Run("show UI/interfaceLevelUp/ScrollArea/UpgradeCardsArea"));
        Main.main.player.XPLevel = Main.MaxXPLevel;
        Main.main.player.Coin = 7;
        string top = game.Run("wait 1", "show UI/TopInterface");
        // At the maximum level the XP label reads Max, and the coin label follows the new coin
        // value.
        Assert.Matches("XPLabel active text=\"Max\"(.|\n)*labelCoin active text=\"7\"", top);
    }

    [Fact]
    public void AdsComeEveryThirdEntryUntilTheRemoveAdsDialogIsDue()
    {
        var game = Enter(Saved(p => { }));
        string[] entries = { game.Output, "", "", "" };
        // entries[0] is the first entry. Each later one leaves, plays again and lists the open
        // dialogs.
        for (int i = 1; i < 4; i++)
            entries[i] = game.Run(Leave.Concat(new[] { "send MainMenu Play", "wait 8", "dialogs" }).ToArray());
        // Only the first entry shows an interstitial. The third entry opens the remove-ads dialog
        // instead of an ad.
        Assert.Equal(new[] { true, false, false, false }, entries.Select(e => e.Contains("Ad: interstitial")));
        Assert.DoesNotContain("formRemoveAds", entries[1]);
        Assert.Contains("| formRemoveAds", entries[2]);
        Assert.Equal(2, Garden.NeedShowAd);
        // With the game unlocked and the counter cleared, an entry shows no ad of any kind.
        Main.main.SaveData.UnlockedGame = true;
        Garden.NeedShowAd = 0;
        Assert.DoesNotContain("Ad:", game.Run(Leave.Concat(new[] { "send MainMenu Play", "wait 8" }).ToArray()));
    }

    [Fact]
    public void GardenersGoAroundPondsAndMissingTilesAndWalkRoadsOnly()
    {
        Enter(Saved(p => { }));
        byte[,] cost = Iso.GridArrayPathFind();
        // The path from (19,20) to (22,21) ends on the target, takes 6 cells and steps on no pond.
        var path = MovePathGrid.FindPath(cost, new Vector2(19, 20), new Vector2(22, 21));
        Assert.Equal(new Vector2(22, 21), path.Last());
        Assert.DoesNotContain(path, c => Tile(c).TemPond());
        Assert.Equal(6, path.Count);
        Assert.All(Garden.garden.GardenerList, g => Assert.True(Tile(g.LastValidGridTile).TemRoad()));
        // Takes the 16 tiles at column 10, rows 5 to 20, into a list and then destroys them.
        foreach (var tile in Enumerable.Range(5, 16).Select(y => Tile(new Vector2(10, y))).ToList())
            UnityEngine.Object.DestroyImmediate(tile.gameObject);
        // Going from (9,12) to (11,12) must now walk round the gap: 18 cells, each still on an
        // existing tile.
        path = MovePathGrid.FindPath(Iso.GridArrayPathFind(), new Vector2(9, 12), new Vector2(11, 12));
        Assert.All(path, c => Assert.NotNull(Tile(c)));
        Assert.Equal(18, path.Count);
        // With true the grid allows only roads. The road path takes 12 cells, and (10,10) was
        // destroyed, so no road path reaches it.
        path = MovePathGrid.FindPath(Iso.GridArrayPathFind(true), new Vector2(25, 12), new Vector2(18, 17));
        Assert.Equal(12, path.Count);
        Assert.All(path, c => Assert.True(Tile(c).TemRoad()));
        Assert.Empty(MovePathGrid.FindPath(Iso.GridArrayPathFind(true), new Vector2(25, 12), new Vector2(10, 10)));
    }
}
