/*
 * The base of every placeable garden object (CSprite): its names, its status (kept in its save
 * data), the save, runtime and information records from BaseSprite.cs, and the gardener building
 * it. Awake links its tile snap, footprint, sprite, pulse and progress bar. Update builds it by the
 * game clock until TimeWillComplete, then marks it completed and gives its XP. Place takes the
 * tiles under its footprint. Moving, blocking, buying and removing are in BaseSprite.Shop.cs.
 */
using System;
using DarkTonic.MasterAudio;
using UnityEngine;

public partial class BaseSprite : MonoBehaviour
{
    public enum BuildingStatusType
    {
        None,
        BuildMode,
        Placed,
        Selected,
        Loaded,
        PlacingPlant
    }

    public string MyName = string.Empty;
    public string MyPrefabName = string.Empty;
    public string MyCustomSprite = string.Empty;
    public bool referenceSprite = false;
    public bool placed = false;

    public BaseSpriteSave SaveData = new BaseSpriteSave();
    public BaseSpriteRuntinme Runtime = new BaseSpriteRuntinme();
    public BaseSpriteInfo Information = new BaseSpriteInfo();

    public Gardener GardenerWorkingOnIt;

    private CBuildProgressBar progressBar;

    /// <summary>
    /// The shop id the object is counted under (GridObjectList), matched against BuyCard.id: its
    /// name.
    /// </summary>
    public string Id
    {
        get { return MyName; }
    }

    public SpriteStatus Status
    {
        get { return SaveData._status; }
        set { SaveData._status = value; }
    }

    public bool Moving
    {
        get { return Runtime._moving; }
        set
        {
            // A move ends when the finger lifts.
            if (Runtime._moving && !value)
                EndMove();
            Runtime._moving = value;
        }
    }

    protected void Awake()
    {
        Runtime.GridPosition = GetComponent<CTileSnap>();
        Runtime.GridObjects = GetComponent<BaseGrid>();
        Transform sprite = transform.Find("Sprite");
        if (sprite != null)
            Runtime.myTK2DFrontSprite = sprite.GetComponent<tk2dSprite>();
        Runtime.PulseSprite = GetComponentInChildren<PulseSpriteColor>(true);
        progressBar = GetComponentInChildren<CBuildProgressBar>(true);
    }

    /// <summary>
    /// A placed object not yet completed shows its progress and time left; when the clock passes
    /// TimeWillComplete it is completed once and its XPonBuy rises from it. The selection made
    /// by a tap may be undone by taps from the next frame on.
    /// </summary>
    public virtual void Update()
    {
        Runtime.CanUnSelect = true;
        if (!placed || SaveData.BuldingCompleted || progressBar == null)
            return;
        double total = (SaveData.TimeWillComplete - SaveData.TimeStarted).TotalSeconds;
        double left = (SaveData.TimeWillComplete - GameEconomy.CurrentTime).TotalSeconds;
        progressBar.gameObject.SetActive(left > 0);
        progressBar.UpdatePosition((float)(1 - left / Math.Max(total, 1)), left);
        if (left > 0)
            return;
        SaveData.BuldingCompleted = true;
        XP_win.SpawnXP(transform.position, Information.XPonBuy);
    }

    /// <summary>
    /// Takes every tile under the footprint (its offsets swapped on the diagonal when flipped).
    /// With a gardener it is a new purchase: it becomes Placed and its building time starts now.
    /// </summary>
    public void Place(bool withGardener)
    {
        foreach (DragObjectMobile part in Runtime.GridObjects.GridObjectsInfo)
        {
            Vector2 offset = SaveData.Flipped < 0 ? new Vector2(part.GridPosition.y, part.GridPosition.x) : part.GridPosition;
            part.GridObject = IsoManager.instance.GetCTile(Runtime.GridPosition.Data.GridPosition + offset);
            if (part.GridObject != null)
                part.GridObject.GameObjectBuilt = this;
        }
        placed = true;
        if (withGardener)
        {
            Status = SpriteStatus.Placed;
            SaveData.TimeStarted = GameEconomy.CurrentTime;
            SaveData.TimeWillComplete = GameEconomy.CurrentTime.AddSeconds(Information.TimeToBuild);
        }
    }

    /// <summary>
    /// flip 1 turns the object over (Flipped 1 or -1), flip 0 keeps it; updateSprite shows the
    /// state on its sprite, by its flip sprites or by mirroring.
    /// </summary>
    public void Flip(int flip, bool updateSprite)
    {
        if (flip != 0)
            SaveData.Flipped = -SaveData.Flipped;
        tk2dSprite sprite = Runtime.myTK2DFrontSprite;
        if (!updateSprite || sprite == null)
            return;
        if (Information.CanFlipChangeSprite)
            sprite.SetSprite(SaveData.Flipped < 0 ? Information.FlipSprite2 : Information.FlipSprite1);
        else
            sprite.FlipX = SaveData.Flipped < 0;
    }

    /// <summary>
    /// Becomes IsoManager's selection: a placed object turns Selected, a ghost waiting for its
    /// spot turns PlacingPlant (IsoManagerInterface shows the matching panel), and it pulses.
    /// </summary>
    public void Select()
    {
        IsoManager.instance.SelectedBuilding = this;
        if (Status == SpriteStatus.Placed)
            Status = SpriteStatus.Selected;
        if (Status == SpriteStatus.BuildMode)
            Status = SpriteStatus.PlacingPlant;
        if (Runtime.PulseSprite != null)
            Runtime.PulseSprite.enabled = true;
    }

    /// <summary>
    /// Safe to call twice; IsoManager's selection is left to the caller.
    /// </summary>
    public void UnSelect()
    {
        if (Status == SpriteStatus.Selected)
            Status = SpriteStatus.Placed;
        if (Runtime.PulseSprite != null)
            Runtime.PulseSprite.enabled = false;
        UIScript.garden.UnSelect();
    }

    public void PlayFluffSFX()
    {
        MasterAudio.PlaySound(Information.SFXSelected == string.Empty ? "sfx_fluff" : Information.SFXSelected);
    }
}
