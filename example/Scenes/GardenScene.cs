/*
 * The "garden" scene: the 509 tiles, IsoManager with its camera and wrappers, UIScript with its
 * buttons, panels and dialogs, Garden with one shop card per catalogue plant, GardenTutorial and
 * its arrows, camera bounds, pinch input and the pool of rising numbers; the garden's prefabs
 * (tile hover, footprint tile, gardener, plants, scenario items, the generic sprite object, level-up card); and the pinch
 * and swipe commands. GardenShop adds the shop's parts at the end.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using GridFramework.Grids;
using PathologicalGames;
using TMPro;
using UnityEngine;
using static SceneKit;

/// <summary>
/// Builds the garden scene's object graph and registers the prefabs and host commands it needs.
/// Register adds the scene builder, the fixed prefabs, one prefab for each catalogue name except
/// the NoPrefab names, plus the Scenario items, and the pinch and swipe commands. Build runs for
/// the "garden" scene. It creates the tiles, IsoManager, UIScript, Garden and their helpers in the
/// order their wake-up and Start code relies on. It loads plant prefabs back through Resources by
/// the paths Register used, and it calls GardenShop.Build last. Both methods read the same plants
/// XML, so shop cards and prefabs follow one list.
/// </summary>
public static class GardenScene
{
    /// <summary>
    /// Scenario items are not in the catalogue: they get prefabs of their own and are set up as
    /// fixed garden objects in Item.
    /// </summary>
    static readonly string[] Scenario = { "greenhouse", "oak" };
    /// <summary>
    /// Catalogue names with no prefab: Register skips them, and their shop cards get no
    /// prefabObject.
    /// </summary>
    static readonly string[] NoPrefab = { "pathway", "pond", "delete" };
    /// <summary>
    /// Footprint strings, one newline-separated row per line, passed to BaseGrid for both placement
    /// and path finding; any name missing here gets "2".
    /// </summary>
    static readonly Dictionary<string, string> Footprints = new Dictionary<string, string> { { "greenhouse", "111\n121\n111" }, { "bridge2", "21" } };

    public static void Register()
    {
        Engine.RegisterScene("garden", Build);
        // The hover marker is built with its renderer off.
        Engine.RegisterPrefab("Prefabs/MouseOver", () =>
        {
            var s = Sprite("MouseOver", null);
            s.GetComponent<Renderer>().enabled = false;
            return s.gameObject;
        });
        // The footprint tile, 128 by 128 like the grid spacing, with a collider so it can be
        // dragged.
        Engine.RegisterPrefab("Grid", () =>
        {
            var s = Sprite("Grid", null);
            s.gameObject.AddComponent<DragObjectMobile>();
            s.gameObject.AddComponent<BoxCollider>().size = new Vector3(128, 1, 128);
            return s.gameObject;
        });
        Engine.RegisterPrefab("Prefabs/Garden/Gardener", () =>
        {
            var g = Obj<Gardener>("Gardener");
            g.LastValidGridTile = new Vector2(25, 12);
            Sprite("Sprite", g.gameObject, "gardener");
            return g.gameObject;
        });
        Engine.RegisterPrefab("Prefabs/Garden/prefab_csprite", () =>
        {
            var s = Obj<CSprite>("prefab_csprite");
            s.referenceSprite = true;
            s.MyPrefabName = "Garden/prefab_csprite";
            Placeable(s, "2");
            return s.gameObject;
        });
        Engine.RegisterPrefab("Prefabs/Garden/Interface/CardLevelUp", () =>
        {
            var c = Obj<CardLevelUp>("CardLevelUp");
            c.sprite = Sprite("sprite", c.gameObject);
            c.NameBar = Obj("NameBar", c.gameObject);
            Obj<TextMeshPro>("label", c.NameBar);
            return c.gameObject;
        });
        // A foreach variable is fresh on each pass, so each lambda builds the prefab for its own
        // name rather than the last one.
        foreach (string name in Catalogue().Except(NoPrefab).Concat(Scenario))
        {
            Engine.RegisterPrefab("Prefabs/Garden/prefab_" + name, () => Item(name));
        }
        // Typed as "pinch in|out DELTA": any word but "in" raises a pinch out.
        Host.Commands["pinch"] = (h, w) =>
        {
            var g = new Gesture { deltaPinch = float.Parse(w[2], CultureInfo.InvariantCulture) };
            if (w[1] == "in") EasyTouch.RaisePinchIn(g);
            else EasyTouch.RaisePinchOut(g);
        };
        // Typed as "swipe DX DY": one drag gesture with that delta, numbers in invariant culture.
        Host.Commands["swipe"] = (h, w) => EasyTouch.RaiseDrag(new Gesture
        {
            deltaPosition = new Vector2(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture))
        });
    }

    /// <summary>The plant names of the shop catalogue, in its order.</summary>
    static IEnumerable<string> Catalogue()
    {
        // The cast fails if the asset is missing or not a TextAsset, so the catalogue must exist
        // before Register or Build runs.
        var xml = (TextAsset)Resources.Load("Buildings/plants");
        // ToList reads the XML once per call; a plant without a name attribute gives a null entry.
        return XDocument.Parse(xml.text).Descendants("plant").Select(p => (string)p.Attribute("name")).ToList();
    }

    static tk2dSprite Sprite(string name, GameObject parent, string sprite = null)
    {
        var s = Obj<tk2dSprite>(name, parent);
        s.gameObject.AddComponent<MeshRenderer>();
        // With no sprite name the object's own name picks the sprite, as with "MouseOver" and
        // "Grid".
        s.SetSprite(sprite ?? name);
        return s;
    }

    /// <summary>A plant or scenario object: sprite, tile snap, footprint, save list and progress bar.</summary>
    static GameObject Item(string name)
    {
        bool scenario = Scenario.Contains(name);
        var go = Obj("prefab_" + name);
        var s = go.AddComponent<CSprite>();
        s.MyName = name;
        s.MyPrefabName = "Garden/prefab_" + name;
        // The pulse effect is present but starts disabled.
        Sprite("Sprite", go, name).gameObject.AddComponent<PulseSpriteColor>().enabled = false;
        // The save type is what tells scenario items apart from bought plants when the garden is
        // saved.
        go.AddComponent<CSpriteSave>().SaveType = scenario ? CSpriteSaveType.ScenarioItem : CSpriteSaveType.BoughtItem;
        string footprint;
        Placeable(s, Footprints.TryGetValue(name, out footprint) ? footprint : "2");
        if (scenario)
        {
            // Scenario objects are the garden's own, not plants: CSprite leaves this category out of CSpriteList.
            s.Data.Category = "levelobjects";
            s.Status = BaseSprite.BuildingStatusType.Loaded;
            s.SaveData.BuldingCompleted = true;
            s.Information.CanBuyAnother = false;
            // Oak can be moved and flipped; the greenhouse can be neither.
            s.Information.CanMove = s.Information.CanFlip = name != "greenhouse";
        }
        return go;
    }

    /// <summary>What every placeable object has: tile snap, footprint and progress bar.</summary>
    static void Placeable(CSprite s, string footprint)
    {
        var go = s.gameObject;
        go.AddComponent<CTileSnap>();
        Obj("03Grid", go);
        var grid = go.AddComponent<BaseGrid>();
        // The same footprint string serves as both the placement grid and the path-finding grid,
        // and GenerateGrid needs both set first.
        grid.Grid = grid.GridPathFinding = footprint;
        grid.GenerateGrid();
        // The bar starts inactive; Fill then gives its remaining unset references blank children.
        var bar = Inactive(Obj("ProgressBar", go)).AddComponent<CBuildProgressBar>();
        bar.BaseSprite = s;
        Fill(bar);
    }

    static void Build()
    {
        // The tiles first, so they are enabled (in CTile.CTileList) when IsoManager wakes.
        var tiles = Obj("IsoGrid");
        var rect = tiles.AddComponent<RectGrid>();
        rect.Spacing = new Vector3(128, 1, 128);
        var iso = Obj("IsoManager");
        var objects = Obj("IsoObjectsWrapper", iso);
        // Positions run from 1 to 30 on each axis, and tile names and GridPosition both carry
        // these 1-based numbers.
        for (int y = 1; y <= 30; y++)
        {
            for (int x = 1; x <= 30; x++)
            {
                // A 23 by 23 square with two corners cut: 509 tiles.
                if (x < 4 || y < 4 || x > 26 || y > 26 || x + y < 12 || x + y > 48) continue;
                var t = Obj("Tile_" + x + "_" + y, tiles);
                t.transform.localPosition = MovePathGrid.CellPosition(new Vector2(x, y));
                t.AddComponent<MeshRenderer>();
                Obj("Even", t).AddComponent<MeshRenderer>();
                Obj("Odd", t).AddComponent<MeshRenderer>();
                Sprite("MyGraphic", t, "ground");
                var tile = t.AddComponent<CTile>();
                tile.GridPosition = new Vector2(x, y);
                tile.grid = rect;
                tile.gridWrapper = tiles;
                tile.objectsWrapper = objects;
            }
        }

        // IsoManager, then UIScript, then Garden: their Starts run in that order.
        var cameraWrapper = Obj("cameraWrapper", iso);
        var cam = Obj<Camera>("isoCamera", cameraWrapper);
        // 1856 is 14.5 tiles of 128; the camera sits above the board looking straight down.
        cam.transform.position = new Vector3(1856, 1000, -1856);
        cam.transform.rotation = Quaternion.Euler(90, 0, 0);
        cam.gameObject.AddComponent<CameraZoom>();
        var manager = iso.AddComponent<IsoManager>();
        manager.isoCamera = cam.gameObject.AddComponent<tk2dCamera>();
        manager.grid = rect;
        manager.cameraWrapper = cameraWrapper;
        manager.gridWrapper = tiles;
        manager.IsoObjectsWrapper = objects;
        // 3840 units on each side, the 30 grid positions times the 128 spacing.
        manager.IsoWidth = manager.IsoHeight = 30 * 128;
        // A mask of -1 has every bit set, so every layer is included.
        manager.LayerMaskDefault = manager.LayerMaskDefaultCreatingObject = -1;

        var ui = Obj("UI");
        var script = ui.AddComponent<UIScript>();
        script.Black = StartScenes.Fade("Black", ui);
        script.UICamera = Obj<Camera>("UICamera", ui).gameObject.AddComponent<tk2dCamera>();
        script.Caveira = Sprite("Caveira", ui).gameObject;
        script.labellevel = Obj<TextMeshPro>("labellevel", ui);
        script.CameraZoomUI = Obj("CameraZoomUI", ui);
        script.CameraZoomUI.AddComponent<SomeAparece>().OffSet = new Vector2(150, 0);
        script.TopInterface = Obj("TopInterface", ui);
        script.TopInterface.AddComponent<SomeAparece>().OffSet = new Vector2(0, 150);
        foreach (string n in new[] { "btBuyPathway", "btPlay", "btStore", "intefaceBuyButton" })
        {
            var panel = Obj<GardenInterface>(n, ui);
            // Each name must be a public field of UIScript of a type that takes a GardenInterface,
            // or the reflection lookup or assignment throws.
            typeof(UIScript).GetField(n).SetValue(script, panel);
            panel.gameObject.AddComponent<SomeAparece>().OffSet = new Vector2(0, -150);
        }
        var buttons = new[]
        {
            "btBuyPathway:BuyPathWay", "btPlay:PlayLevel", "btStore:Buy", "CameraZoomUI:ZoomPlus", "CameraZoomUI:ZoomMinus",
            "TopInterface:ShowMenu", "TopInterface:Gardens", "TopInterface:MainMenu", ":ShowHide", ":Day", ":Night"
        };
        // Each entry is "parent:message", and every click sends its message to UIScript on UI.
        foreach (string b in buttons)
        {
            // On the bt* panels themselves, else a child button named after its message.
            string[] p = b.Split(':');
            // An empty parent means the UI root itself; otherwise it must be a child created
            // above.
            GameObject parent = p[0] == "" ? ui : ui.transform.Find(p[0]).gameObject;
            // For example, "btPlay:PlayLevel" puts the click on the btPlay panel, while
            // "CameraZoomUI:ZoomPlus" makes a child btZoomPlus and ":Day" makes btDay under UI.
            tk2dUIItem item = p[0].StartsWith("bt") ? parent.AddComponent<tk2dUIItem>() : Obj<tk2dUIItem>("bt" + p[1], parent);
            item.sendMessageTarget = ui;
            item.SendMessageOnClickMethodName = p[1];
        }
        // These lookups only succeed because the loop above created btDay and btNight.
        script.btDay = ui.transform.Find("btDay").gameObject;
        script.btNight = ui.transform.Find("btNight").gameObject;
        var xp = Obj<XPBar>("XPBar", script.TopInterface);
        Fill(xp);
        foreach (var info in new[] { PlayerLabelInfo.Level, PlayerLabelInfo.Coin, PlayerLabelInfo.Gem })
        {
            // Named from the enum value, for example labelLevel, and each PlayerLabel shows the
            // value it is given.
            var label = Obj<TextMeshPro>("label" + info, script.TopInterface);
            label.gameObject.AddComponent<PlayerLabel>().Info = info;
        }

        var tutorial = Inactive(Obj("dialogTutorial", ui)).AddComponent<Tutorial>();
        tutorial.labelTutorialText = Obj<TextMeshPro>("labelTutorialText", tutorial.gameObject).gameObject.AddComponent<SpeakDialog>();
        tutorial.Jack = Obj("Jack", tutorial.gameObject);
        tutorial.Princess = Obj("Princess", tutorial.gameObject);
        Button("btClose", tutorial.gameObject, tutorial.gameObject, "Close");
        script.dialogTutorial = tutorial;

        script.formMenuGarden = Inactive(Obj("formMenuGarden", ui));
        script.formMenuGarden.AddComponent<formGardenMenu>();
        foreach (string m in new[] { "GardenOptions", "GardenQuit", "GardenMainMenu", "GardenMenuClose" })
            Button("bt" + m.Substring(6), script.formMenuGarden, script.formMenuGarden, m);

        script.dialogGardens = Inactive(Obj("dialogGardens", ui));
        script.dialogGardens.AddComponent<Gardens>();
        Button("btClose", script.dialogGardens, script.dialogGardens, "Close");
        int[] xpNeeded = { 1, 20, 22, 24, 26, 28 };
        // Garden numbers run from 1 to 6 and take XPNeeded from the array at i - 1, so Garden1
        // needs 1 and Garden6 needs 28.
        for (int i = 1; i <= xpNeeded.Length; i++)
        {
            var b = Obj<GardensButton>("Garden" + i, script.dialogGardens);
            b.Garden = i;
            b.XPNeeded = xpNeeded[i - 1];
            b.gameObject.AddComponent<BoxCollider>();
            var click = b.gameObject.AddComponent<tk2dUIItem>();
            click.sendMessageTarget = b.gameObject;
            click.SendMessageOnClickMethodName = "ChangeGarden";
            b.GardenButton = Sprite("GardenButton", b.gameObject, "garden_off");
            b.GardenCompletedLabel = Obj<TextMeshPro>("GardenCompletedLabel", Obj("Completed", b.gameObject));
            b.FillSprite = Obj<tk2dClippedSprite>("FillSprite", b.gameObject);
            // Fill runs after the explicit parts, so it only adds placeholders for references
            // still null.
            Fill(b);
        }

        var levelUp = Inactive(Obj("interfaceLevelUp", ui)).AddComponent<interfaceLevelUp>();
        var area = Obj<tk2dUIScrollableArea>("ScrollArea", levelUp.gameObject);
        // The scroll area's content container and the level-up card area are the same object.
        levelUp.UpgradeCardsArea = area.contentContainer = Obj("UpgradeCardsArea", area.gameObject);
        levelUp.Star = Sprite("Star", levelUp.gameObject).gameObject;
        levelUp.btContinue = Button("btContinue", levelUp.gameObject, levelUp.gameObject, "CloseLevelUp").gameObject;
        Fill(levelUp);
        script.interfaceLevelUp = levelUp.gameObject;

        var gardenObject = Obj("Garden");
        // The catalogue configures the plant prefabs before Garden loads the garden from them.
        var plants = gardenObject.AddComponent<GardenPlants>();
        var garden = gardenObject.AddComponent<Garden>();
        garden.IsoManager = manager;
        garden.frameRemoveAds = MainExtras.BuildFrameRemoveAds(ui);
        garden.Rain = Inactive(Obj("Rain", gardenObject));
        garden.GardenLabel = Obj<TextMeshPro>("GardenLabel", gardenObject);
        garden.LabelCoin = Obj<TextMeshPro>("LabelCoin", gardenObject);
        foreach (string name in Catalogue())
        {
            // A card is made for every catalogue name in catalogue order, including the NoPrefab
            // ones.
            var card = Obj<BuyPlantCard>(name, gardenObject);
            if (!NoPrefab.Contains(name))
                card.prefabObject = ((GameObject)Resources.Load("Prefabs/Garden/prefab_" + name)).GetComponent<CSprite>();
            plants.BuyPlantCards.Add(card);
        }

        var hints = Obj<GardenTutorial>("GardenTutorial");
        foreach (string n in new[] { "arrow_play", "arrow_buy", "arrow_selectcard", "arrow_confirm", "arrow_manmade", "arrow_halloween", "arrow_pathway", "arrow_xp", "arrow_gem", "arrow_gardens" })
        {
            var arrow = Inactive(Obj(n, hints.gameObject)).AddComponent<ArrowTutorial>();
            // The ones that only point at something while its hint is read go when a dialog closes.
            arrow.AutoHide = n == "arrow_xp" || n == "arrow_gem" || n == "arrow_gardens";
            // The arrows are added to the list in the order of the name array.
            hints.ArrowTutorialsList.Add(arrow);
        }

        // Markers half a tile beyond the garden's edges, each holding the view on one side.
        var bounds = Obj("CameraBounds");
        foreach (string side in new[] { "Up:1856:-192", "Down:1856:-3392", "Left:192:-1856", "Right:3392:-1856" })
        {
            string[] p = side.Split(':');
            var marker = Obj<CameraBounds2D>("Bound" + p[0], bounds);
            // The Up and Down markers sit at z -192 and -3392, which are 1.5 and 26.5 tiles of
            // 128; Left and Right use the same values on x.
            marker.transform.position = new Vector3(int.Parse(p[1]), 0, int.Parse(p[2]));
            // Each marker locks exactly one side, the one in its name.
            marker.LockUp = p[0] == "Up";
            marker.LockDown = p[0] == "Down";
            marker.LockLeft = p[0] == "Left";
            marker.LockRight = p[0] == "Right";
        }
        var touch = Obj<EasyTouch>("EasyTouch");
        // Gestures are broadcast as messages to the MobileInputs object.
        touch.useBroadcastMessage = true;
        touch.receiverObject = Obj<MobileInputs>("MobileInputs").gameObject;

        var pool = Obj<SpawnPool>("GardenPool");
        foreach (string n in new[] { "XP_win", "Coin_use", "Gem_use" })
        {
            // All three pooled numbers use the XP_win component and differ only in their name and
            // sprite.
            pool.AddPrefab(Engine.BuildAsset(() =>
            {
                var number = Obj<XP_win>(n);
                Obj<TextMeshPro>("label", number.gameObject);
                Sprite("sprite", number.gameObject, n);
                return number.gameObject;
            }));
        }

        // The shop's parts need Garden and UIScript to already be in place.
        GardenShop.Build();
    }
}
