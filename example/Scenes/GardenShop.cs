/*
 * The garden's shop and placing parts: the store dialog with its three tabs, each card's parts,
 * the create-item and selected-item panels, the pathway toolbar and cursor, and the fence pieces
 * in every shape. GardenScene's builder calls Build once the garden's objects exist.
 * Commands: `tap PATH` touches the object (a placed object through its first footprint piece): the
 * mouse goes there, the tile under it gets the mouse over, and EasyTouch's tap is raised.
 * `drag PATH X Y` drags the object to the tile at grid cell X,Y through EasyTouch's drag events.
 */
using System;
using TMPro;
using UnityEngine;
using static SceneKit;

public static class GardenShop
{
    /// <summary>
    /// The tile that last got OnMouseOver from Hover. It lives across commands, so the next Hover
    /// can send OnMouseExit to it when the pointer lands on another tile. It starts null, so the
    /// first Hover sends no exit.
    /// </summary>
    static GameObject hovered;

    public static void Register()
    {
        Host.Commands["tap"] = Tap;
        Host.Commands["drag"] = Drag;
        // Each shape's prefab name is built in one of three ways, and the "fence" prefix is
        // checked first: "fence01" gives "prefab_fence01", "cross2" gives "prefab_fencecross2",
        // and "upleft" gives "prefab_fence_upleft". The lambda captures this iteration's shape and
        // name, so each path builds its own piece.
        foreach (var shape in new[] { "upleft", "downleft", "upright", "downright", "cross", "cross1", "cross2", "cross3", "cross4", "fence01", "fence02" })
        {
            string name = shape.StartsWith("fence") ? "prefab_" + shape : shape.StartsWith("cross") ? "prefab_fence" + shape : "prefab_fence_" + shape;
            Engine.RegisterPrefab("Prefabs/Garden/Fence/" + name, () => FencePiece(shape, name));
        }
    }

    /// <summary>
    /// Builds a fence piece on a root named by the long name. The root gets tile snapping, a Fence
    /// that keeps the short shape, a child "Sprite" showing the sprite of the long name, a
    /// BaseSprite naming it, and a save component marking it as a scenario item.
    /// </summary>
    static GameObject FencePiece(string shape, string name)
    {
        var go = Obj(name);
        go.AddComponent<CTileSnap>();
        go.AddComponent<Fence>().FenceName = shape;
        Obj<tk2dSprite>("Sprite", go).SetSprite(name);
        var sprite = go.AddComponent<BaseSprite>();
        sprite.MyName = name;
        // This is the registered path without its leading "Prefabs/", for example
        // "Garden/Fence/prefab_fence_upleft".
        sprite.MyPrefabName = "Garden/Fence/" + name;
        go.AddComponent<CSpriteSave>().SaveType = CSpriteSaveType.ScenarioItem;
        return go;
    }

    public static void Build()
    {
        // All three must already be in the scene. If the plants or the iso manager is missing,
        // Build throws as soon as it uses them.
        var ui = UnityEngine.Object.FindObjectOfType<UIScript>();
        var plants = UnityEngine.Object.FindObjectOfType<GardenPlants>();
        var iso = UnityEngine.Object.FindObjectOfType<IsoManager>();
        Store(ui, plants);
        // The cards already exist under the plants object; each one only gets its missing parts
        // added in place.
        foreach (var card in plants.BuyPlantCards) Card(card);

        // Each panel is handed out twice: its GardenInterface component goes to UIScript, and its
        // GameObject goes to the IsoManagerInterface added to the iso manager.
        var isoInterface = iso.gameObject.AddComponent<IsoManagerInterface>();
        var create = Obj<ISOCreateObject>("interfaceCreateItem");
        ui.interfaceCreateItem = create.gameObject.AddComponent<GardenInterface>();
        isoInterface.interfaceCreateObject = create.gameObject;
        // The labels, the currency sprite and the buttons hang under ChildInterface, but every
        // button sends its message to the panel object itself.
        create.ChildInterface = Obj("ChildInterface", create.gameObject);
        create.LabelName = Label("LabelName", create.ChildInterface);
        create.BuyPriceLabel = Label("BuyPriceLabel", create.ChildInterface);
        create.BuyCurrency = Obj<tk2dSprite>("BuyCurrency", create.ChildInterface);
        create.btConfirm = Button("btConfirm", create.ChildInterface, create.gameObject, "Confirm");
        // Of the three buttons, only Confirm gets a tk2dUIHoverDisabledItem.
        create.btConfirm.gameObject.AddComponent<tk2dUIHoverDisabledItem>();
        create.btCancel = Button("btCancel", create.ChildInterface, create.gameObject, "Cancel");
        create.btFlip = Button("btFlip", create.ChildInterface, create.gameObject, "Flip");
        create.gameObject.SetActive(false);

        // In the selected-item panel, remove, buy-another and flip are plain tk2dUIItems rather
        // than wired buttons. Remove and buy-another each hold their own price, XP and currency
        // children.
        var selected = Obj<ISOBaseObject>("interfaceItemSelected");
        ui.interfaceItemSelected = selected.gameObject.AddComponent<GardenInterface>();
        isoInterface.interfaceBaseObject = selected.gameObject;
        selected.LabelName = Label("LabelName", selected.gameObject);
        selected.Buttons = Obj("Buttons", selected.gameObject);
        selected.btRemove = Obj<tk2dUIItem>("btRemove", selected.Buttons);
        selected.btRemove.gameObject.AddComponent<tk2dUIHoverDisabledItem>();
        selected.RemovePriceLabel = Label("RemovePriceLabel", selected.btRemove.gameObject);
        selected.RemoveXPLabel = Label("RemoveXPLabel", selected.btRemove.gameObject);
        selected.RemoveCurrency = Obj<tk2dSprite>("RemoveCurrency", selected.btRemove.gameObject);
        selected.btBuyAnother = Obj<tk2dUIItem>("btBuyAnother", selected.Buttons);
        selected.btBuyAnother.gameObject.AddComponent<tk2dUIHoverDisabledItem>();
        selected.BuyPriceLabel = Label("BuyPriceLabel", selected.btBuyAnother.gameObject);
        selected.BuyXPLabel = Label("BuyXPLabel", selected.btBuyAnother.gameObject);
        selected.BuyCurrency = Obj<tk2dSprite>("BuyCurrency", selected.btBuyAnother.gameObject);
        selected.btFlip = Obj<tk2dUIItem>("btFlip", selected.Buttons);
        selected.gameObject.SetActive(false);

        Toolbar(ui);
        // The pathway cursor is an inactive child of the UI object that carries a tk2d sprite.
        ui.CursorPathway = Inactive(Obj("CursorPathway", ui.gameObject)).AddComponent<tk2dSprite>();
    }

    /// <summary>The store: close and back buttons, three tabs, each a scroll area over a card group.</summary>
    static void Store(UIScript ui, GardenPlants plants)
    {
        var store = Obj<interfaceGardenPlants>("dialogStore", ui.gameObject);
        var go = store.gameObject;
        store.btClose = Button("btClose", go, go, "Close");
        Button("btBack", go, go, "Back");
        var tabs = Obj<tk2dUIToggleButtonGroup>("Tabs", go);
        var toggles = new tk2dUIToggleButton[3];
        string[] names = { "GardenPlants", "ManMade", "Halloween" };
        // One pass per tab. Each pass builds a scroll area that scrolls along X with a visible
        // length of 840, a content container, and a card group named after the tab inside it.
        for (int i = 0; i < names.Length; i++)
        {
            var scroll = Obj<tk2dUIScrollableArea>("Scroll" + names[i], go);
            scroll.scrollAxes = tk2dUIScrollableArea.Axes.XAxis;
            scroll.VisibleAreaLength = 840;
            scroll.contentContainer = Obj("Content", scroll.gameObject);
            var group = Obj<BuyCardGroups>(names[i], scroll.contentContainer);
            toggles[i] = Obj<tk2dUIToggleButton>("tab" + names[i], tabs.gameObject);
            // The toggle gets a tk2dUIItem on the same object, and its on-state object is the
            // tab's scroll area.
            toggles[i].gameObject.AddComponent<tk2dUIItem>();
            toggles[i].onStateGO = scroll.gameObject;
            // The index picks the store fields: 0 fills the GardenPlants fields, 1 the ManMade
            // fields and 2 the Halloween fields.
            if (i == 0)
            {
                store.ScrollAreaGardenPlants = scroll;
                store.ContentGardenPlants = scroll.contentContainer;
                store.GardenPlantsGroup = group;
            }
            if (i == 1)
            {
                store.ScrollAreaManMade = scroll;
                store.ContentManMade = scroll.contentContainer;
                store.ManMadeGroup = group;
            }
            if (i == 2)
            {
                store.ScrollAreaHaloween = scroll;
                store.ContentHaloween = scroll.contentContainer;
                store.HalloweenGroup = group;
            }
        }
        // The toggles are handed to the group only after the loop, so the group gets all three.
        // Index 0 makes GardenPlants the selected tab.
        tabs.AddNewToggleButtons(toggles);
        tabs.SelectedIndex = 0;
        // The store is built inactive, then registered with both the UI and the garden plants.
        go.SetActive(false);
        ui.dialogStore = go;
        plants.interfaceGardenPlants = store;
    }

    /// <summary>A card's front (sprite, title, price, XP, owned count, lock label, info button) and back.</summary>
    static void Card(BuyPlantCard card)
    {
        var go = card.gameObject;
        // An item or hover item that is already on the card is reused instead of added again. A
        // click anywhere on the card sends "BuyItem" to the card itself.
        var item = go.GetComponent<tk2dUIItem>() ?? go.AddComponent<tk2dUIItem>();
        item.sendMessageTarget = go;
        item.SendMessageOnClickMethodName = "BuyItem";
        if (go.GetComponent<tk2dUIHoverItem>() == null) go.AddComponent<tk2dUIHoverItem>();
        var b = card.BaseInterface;
        var i = card.Interface;
        b.FrontCard = Obj("FrontCard", go);
        i.FrontCardSprite = b.FrontCard.AddComponent<tk2dSprite>();
        b.spriteItem = Obj<tk2dSprite>("spriteItem", b.FrontCard);
        // The front sprite is looked up by the card GameObject's name.
        b.spriteItem.SetSprite(go.name);
        i.labelTitle = Label("labelTitle", b.FrontCard);
        b.labelPrice = Label("labelPrice", b.FrontCard);
        b.spriteCurrency = Obj<tk2dSprite>("spriteCurrency", b.FrontCard);
        // On the front, the XP and you-have labels sit under their own holder objects; the back
        // card's copies sit directly on BackCard.
        b.labelXPFront = Label("labelXP", Obj("XP", b.FrontCard));
        b.labelYouHave = Label("labelYouHave", Obj("YouHave", b.FrontCard));
        i.Unlock_Level = Label("Unlock_Level", b.FrontCard);
        b.GlowSprite = Obj("Glow", b.FrontCard);
        b.ArrowTutorial = Inactive(Obj("ArrowTutorial", b.FrontCard)).AddComponent<ArrowTutorial>();
        // Info flips to the back, which starts inactive. There btBuy sends the same "BuyItem" as a
        // click on the card, and btClose sends "CloseInfo".
        Button("btInfo", b.FrontCard, go, "ShowInfo");
        b.BackCard = Inactive(Obj("BackCard", go));
        i.BackCardSprite = b.BackCard.AddComponent<tk2dSprite>();
        b.spriteItemBackCard = Obj<tk2dSprite>("spriteItem", b.BackCard);
        i.labelTitle2 = Label("labelTitle", b.BackCard);
        i.labelName = Label("labelName", b.BackCard);
        i.labelInfo = Label("labelInfo", b.BackCard);
        b.labelPriceBackCard = Label("labelPrice", b.BackCard);
        b.spriteCurrencyBackCard = Obj<tk2dSprite>("spriteCurrency", b.BackCard);
        b.labelNotEnough = Label("labelNotEnough", b.BackCard);
        b.labelNotEnough.gameObject.SetActive(false);
        b.labelXP = Label("labelXP", b.BackCard);
        b.labelYouHaveBackCard = Label("labelYouHave", b.BackCard);
        Button("btBuy", b.BackCard, go, "BuyItem");
        Button("btClose", b.BackCard, go, "CloseInfo");
    }

    /// <summary>The pathway toolbar: back, and the delete and pathway toggles in one group, with their labels.</summary>
    static void Toolbar(UIScript ui)
    {
        var bar = Obj<interfacePathWay>("interfacePathway", ui.gameObject);
        var go = bar.gameObject;
        ui.interfacePathway = go.AddComponent<GardenInterface>();
        // The toggle group sits on the bar itself. btBack is a plain item outside the group.
        var group = go.AddComponent<tk2dUIToggleButtonGroup>();
        Obj<tk2dUIItem>("btBack", go);
        bar.btDelete = Toggle("btDelete", go, "Delete");
        bar.btPathWay = Toggle("btPathWay", go, "Pathway");
        bar.BtPathWayOff = Obj<tk2dSprite>("off", bar.btPathWay.gameObject);
        bar.BtPathWayOn = Obj<tk2dSprite>("on", bar.btPathWay.gameObject);
        // The pathway toggle's on and off looks are two sprite children of its own object.
        bar.btPathWay.offStateGO = bar.BtPathWayOff.gameObject;
        bar.btPathWay.onStateGO = bar.BtPathWayOn.gameObject;
        bar.labelLeft = Label("labelLeft", go);
        bar.labelRight = Label("labelRight", go);
        bar.labelPathWayCoin = Label("labelPathWayCoin", go);
        bar.labelPathWayXP = Label("labelPathWayXP", go);
        group.AddNewToggleButtons(new[] { bar.btDelete, bar.btPathWay });
        go.SetActive(false);
    }

    /// <summary>
    /// Wraps a Button whose message goes to its own parent, with the toggle component added to the
    /// button's object.
    /// </summary>
    static tk2dUIToggleButton Toggle(string name, GameObject parent, string message)
    {
        return Button(name, parent, parent, message).gameObject.AddComponent<tk2dUIToggleButton>();
    }

    // The commands.

    static void Tap(Host host, string[] w)
    {
        // w[1] is the object's path. A placed object is touched through its footprint piece, not
        // its root.
        var pick = Pick(Host.Find(w[1]));
        // The tap's start and current positions are the same point, so the gesture carries no
        // movement.
        Vector2 screen = Hover(pick.transform.position);
        EasyTouch.RaiseSimpleTap(new Gesture { pickObject = pick, position = screen, startPosition = screen });
    }

    /// <summary>The finger goes from the object to the cell one tile at a time, a drag event each, a frame between.</summary>
    static void Drag(Host host, string[] w)
    {
        var pick = Pick(Host.Find(w[1]));
        // The cell is checked before any event is raised, so a bad cell throws without leaving a
        // drag half started.
        var target = new Vector2(int.Parse(w[2]), int.Parse(w[3]));
        if (CTile.getCTile(target) == null) throw new ArgumentException("no tile at " + w[2] + "," + w[3]);
        // The drag starts from the object's screen point without calling Hover. The start cell is
        // whichever tile is nearest that point.
        Vector2 from = ScreenPoint(pick.transform.position);
        var cell = Under(from).GridPosition;
        var gesture = new Gesture { pickObject = pick, startPosition = from, position = from };
        EasyTouch.RaiseDragStart(gesture);
        // The number of steps is the larger of the X and Y cell distances, and each step rounds to
        // a cell on the straight line. From (2,3) to (5,4) there are 3 steps: (3,3), (4,4), (5,4).
        // A drag onto the start cell makes no moves, only start, touch up and end.
        float steps = Mathf.Max(Mathf.Abs(target.x - cell.x), Mathf.Abs(target.y - cell.y));
        for (int i = 1; i <= steps; i++)
        {
            var tile = CTile.getCTile(new Vector2(Mathf.Round(cell.x + (target.x - cell.x) * i / steps), Mathf.Round(cell.y + (target.y - cell.y) * i / steps)));
            // A step that lands on a cell with no tile is skipped, so the next delta spans both
            // steps.
            if (tile == null) continue;
            Vector2 to = Hover(tile.transform.position);
            // The first delta is measured from the object's screen point, later ones from the
            // previous tile.
            gesture.deltaPosition = to - gesture.position;
            gesture.position = to;
            EasyTouch.RaiseDrag(gesture);
            Engine.Step();
        }
        // Touch up is raised before drag end, and both carry the last tile's position.
        EasyTouch.RaiseTouchUp(gesture);
        EasyTouch.RaiseDragEnd(gesture);
    }

    /// <summary>What a touch on the object hits: a placed object's first footprint piece, else the object.</summary>
    static GameObject Pick(GameObject go)
    {
        // Only a child named "03Grid" that has children redirects the touch. An empty grid, or
        // none at all, leaves the object itself.
        var grid = go.transform.Find("03Grid");
        return grid != null && grid.childCount > 0 ? grid.GetChild(0).gameObject : go;
    }

    static Vector3 ScreenPoint(Vector3 world)
    {
        // The z of the result is the depth. It is dropped wherever the point is assigned to a
        // Vector2.
        return IsoManager.instance.isoCamera.GetComponent<Camera>().WorldToScreenPoint(world);
    }

    /// <summary>The tile nearest the screen point.</summary>
    static CTile Under(Vector2 screen)
    {
        CTile under = null;
        float nearest = float.MaxValue;
        // Scans every tile. With the strict "<", ties go to the earlier tile in the list. An empty
        // list returns null, and then the callers' GridPosition or gameObject access throws.
        foreach (var tile in CTile.CTileList)
        {
            float d = Vector2.Distance(ScreenPoint(tile.transform.position), screen);
            if (d < nearest)
            {
                nearest = d;
                under = tile;
            }
        }
        return under;
    }

    /// <summary>Puts the mouse over the point: the tile under it gets OnMouseOver, the one left OnMouseExit.</summary>
    static Vector3 Hover(Vector3 world)
    {
        var screen = ScreenPoint(world);
        Input.SetMousePosition(screen);
        var tile = Under(screen).gameObject;
        // The exit is sent before the new over. Staying on the same tile sends OnMouseOver again
        // without an exit, and DontRequireReceiver lets tiles without those handlers pass quietly.
        if (hovered != null && hovered != tile) hovered.SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver);
        hovered = tile;
        tile.SendMessage("OnMouseOver", SendMessageOptions.DontRequireReceiver);
        return screen;
    }
}
