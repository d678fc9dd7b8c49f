/*
 * Drives the garden's store, placement, selection, removal and pathway painting through scripted
 * commands, and checks coins, gems, XP, tile occupancy and ground sprites. Enter writes a save
 * with one player at XP level 3 whose garden tutorials are marked seen, plus optional scenario
 * items given as "prefab x y". It then reopens the folder, boots through the main menu and presses
 * Play, so each test starts inside the garden. Tests act through store cards, the create-item and
 * selected-item panels and the pathway bar, then read IsoManager, Garden and tile state. Ghost and
 * Cell follow the building being placed or selected, and Ground turns tile coordinates into ground
 * sprite names.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// Hierarchy prefixes for the store dialog and its garden-plant and man-made card lists.
    /// </summary>
    const string Store = "UI/dialogStore/", Cards = Store + "ScrollGardenPlants/Content/GardenPlants/", ManMade = Store + "ScrollManMade/Content/ManMade/";
    /// <summary>
    /// Command strings that open the store or the pathway bar, plus path prefixes for the
    /// create-item panel, the selected-item buttons and the pathway bar.
    /// </summary>
    const string Shop = "click UI/btStore\nwait 1", Create = "interfaceCreateItem/ChildInterface/", Panel = "click interfaceItemSelected/Buttons/", Bar = "click UI/interfacePathway/", Paint = "click UI/btBuyPathway\nwait 1";
    const string Scenario = "IsoManager/IsoObjectsWrapper/Scenario/", Back = "click UI/interfacePathway/btBack\nwait 1", Tab = "click UI/dialogStore/Tabs/tab", Rose = "click " + Cards + "rose", Confirm = "click " + Create + "btConfirm", Cancel = "click " + Create + "btCancel";
    /// <summary>
    /// Opens the store, picks the rose, confirms and waits long enough for the build to finish.
    /// </summary>
    static readonly string[] BuyRose = { Shop, Rose, "wait 1", Confirm, "wait 4" };

    // Ann (XP level 3, hints seen) enters her garden; scenario fills her slot.
    static GameRun Enter(int coin = 1000, params string[] scenario)
    {
        var game = new GameRun();
        var p = new Player("Ann") { Coin = coin, Gem = 50, XPLevel = 3 };
        // Marking the garden tutorials seen keeps their hints from opening over the store.
        p.Messages.tutorial_garden1 = p.Messages.tutorial_garden2 = p.Messages.tutorial_garden3 = true;
        // Each entry splits on spaces into prefab, x and y; e.g. "prefab_greenhouse 25 9" places
        // Garden/prefab_greenhouse at grid (25, 9).
        foreach (string[] w in scenario.Select(s => s.Split(' ')))
            p.Garden.ListScenarioItem.Add(new ScenarioItem { prefab_name = "Garden/" + w[0], _CTileSnap = new CTileSnapData { GridPosition = new Vector2(int.Parse(w[1]), int.Parse(w[2])) } });
        Main.main.SaveData.playerList.Add(p);
        Main.main.Save();
        // Reopening the folder makes the garden load from the written save.
        game = new GameRun(game.DataPath);
        // Boots past the title, presses Play and waits until the garden is loaded.
        game.Run("wait 8", "mouse", "wait 4", "send MainMenu Play", "wait 8");
        return game;
    }

    static CTile Tile(int x, int y) => IsoManager.instance.GetCTile(x, y);
    static string Tap(int x, int y) => "tap IsoGrid/Tile_" + x + "_" + y;
    /// <summary>
    /// Null when nothing is being placed or selected, as the tests check after a cancel or a
    /// deselect.
    /// </summary>
    static BaseSprite Ghost => IsoManager.instance._selectedBuilding;
    static Vector2 Cell => Ghost.Runtime.GridPosition.Data.GridPosition;
    static System.Collections.Generic.List<CTile> Roads => Garden.garden.GardenPathWay;
    static bool Enabled(string path) => Host.Find(path).GetComponent<tk2dUIHoverDisabledItem>().Enabled;

    static void Has(string text, params string[] parts)
    {
        foreach (string part in parts) Assert.Contains(part, text);
    }

    /// <summary>
    /// Takes x, y pairs and gives, for each tile, the sprite of its active MyGraphic child or "-"
    /// when hidden; e.g. Ground(10, 12, 11, 12) after painting both gives "s_r s_l".
    /// </summary>
    static string Ground(params int[] xy) => string.Join(" ", Enumerable.Range(0, xy.Length / 2).Select(i => Tile(xy[2 * i], xy[2 * i + 1]).transform.Find("MyGraphic"))
        .Select(g => g.gameObject.activeSelf ? g.GetComponent<tk2dSprite>().CurrentSprite.name : "-"));

    [Fact]
    public void StoreTabsPricesLocksAndInfo()
    {
        // 60 coins is less than the rose's 80.
        var game = Enter(60);
        string shown = game.Run(Shop, "show " + Cards + "rose", Tab + "Halloween", "show " + Store + "ScrollHalloween/Content/Halloween/pumpkin/FrontCard");
        Has(shown, "rose active pos=(210.0", "labelPrice active text=\"x80\"", "labelXP active text=\"+16\"", "Unlock_Level active text=\"Unlocks at level 5\"", "labelPrice inactive text=\"x3\"", "spriteCurrency active sprite=gem");
        // The rose's price turns red because 80 exceeds the 60 coins held; the boxwood's stays
        // white.
        Assert.Equal(new[] { Color.red, Color.white }, new[] { "rose", "boxwood" }.Select(n => GardenPlants.instance.getPlantCard(n).BaseInterface.labelPrice.color));
        // Clicking the locked card, which unlocks at level 5, starts no placement.
        game.Run("click " + Store + "ScrollHalloween/Content/Halloween/pumpkin", Tab + "GardenPlants");
        Assert.Null(Ghost);
        const string Info = Cards + "rose/BackCard";
        // Buying from the card's info side with too few coins shows the not-enough label instead.
        Assert.Contains("labelNotEnough active text=\"Not enough coins!\"", game.Run("send " + Cards + "rose ShowInfo", "wait 1", "click " + Info + "/btBuy", "wait 1", "show " + Info));
        Assert.Contains("BackCard inactive", game.Run("click " + Info + "/btClose", "wait 1", "show " + Info));
        // Both close and back remove the store from the modal dialogs.
        foreach (string bt in new[] { "btClose", "btBack" })
        {
            game.Run(Shop, "click " + Store + bt, "wait 1");
            Assert.DoesNotContain(UIScript.garden.dialogStore, GameUtils.ModalDialogs);
        }
    }

    [Fact]
    public void BuyPlacesAGhostAGardenerBuilds()
    {
        var game = Enter();
        var shown = game.Run(Shop, Rose, "wait 1", "show interfaceCreateItem");
        // Choosing a card closes the store and opens the create-item panel with the card's name
        // and price.
        Assert.DoesNotContain(UIScript.garden.dialogStore, GameUtils.ModalDialogs);
        Has(shown, "LabelName active text=\"Rose\"", "BuyPriceLabel active text=\"x80\"");
        // A new ghost starts at tile (15, 15) in the placing state.
        Assert.Equal(new Vector2(15, 15), Cell);
        Assert.Equal(BaseSprite.BuildingStatusType.PlacingPlant, Ghost.Status);
        game.Run("click " + Create + "btFlip");
        Assert.Equal(-1, Ghost.SaveData.Flipped);
        Assert.Contains("labelTime active", game.Run(Confirm, "wait 1", "show rose/ProgressBar"));
        // Confirm charges at once: 1000 - 80 = 920, before the build ends.
        Assert.Equal(920, Main.main.player.Coin);
        var rose = Tile(15, 15).GameObjectBuilt;
        // Single requires exactly one gardener walking to the new rose.
        var builder = Garden.garden.GardenerList.Single(g => g.ObjetoAcaoAtual == rose && g.Walking);
        game.Run("wait 3");
        Assert.True(rose.SaveData.BuldingCompleted);
        // The XP earned matches the +16 shown on the card.
        Assert.Equal(16, Main.main.player.XP);
        game.Run("wait 10");
        // After finishing, the builder walks away from the rose's tile.
        Assert.NotEqual(new Vector2(15, 15), builder.LastValidGridTile);
        game.Run(Shop, "click " + Cards + "boxwood", "wait 1", Cancel, "wait 1");
        Assert.Equal(ActiveOperationType.Normal, IsoManager.instance.ActiveOperation);
        Assert.Null(GameObject.Find("boxwood"));
        // With every gardener busy, Confirm cancels the purchase.
        game.Run(Shop, "click " + Cards + "boxwood", "wait 1");
        // Giving every gardener the ghost as its current object makes them all busy.
        Garden.garden.GardenerList.ForEach(g => g.ObjetoAcaoAtual = Ghost);
        game.Run(Confirm, "wait 1");
        Assert.Equal(ActiveOperationType.Normal, IsoManager.instance.ActiveOperation);
        Assert.Null(GameObject.Find("boxwood"));
        // Placement through IsoManager directly still succeeds with the rose prefab.
        IsoManager.instance.prepareToBuildAndWaitPosition("Garden/prefab_rose");
        Assert.True(IsoManager.instance.PlaceBuild(true));
    }

    [Fact]
    public void SelectMoveFlipBuyAnother()
    {
        var game = Enter();
        var shown = game.Run(BuyRose.Concat(new[] { "tap rose", "wait 1", "show interfaceItemSelected" }).ToArray());
        // A built rose's panel shows both a removal price of 8 and a buy price of 80.
        Has(shown, "RemovePriceLabel active text=\"x8\"", "BuyPriceLabel active text=\"x80\"");
        // A scenario oak has no buy-another button.
        Has(game.Run("tap " + Scenario + "oak", "wait 1", "show interfaceItemSelected"), "LabelName active text=\"Oak\"", "btBuyAnother inactive");
        // Tapping the greenhouse opens no selection panel.
        Assert.Contains("interfaceItemSelected inactive", game.Run("tap " + Scenario + "greenhouse", "wait 1", "show interfaceItemSelected"));
        var rose = Tile(15, 15).GameObjectBuilt;
        game.Run("tap rose", "drag rose 10 12");
        // Dragging moves the occupancy from (15, 15) to (10, 12).
        Assert.Equal(rose, Tile(10, 12).GameObjectBuilt);
        Assert.Null(Tile(15, 15).GameObjectBuilt);
        // Tile (10, 10) holds the scenario oak, so this drag is refused and the rose stays at (10,
        // 12) unblocked.
        game.Run("drag rose 10 10");
        Assert.Equal(rose, Tile(10, 12).GameObjectBuilt);
        Assert.False(rose.IsBlocked());
        // Tapping a free tile after the flip deselects, leaving no ghost.
        game.Run(Panel + "btFlip", Tap(5, 20), "wait 1");
        Assert.Equal(-1, rose.SaveData.Flipped);
        Assert.Null(Ghost);
        game.Run("tap rose", "wait 1", Panel + "btBuyAnother", "wait 1");
        Assert.Equal(BaseSprite.BuildingStatusType.PlacingPlant, Ghost.Status);
        // Buy Another puts a new ghost within 1.5 cells of the original while the scene still
        // holds one rose.
        Assert.True((Cell - new Vector2(10, 12)).magnitude < 1.5f);
        Assert.Equal(1, IsoManager.instance.GridObjectList.QtdeNaCena("rose"));
        game.Run(Cancel, "wait 1", "tap rose", "wait 1");
        // After cancel and reselect the panel is back at full scale.
        Assert.Equal(Vector3.one, Host.Find("interfaceItemSelected").transform.localScale);
        // A footprint part whose parent is a root falls back to itself.
        new GameObject("part").AddComponent<DragObjectMobile>().transform.parent = new GameObject("top").transform;
        // The next frames must run without exceptions from the orphan footprint part.
        Assert.DoesNotContain("Exception", game.Run("wait 1"));
    }

    [Fact]
    public void RemovalPaysWaitsFreesTilesGivesXP()
    {
        var game = Enter();
        const string Owned = "show " + Cards + "rose/FrontCard/YouHave";
        // The owned marker appears on the card once the player has a rose.
        Assert.Contains("YouHave active", game.Run(BuyRose.Concat(new[] { Shop, Owned, "click " + Store + "btClose", "wait 1" }).ToArray()));
        Assert.Contains("spriteBar active sprite=build_remove_bar", game.Run("tap rose", "wait 1", Panel + "btRemove", "wait 1", "show rose/ProgressBar"));
        // Removal charges the 8 shown earlier: 920 - 8 = 912, and the progress bar shows the
        // removal sprite.
        Assert.Equal(912, Main.main.player.Coin);
        game.Run("wait 3");
        // Three seconds later the tile and the object are gone and XP has risen from 16 to 36.
        Assert.Null(Tile(15, 15).GameObjectBuilt);
        Assert.Null(GameObject.Find("rose"));
        Assert.Equal(36, Main.main.player.XP);
        Assert.Contains("YouHave inactive", game.Run(Shop, Owned));
    }

    [Fact]
    public void FencesTakeTheirNeighboursShape()
    {
        const string F = "Fence/prefab_fence";
        // A greenhouse plus fence groups around (8, 22), (14, 22) and (18, 22), and one more fence
        // at (6, 25).
        Enter(0, "prefab_greenhouse 25 9", F + "cross 8 22", F + "01 9 22", F + "02 8 23", F + "_upleft 6 25", F + "cross 14 22", F + "01 13 22", F + "01 15 22",
            F + "02 14 23", F + "_upleft 18 22", F + "01 17 22", F + "02 18 23", F + "01 18 21");
        // Saved names are recomputed from neighbours: the cross at (8, 22) becomes upright, (14,
        // 22) becomes cross1, (18, 22) stays upleft, and (6, 25) gives "-" because FenceList holds
        // no fence there.
        Assert.Equal("upright cross1 upleft -", string.Join(" ", new[] { 8, 14, 18, 6 }.Select(x => Fence.FenceList.Find(f => f.Snap.Data.GridPosition == new Vector2(x, x == 6 ? 25 : 22))?.FenceName ?? "-")));
    }

    [Fact]
    public void SearchSkipsPavingBridgesNeedPonds()
    {
        var game = Enter();
        Main.main.player.XPLevel = 4;
        // Paving (15, 15) makes the ghost start on the next free tile, (14, 14).
        Tile(15, 15).PathWay = new CObjectInfo { SpriteName = "s" };
        game.Run(Shop, Rose, "wait 1");
        Assert.Equal(new Vector2(14, 14), Cell);
        game.Run(Cancel, Shop, Tab + "ManMade");
        // Picking a man-made card by index must start placement without exceptions.
        Assert.DoesNotContain("Exception", game.Run("click " + ManMade + "#2", "wait 1"));
        Assert.Equal(BaseSprite.BuildingStatusType.PlacingPlant, Ghost.Status);
        game.Run(Cancel, Shop, Tab + "ManMade", "click " + ManMade + "bridge2", "wait 1");
        // The bridge ghost starts at (20, 20).
        Assert.Equal(new Vector2(20, 20), Cell);
        game.Run("drag bridge2 21 20");
        // At (21, 20) the confirm button is hidden; at (20, 21) the bridge spans (20, 21) and (21,
        // 21).
        Assert.False(Host.Find(Create + "btConfirm").activeSelf);
        game.Run("drag bridge2 20 21", Confirm, "wait 4");
        Assert.Equal("bridge2 bridge2", Tile(20, 21).GameObjectBuilt.name + " " + Tile(21, 21).GameObjectBuilt.name);
        // The bridge costs gems: 50 - 45 = 5.
        Assert.Equal(45, Main.main.player.Gem);
        Assert.Equal(4, IsoManager.instance.GridArrayPathFind(true)[19, 20]);
    }

    [Fact]
    public void NoFitFallsBackElseNoSpaceHint()
    {
        var game = Enter(1000, "prefab_greenhouse 25 9");
        game.Run(Shop, Tab + "ManMade", "click " + ManMade + "bridge1", "wait 1");
        // With only the greenhouse in the scenario, the pond-bridge card shows the no-pond hint
        // and places nothing.
        Assert.Contains("there is no free pond", game.Run("show UI/dialogTutorial"));
        Assert.Null(Ghost);
        // With every tile locked, the rose still gets a ghost, at (4, 8).
        foreach (var tile in CTile.CTileList) tile.Locked = true;
        game.Run(Shop, Tab + "GardenPlants", Rose, "wait 1");
        Assert.Equal(new Vector2(4, 8), Cell);
        game.Run(Cancel, "wait 1");
        // Paving every tile leaves no spot at all, so the no-space hint appears.
        foreach (var tile in CTile.CTileList) tile.PathWay = new CObjectInfo { SpriteName = "s" };
        Assert.Contains("there is no free space", game.Run(Shop, Rose, "wait 1", "show UI/dialogTutorial"));
    }

    [Fact]
    public void PaymentCoinsFirstThenGemsElseNothing()
    {
        var game = Enter(100);
        game.Run(Shop, Rose, "wait 1");
        // Lowering coins to 50, below the rose's 80, during placement disables confirm after a
        // frame; a forced Confirm plays the wrong sound and drops the ghost.
        Main.main.player.Coin = 50;
        game.Run("wait 1");
        Assert.False(Enabled(Create + "btConfirm"));
        Assert.Contains("Sound: sfx-wrong", game.Run("send interfaceCreateItem Confirm", "wait 1"));
        Assert.Null(GameObject.Find("rose"));
        Assert.Equal(ActiveOperationType.Normal, IsoManager.instance.ActiveOperation);
        var p = Main.main.player;
        int ok = 0, fail = 0;
        p.Gem = 10;
        // The expected totals fit this trace, starting at 50 coins and 10 gems: 5 coins paid (45),
        // then 3 gems (7), the free price calls neither callback, and 8 gems fails.
        foreach (var price in new[] { new[] { 5, 3 }, new[] { 0, 3 }, new[] { 0, 0 }, new[] { 0, 8 } })
            p.EfetuaOperacaoSeTiverDinheiro(price[0], price[1], () => ok++, () => fail++);
        Assert.Equal(new[] { 45, 7, 2, 1 }, new[] { p.Coin, p.Gem, ok, fail });
        // With 45 coins the oak's remove button is disabled and the oak and the coins stay as they
        // were.
        game.Run("tap " + Scenario + "oak", "wait 1", Panel + "btRemove", "wait 1");
        Assert.False(Enabled("interfaceItemSelected/Buttons/btRemove"));
        Assert.Equal("oak 45", Tile(10, 10).GameObjectBuilt.name + " " + p.Coin);
    }

    [Fact]
    public void PaintChargesAndDraws()
    {
        var game = Enter();
        var shown = game.Run(Paint, "wait 1", "show UI/interfacePathway", "show UI/CursorPathway", "show UI/btStore");
        // Painting shows 10 coins and 2 XP per tile and hides the store button.
        Has(shown, "labelLeft active text=\"Pathway\"", "labelPathWayCoin active text=\"x10\"", "labelPathWayXP active text=\"x2\"", "CursorPathway active sprite=pathway ", "btStore inactive");
        Assert.Contains("Sound: buyroad", game.Run(Tap(10, 12), Tap(11, 12)));
        // Two joined tiles get matching right and left sprites.
        Assert.Equal("s_r s_l", Ground(10, 12, 11, 12));
        // Two tiles at 10 coins each: 1000 - 20 = 980.
        Assert.Equal(980, Main.main.player.Coin);
    }

    [Fact]
    public void DeleteErasesPathwayPaints()
    {
        var game = Enter();
        game.Run(Paint, Tap(10, 12), Tap(11, 12));
        // Erase mode swaps the cursor sprite and the bar's label.
        string shown = game.Run(Bar + "btDelete", Tap(11, 12), "show UI/CursorPathway", "show UI/interfacePathway/labelLeft");
        Has(shown, "Sound: sfx_break", "sprite=remove_road", "text=\"Erase\"");
        // Erasing (11, 12) turns (10, 12) back into a lone "s_", and nothing is refunded.
        Assert.Equal("s_ -", Ground(10, 12, 11, 12));
        Assert.Equal(980, Main.main.player.Coin);
        // Switching back to the pathway button paints again.
        Assert.Contains("Sound: buyroad", game.Run(Bar + "btPathWay", Tap(11, 12)));
        Assert.Equal("s_l", Ground(11, 12));
    }

    /// <summary>
    /// Reads the tint of the hover marker placed on a tile.
    /// </summary>
    static tk2dSprite Hover(int x, int y) => Tile(x, y).transform.Find("MouseOver(Clone)").GetComponent<tk2dSprite>();

    [Fact]
    public void BackEndsPaintingHoverTints()
    {
        var game = Enter();
        // In paint mode, tapping the oak's tile charges nothing and tints its hover with full red.
        game.Run(Paint, "tap " + Scenario + "oak");
        Assert.Equal(1000, Main.main.player.Coin);
        Assert.Equal(1f, Hover(10, 10).color.r);
        game.Run(Tap(12, 12));
        // A free tile gets full green, and the earlier hover is hidden.
        Assert.Equal(1f, Hover(12, 12).color.g);
        Assert.False(Hover(10, 10).GetComponent<Renderer>().enabled);
        // Back closes the bar and shows the store button again.
        Has(game.Run(Back, "wait 1", "show UI/interfacePathway", "show UI/btStore"), "interfacePathway inactive", "btStore active");
    }

    [Fact]
    public void PavingIsKeptCountedAndWalked()
    {
        var game = Enter();
        // Painting, closing the bar and returning to the main menu saves the garden.
        game.Run(Paint, Tap(10, 12), Tap(11, 12), Back, "click UI/TopInterface/btMainMenu", "wait 8");
        Assert.Equal(29 / 509f, Main.main.player.Garden.CompletedPercentage, 5);
        game.Run("send MainMenu Play", "wait 8");
        // After Play the pathway is reloaded from the save.
        Assert.Equal("s_r", Ground(10, 12));
        Assert.Contains(Tile(11, 12), Roads);
        var road = (byte[,])IsoManager.instance.GridArrayPathFind(true).Clone();
        var all = IsoManager.instance.GridArrayPathFind();
        Assert.Equal(new[] { 1, 0, 0, 255, 4, 1 }, new int[] { road[9, 11], road[14, 14], road[19, 19], all[19, 19], all[24, 8], all[14, 14] });
    }

    [Fact]
    public void WhichTapsChargeOrSelect()
    {
        // 15 coins cover only one tile at 10.
        var game = Enter(15);
        Tile(12, 12).Locked = true;
        // The taps hit the greenhouse area, the locked tile and two free tiles; at least one is
        // refused with the wrong sound.
        Assert.Contains("Sound: sfx-wrong", game.Run(Paint, Tap(25, 13), Tap(12, 12), Tap(26, 10), Tap(10, 12), Tap(11, 12)));
        // Only (10, 12) is charged: 15 - 10 = 5 leaves too little for (11, 12).
        Assert.Equal(5, Main.main.player.Coin);
        Assert.Equal("- - s_ -", Ground(12, 12, 26, 10, 10, 12, 11, 12));
        Assert.Null(Ghost);
        // Once painting ends, the same tap on (26, 10) selects the greenhouse.
        game.Run(Back, Tap(26, 10));
        Assert.Equal("greenhouse", Ghost.name);
    }

    [Fact]
    public void SpritesFromSidesAndLists()
    {
        var game = Enter();
        game.Run(Paint, Tap(4, 8), Tap(5, 8), Tap(4, 9), Back, Shop, Tab + "ManMade");
        // SimulateClick picks the pond card by id.
        interfaceGardenPlants.instance.ManMadeGroup.BuyCards.First(c => c.id == "pond").GetComponent<tk2dUIItem>().SimulateClick();
        Assert.Contains("text=\"Pond\"", game.Run("wait 1", Tap(6, 8), "show UI/interfacePathway/labelLeft"));
        // The corner at (4, 8) with neighbours right and below gets s_rd, its neighbours s_l and
        // s_u, and the pond tile p_.
        Assert.Equal("s_rd s_l s_u p_", Ground(4, 8, 5, 8, 4, 9, 6, 8));
        Assert.Contains(Tile(6, 8), Garden.garden.GardenPool);
        // Painting road over the pond and erasing (4, 8) makes the remaining sprites recompute.
        game.Run(Back, Paint, Tap(6, 8), Bar + "btDelete", Tap(4, 8));
        // (5, 8) now joins (6, 8) on its right, (6, 8) becomes s_l, and (4, 9) is left alone as
        // "s_".
        Assert.Equal("- s_r s_ s_l", Ground(4, 8, 5, 8, 4, 9, 6, 8));
        // The painted-over pond leaves GardenPool and joins the roads, while the erased tile
        // leaves the roads.
        Assert.DoesNotContain(Tile(6, 8), Garden.garden.GardenPool);
        Assert.Contains(Tile(6, 8), Roads);
        Assert.DoesNotContain(Tile(4, 8), Roads);
    }
}
