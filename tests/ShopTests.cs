using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests {
    const string Cards = "UI/dialogStore/ScrollGardenPlants/Content/GardenPlants/";
    const string Create = "interfaceCreateItem/ChildInterface/";
    const string Panel = "interfaceItemSelected/Buttons/";
    static readonly string[] BuyRose = {"click UI/btStore", "wait 1", "click " + Cards + "rose", "wait 1", "click " + Create + "btConfirm", "wait 4"};
    static readonly string[] Leave = {"click UI/TopInterface/btMainMenu", "wait 8"};
    static readonly string[] Play = {"send MainMenu Play", "wait 8"};

    /// <summary>Ann (XP level 3, hints seen) enters her garden from the start command; scenario names a slot's fences.</summary>
    static GameRun Enter(int coin = 1000, int gem = 50, params string[] scenario) {
        var game = new GameRun();
        var p = new Player("Ann") {Coin = coin, Gem = gem, XPLevel = 3};
        p.Messages.tutorial_garden1 = p.Messages.tutorial_garden2 = p.Messages.tutorial_garden3 = true;
        foreach (string s in scenario) {
            var w = s.Split(' ');
            p.Garden.ListScenarioItem.Add(new ScenarioItem {prefab_name = "Garden/" + w[0], _CTileSnap = new CTileSnapData {GridPosition = new Vector2(int.Parse(w[1]), int.Parse(w[2]))}});
        }
        Main.main.SaveData.playerList.Add(p);
        Main.main.Save();
        game = new GameRun(game.DataPath);
        game.Run(new[] {"wait 8", "mouse", "wait 4"}.Concat(Play).ToArray());
        return game;
    }

    static CTile Tile(int x, int y) => IsoManager.instance.GetCTile(x, y);
    static BaseSprite Ghost => IsoManager.instance._selectedBuilding;
    static string Fences => string.Join(" ", Fence.FenceList.Select(f => f.FenceName + f.Snap.Data.GridPosition));

    [Fact]
    public void StoreSortsCardsIntoTabsWithPricesLocksAndInfo() {
        var game = Enter(coin: 60);
        string shown = game.Run("click UI/btStore", "wait 1", "show " + Cards + "rose", "click UI/dialogStore/Tabs/tabHalloween", "show UI/dialogStore/ScrollHalloween/Content/Halloween/pumpkin/FrontCard");
        Assert.Contains("rose active pos=(210.0", shown);
        Assert.Contains("labelPrice active text=\"x80\"", shown);
        Assert.Contains("labelXP active text=\"+16\"", shown);
        Assert.Contains("Unlock_Level active text=\"Unlocks at level 5\"", shown);
        Assert.Contains("labelPrice inactive text=\"x3\"", shown);
        Assert.Contains("spriteCurrency active sprite=gem", shown);
        Assert.Equal(Color.red, GardenPlants.instance.getPlantCard("rose").BaseInterface.labelPrice.color);
        Assert.Equal(Color.white, GardenPlants.instance.getPlantCard("boxwood").BaseInterface.labelPrice.color);
        Assert.Equal(new[] {"pathway", "delete", "pond", "bridge1", "bridge2"}, interfaceGardenPlants.instance.ManMadeGroup.BuyCards.Select(c => c.id));
        game.Run("click UI/dialogStore/ScrollHalloween/Content/Halloween/pumpkin", "click UI/dialogStore/Tabs/tabGardenPlants");
        Assert.Null(Ghost);
        shown = game.Run("send " + Cards + "rose ShowInfo", "wait 1", "click " + Cards + "rose/BackCard/btBuy", "wait 1", "show " + Cards + "rose/BackCard");
        Assert.Contains("BackCard active", shown);
        Assert.Contains("labelNotEnough active text=\"Not enough coins!\"", shown);
        Assert.Contains("BackCard inactive", game.Run("click " + Cards + "rose/BackCard/btClose", "wait 1", "show " + Cards + "rose/BackCard"));
        game.Run("click UI/dialogStore/btClose", "wait 1");
        Assert.DoesNotContain(UIScript.garden.dialogStore, GameUtils.ModalDialogs);
        game.Run("click UI/btStore", "wait 1", "click UI/dialogStore/btBack", "wait 1");
        Assert.DoesNotContain(UIScript.garden.dialogStore, GameUtils.ModalDialogs);
    }

    [Fact]
    public void BuyingPlacesAGhostThenAGardenerBuildsItForCoinsAndXP() {
        var game = Enter();
        string shown = game.Run("click UI/btStore", "wait 1", "click " + Cards + "rose", "wait 1", "show interfaceCreateItem");
        Assert.DoesNotContain(UIScript.garden.dialogStore, GameUtils.ModalDialogs);
        Assert.Contains("LabelName active text=\"Rose\"", shown);
        Assert.Contains("BuyPriceLabel active text=\"x80\"", shown);
        Assert.Equal(new Vector2(15, 15), Ghost.Runtime.GridPosition.Data.GridPosition);
        Assert.Equal(BaseSprite.BuildingStatusType.PlacingPlant, Ghost.Status);
        game.Run("click " + Create + "btFlip");
        Assert.Equal(-1, Ghost.SaveData.Flipped);
        shown = game.Run("click " + Create + "btConfirm", "wait 1", "show rose/ProgressBar");
        Assert.Contains("labelTime active", shown);
        Assert.Equal(920, Main.main.player.Coin);
        var rose = Tile(15, 15).GameObjectBuilt;
        Assert.Contains(Garden.garden.GardenerList, g => g.ObjetoAcaoAtual == rose && g.Walking);
        game.Run("wait 3");
        Assert.True(rose.SaveData.BuldingCompleted);
        Assert.Equal(16, Main.main.player.XP);
        game.Run("click UI/btStore", "wait 1", "click " + Cards + "boxwood", "wait 1", "click " + Create + "btCancel", "wait 1");
        Assert.Equal(ActiveOperationType.Normal, IsoManager.instance.ActiveOperation);
        Assert.Null(GameObject.Find("boxwood"));
        Assert.Equal(920, Main.main.player.Coin);
    }

    [Fact]
    public void TapSelectsDragMovesAndBuyAnotherPutsAGhostBeside() {
        var game = Enter();
        game.Run(BuyRose);
        string shown = game.Run("tap rose", "wait 1", "show interfaceItemSelected");
        Assert.Contains("RemovePriceLabel active text=\"x8\"", shown);
        Assert.Contains("BuyPriceLabel active text=\"x80\"", shown);
        Assert.Contains("interfaceItemSelected inactive", game.Run("tap IsoManager/IsoObjectsWrapper/Scenario/greenhouse", "wait 1", "show interfaceItemSelected"));
        var rose = Tile(15, 15).GameObjectBuilt;
        game.Run("tap rose", "drag rose 10 12");
        Assert.Equal(rose, Tile(10, 12).GameObjectBuilt);
        Assert.Null(Tile(15, 15).GameObjectBuilt);
        game.Run("click " + Panel + "btFlip", "tap IsoGrid/Tile_5_20", "wait 1");
        Assert.Equal(-1, rose.SaveData.Flipped);
        Assert.Null(Ghost);
        game.Run("tap rose", "wait 1", "click " + Panel + "btBuyAnother", "wait 1");
        Assert.Equal(BaseSprite.BuildingStatusType.PlacingPlant, Ghost.Status);
        Assert.True((Ghost.Runtime.GridPosition.Data.GridPosition - new Vector2(10, 12)).magnitude < 1.5f);
        Assert.Equal(1, IsoManager.instance.GridObjectList.QtdeNaCena("rose"));
    }

    [Fact]
    public void RemovalIsPaidShowsItsProgressThenFreesTheTilesWithXP() {
        var game = Enter();
        game.Run(BuyRose);
        const string Owned = "show " + Cards + "rose/FrontCard/YouHave";
        Assert.Contains("YouHave active", game.Run("click UI/btStore", "wait 1", Owned, "click UI/dialogStore/btClose", "wait 1"));
        string shown = game.Run("tap rose", "wait 1", "click " + Panel + "btRemove", "wait 1", "show rose/ProgressBar");
        Assert.Contains("spriteBar active sprite=build_remove_bar", shown);
        Assert.Equal(912, Main.main.player.Coin);
        Assert.NotNull(Tile(15, 15).GameObjectBuilt);
        game.Run("wait 3");
        Assert.Null(Tile(15, 15).GameObjectBuilt);
        Assert.Null(GameObject.Find("rose"));
        Assert.Equal(36, Main.main.player.XP);
        Assert.Contains("YouHave inactive", game.Run("click UI/btStore", "wait 1", Owned));
    }

    [Fact]
    public void FencePiecesTakeTheShapeTheirNeighboursNeedAndALonePieceGoes() {
        Enter(1000, 50, "prefab_greenhouse 25 9", "Fence/prefab_fencecross 8 22", "Fence/prefab_fence01 9 22", "Fence/prefab_fence02 8 23", "Fence/prefab_fence_upleft 12 22");
        Assert.Equal("fence01(9.0, 22.0) fence02(8.0, 23.0) upright(8.0, 22.0)", Fences);
    }

    [Fact]
    public void FenceShapeRules() {
        Enter(1000, 50, "prefab_greenhouse 25 9", "Fence/prefab_fencecross 14 22", "Fence/prefab_fence01 13 22", "Fence/prefab_fence01 15 22",
            "Fence/prefab_fence02 14 23", "Fence/prefab_fence_upleft 18 22", "Fence/prefab_fence01 17 22", "Fence/prefab_fence02 18 23", "Fence/prefab_fence01 18 21");
        Engine.Run(1);
        Assert.Equal("fence01(13.0, 22.0) fence01(15.0, 22.0) fence02(14.0, 23.0) upleft(18.0, 22.0) fence01(17.0, 22.0) fence02(18.0, 23.0) fence01(18.0, 21.0) cross1(14.0, 22.0)", Fences);
    }

    [Fact]
    public void SearchSkipsPathwaysAndPutsBridgesOnPondsWholeFootprint() {
        var game = Enter();
        Main.main.player.XPLevel = 4;
        Tile(15, 15).PathWay = new CObjectInfo {SpriteName = "s"};
        game.Run("click UI/btStore", "wait 1", "click " + Cards + "rose", "wait 1");
        Assert.Equal(new Vector2(14, 14), Ghost.Runtime.GridPosition.Data.GridPosition);
        game.Run("click " + Create + "btCancel", "click UI/btStore", "wait 1", "click UI/dialogStore/Tabs/tabManMade", "click UI/dialogStore/ScrollManMade/Content/ManMade/bridge2", "wait 1");
        Assert.Equal(new Vector2(20, 20), Ghost.Runtime.GridPosition.Data.GridPosition);
        game.Run("drag bridge2 21 20");
        Assert.True(Ghost.IsBlocked());
        game.Run("drag bridge2 20 21", "click " + Create + "btConfirm", "wait 4");
        Assert.Equal(new[] {"bridge2", "bridge2"}, new[] {Tile(20, 21).GameObjectBuilt.MyName, Tile(21, 21).GameObjectBuilt.MyName});
        Assert.Equal(45, Main.main.player.Gem);
    }

    [Fact]
    public void WithoutAFitTheFirstUnpavedTileElseTheHintSaysThereIsNoSpace() {
        var game = Enter(1000, 50, "prefab_greenhouse 25 9");
        Main.main.player.XPLevel = 3;
        game.Run("click UI/btStore", "wait 1", "click UI/dialogStore/Tabs/tabManMade", "click UI/dialogStore/ScrollManMade/Content/ManMade/bridge1", "wait 1");
        Assert.Contains("there is no free pond", game.Run("show UI/dialogTutorial"));
        Assert.Null(Ghost);
        foreach (var tile in CTile.CTileList) tile.Locked = true;
        game.Run("click UI/btStore", "wait 1", "click UI/dialogStore/Tabs/tabGardenPlants", "click " + Cards + "rose", "wait 1");
        Assert.Equal(new Vector2(4, 8), Ghost.Runtime.GridPosition.Data.GridPosition);
        game.Run("click " + Create + "btCancel", "wait 1");
        foreach (var tile in CTile.CTileList) tile.PathWay = new CObjectInfo {SpriteName = "s"};
        game.Run("click UI/btStore", "wait 1", "click " + Cards + "rose", "wait 1");
        Assert.Contains("there is no free space", game.Run("show UI/dialogTutorial"));
        Assert.Equal(ActiveOperationType.Normal, IsoManager.instance.ActiveOperation);
    }

    [Fact]
    public void PaymentTakesCoinsFirstThenGemsAndWithoutMoneyTheGhostIsCancelled() {
        var game = Enter(coin: 100);
        game.Run("click UI/btStore", "wait 1", "click " + Cards + "rose", "wait 1");
        Main.main.player.Coin = 50;
        game.Run("wait 1");
        Assert.False(GameObject.Find(Create + "btConfirm").GetComponent<tk2dUIHoverDisabledItem>().Enabled);
        Assert.Contains("Sound: sfx-wrong", game.Run("send interfaceCreateItem Confirm", "wait 1"));
        Assert.Null(GameObject.Find("rose"));
        Assert.Equal(ActiveOperationType.Normal, IsoManager.instance.ActiveOperation);
        Assert.True(global::Garden.garden.GardenerList.All(g => g.LivrePraTrabalhar()));
        var p = Main.main.player;
        int ok = 0, fail = 0;
        p.Gem = 10;
        foreach (var price in new[] {new[] {5, 3}, new[] {0, 3}, new[] {0, 0}, new[] {0, 8}})
            p.EfetuaOperacaoSeTiverDinheiro(price[0], price[1], () => ok++, () => fail++);
        Assert.Equal(new[] {45, 7, 2, 1}, new[] {p.Coin, p.Gem, ok, fail});
    }

    [Fact]
    public void RemovalWithoutTheCoinsDoesNothing() {
        var game = Enter(coin: 85);
        game.Run(BuyRose);
        game.Run("tap rose", "wait 1");
        Assert.False(GameObject.Find(Panel + "btRemove").GetComponent<tk2dUIHoverDisabledItem>().Enabled);
        Assert.DoesNotContain("Gardening_GoldCoin", game.Run("click " + Panel + "btRemove", "wait 4"));
        Assert.Equal("rose", Tile(15, 15).GameObjectBuilt.name);
    }

    const string Toolbar = "UI/interfacePathway/";

    [Fact]
    public void PaintingChargesAndDrawsTheTileAndItsNeighbours() {
        var game = Enter();
        string shown = game.Run("click UI/btBuyPathway", "wait 2", "show UI/interfacePathway", "show UI/CursorPathway", "show UI/btStore");
        Assert.Contains("labelLeft active text=\"Pathway\"", shown);
        Assert.Contains("labelPathWayCoin active text=\"x10\"", shown);
        Assert.Contains("labelPathWayXP active text=\"x2\"", shown);
        Assert.Contains("CursorPathway active sprite=pathway ", shown);
        Assert.Contains("btStore inactive", shown);
        shown = game.Run("tap IsoGrid/Tile_10_12", "tap IsoGrid/Tile_11_12", "show IsoGrid/Tile_10_12/MyGraphic", "show IsoGrid/Tile_11_12/MyGraphic");
        Assert.Contains("Sound: buyroad", shown);
        Assert.Contains("MyGraphic active sprite=s_r ", shown);
        Assert.Contains("MyGraphic active sprite=s_l ", shown);
        Assert.Equal(980, Main.main.player.Coin);
        Assert.Contains(Tile(11, 12), global::Garden.garden.GardenPathWay);
    }

    [Fact]
    public void DeleteErasesFreeAndPathwayPaintsAgain() {
        var game = Enter();
        game.Run("click UI/btBuyPathway", "wait 1", "tap IsoGrid/Tile_10_12", "tap IsoGrid/Tile_11_12");
        string shown = game.Run("click " + Toolbar + "btDelete", "tap IsoGrid/Tile_11_12", "show UI/CursorPathway", "show " + Toolbar + "labelLeft", "show IsoGrid/Tile_10_12/MyGraphic");
        Assert.Contains("Sound: sfx_break", shown);
        Assert.Contains("sprite=remove_road", shown);
        Assert.Contains("text=\"Erase\"", shown);
        Assert.Contains("MyGraphic active sprite=s_ ", shown);
        Assert.Null(Tile(11, 12).PathWay);
        Assert.Equal(980, Main.main.player.Coin);
        Assert.Contains("Sound: buyroad", game.Run("click " + Toolbar + "btPathWay", "tap IsoGrid/Tile_11_12"));
        Assert.Equal("s", Tile(11, 12).PathWay.SpriteName);
    }

    static Color Tint(int x, int y) => Tile(x, y).transform.Find("MouseOver(Clone)").GetComponent<tk2dSprite>().color;

    [Fact]
    public void BackEndsPaintingAndTheHoveredTileIsTintedByWhetherATapWouldPaint() {
        var game = Enter();
        game.Run("click UI/btBuyPathway", "wait 1", "tap IsoManager/IsoObjectsWrapper/Scenario/oak");
        Assert.Equal(1000, Main.main.player.Coin);
        Assert.Equal(1f, Tint(10, 10).r);
        game.Run("tap IsoGrid/Tile_12_12");
        Assert.Equal(1f, Tint(12, 12).g);
        Assert.False(Tile(10, 10).transform.Find("MouseOver(Clone)").GetComponent<Renderer>().enabled);
        string shown = game.Run("click " + Toolbar + "btBack", "wait 2", "show UI/interfacePathway", "show UI/btStore", "show UI/CursorPathway");
        Assert.Contains("interfacePathway inactive", shown);
        Assert.Contains("btStore active", shown);
        Assert.Contains("CursorPathway inactive", shown);
    }

    [Fact]
    public void PaintedTilesComeBackCountTowardCompletionAndCarryTheWalkers() {
        var game = Enter();
        game.Run("click UI/btBuyPathway", "wait 1", "tap IsoGrid/Tile_10_12", "tap IsoGrid/Tile_11_12", "click " + Toolbar + "btBack", "wait 1");
        game.Run(Leave);
        Assert.Equal(29 / 509f, Main.main.player.Garden.CompletedPercentage, 5);
        game.Run(Play);
        Assert.Equal("s_r", Ground(10, 12));
        Assert.Contains(Tile(11, 12), global::Garden.garden.GardenPathWay);
        var road = IsoManager.instance.GridArrayPathFind(true).Clone() as byte[,];
        var all = IsoManager.instance.GridArrayPathFind();
        Assert.Equal(new[] {1, 0, 0, 255, 4, 1}, new int[] {road[9, 11], road[14, 14], road[19, 19], all[19, 19], all[24, 8], all[14, 14]});
    }

    [Fact]
    public void OnlyAFreeUnlockedTileWithoutThatPavingIsChargedElseTheTapSelects() {
        var game = Enter(coin: 15);
        Tile(12, 12).Locked = true;
        string shown = game.Run("click UI/btBuyPathway", "wait 1", "tap IsoGrid/Tile_25_13", "tap IsoGrid/Tile_12_12", "tap IsoGrid/Tile_26_10", "tap IsoGrid/Tile_10_12", "tap IsoGrid/Tile_11_12");
        Assert.Contains("Sound: sfx-wrong", shown);
        Assert.Equal(5, Main.main.player.Coin);
        Assert.Equal(new[] {false, false, true, false}, new[] {12, 26, 10, 11}.Select(x => Tile(x, x == 26 ? 10 : 12).PathWay != null));
        Assert.Null(Ghost);
        game.Run("click " + Toolbar + "btBack", "wait 1", "tap IsoGrid/Tile_26_10");
        Assert.Equal("greenhouse", Ghost.name);
    }

    static string Ground(int x, int y) {
        var g = Tile(x, y).transform.Find("MyGraphic");
        return g.gameObject.activeSelf ? g.GetComponent<tk2dSprite>().CurrentSprite.name : "-";
    }

    [Fact]
    public void GroundSpritesFollowTheSamePavingOnEachSideAndTilesSwitchLists() {
        var game = Enter();
        game.Run("click UI/btBuyPathway", "wait 1", "tap IsoGrid/Tile_4_8", "tap IsoGrid/Tile_5_8", "tap IsoGrid/Tile_4_9", "click " + Toolbar + "btBack", "wait 1",
            "click UI/btStore", "wait 1", "click UI/dialogStore/Tabs/tabManMade");
        interfaceGardenPlants.instance.ManMadeGroup.BuyCards.First(c => c.id == "pond").GetComponent<tk2dUIItem>().SimulateClick();
        Assert.Contains("labelLeft active text=\"Pond\"", game.Run("wait 1", "tap IsoGrid/Tile_6_8", "show " + Toolbar + "labelLeft"));
        Assert.Equal("s_rd s_l s_u p_", string.Join(" ", Ground(4, 8), Ground(5, 8), Ground(4, 9), Ground(6, 8)));
        Assert.Contains(Tile(6, 8), global::Garden.garden.GardenPool);
        game.Run("click " + Toolbar + "btBack", "wait 1", "click UI/btBuyPathway", "wait 1", "tap IsoGrid/Tile_6_8", "click " + Toolbar + "btDelete", "tap IsoGrid/Tile_4_8");
        Assert.Equal("- s_rl s_ s_l", string.Join(" ", Ground(4, 8), Ground(5, 8), Ground(4, 9), Ground(6, 8)));
        Assert.DoesNotContain(Tile(6, 8), global::Garden.garden.GardenPool);
        Assert.Contains(Tile(6, 8), global::Garden.garden.GardenPathWay);
        Assert.DoesNotContain(Tile(4, 8), global::Garden.garden.GardenPathWay);
    }
}
