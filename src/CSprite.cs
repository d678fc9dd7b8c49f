/*
 * Holds the price and unlock data of a buyable decoration, and the component that runs its
 * purchase. Every enabled sprite that is not a reference sprite and not in the "levelobjects"
 * category sits in the static CSpriteList, which CountNotBuildMode scans. A purchase goes from Buy
 * to the gardener callback BuyFinish, then to the player's payment check. If payment succeeds,
 * BuyWithGardener sends the gardener to the tile and places the sprite. A failure at either stage
 * ends in BuyCancel. A sprite marked Loaded skips this flow and is placed with Place(false) in
 * Start.
 */
using System;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.Analytics;

[Serializable]
public class CSpriteInfoUnlock
{
    public int XPLevelToUnlock;
    public bool Unlocked = true;
}

[Serializable]
public class CSpriteInfo
{
    public string Category;
    public int MaxQtde;
    public int PriceCoin;
    public int PriceGem;
    public int QtdeMaxima = 10;
    public CSpriteInfoUnlock UnlockInfo;

    /// <summary>
    /// The gem price wins whenever it is positive: PriceCoin 50 with PriceGem 0 gives 50, and
    /// PriceCoin 50 with PriceGem 3 gives 3.
    /// </summary>
    public float PriceValue
    {
        get { return PriceGem > 0 ? PriceGem : PriceCoin; }
    }

    /// <summary>
    /// Follows the same rule as PriceValue, so the label always matches the amount it returns.
    /// </summary>
    public string PriceCurrency
    {
        get { return PriceGem > 0 ? "gem" : "micro_coin_price"; }
    }
}

public class CSpriteList
{
    public List<CSprite> items = new List<CSprite>();

    /// <summary>
    /// Counts sprites that are out of build mode and have finished construction; a sprite meeting
    /// only one of the two conditions is not counted.
    /// </summary>
    public int CountNotBuildMode()
    {
        var isoBuildingsReady = 0;

        for (var index = 0; index < items.Count; index++)
        {
            var cSprite = items[index];
            if (cSprite.SaveData._status != SpriteStatus.BuildMode && cSprite.SaveData.BuldingCompleted)
                isoBuildingsReady++;
        }

        return isoBuildingsReady;
    }
}

public class CSprite : BaseSprite
{
    public static CSpriteList CSpriteList = new CSpriteList();

    public CSpriteInfo Data;

    public static bool TemFountain = false;

    internal new void Awake()
    {
        base.Awake();

        SaveData.TimeStarted = GameEconomy.CurrentTime;
        // Completion time counts from creation: with TimeToBuild 60 it falls one minute after
        // Awake.
        SaveData.TimeWillComplete = GameEconomy.CurrentTime.AddSeconds(Information.TimeToBuild);
        name = MyName;
    }

    private void Start()
    {
        // Loaded must run before Start for this branch to apply; the sprite is then placed and
        // marked Placed instead of going through the purchase flow.
        if (Status == SpriteStatus.Loaded)
        {
            Place(false);
            Status = SpriteStatus.Placed;
        }
    }

    public void Loaded()
    {
        Status = SpriteStatus.Loaded;
        Flip(0, true);
    }

    public override void Update()
    {
        if (referenceSprite) return;

        base.Update();
    }

    internal override bool PodeMostrarInterfaceRemover()
    {
        if (Status != SpriteStatus.Selected) return false;
        return SaveData.BuldingCompleted;
    }

    public void OnEnable()
    {
        // OnDisable skips reference sprites the same way, so every add here is matched by a remove
        // there.
        if (referenceSprite) return;
        if (Data.Category != "levelobjects")
            CSpriteList.items.Add(this);
    }

    public void OnDisable()
    {
        if (referenceSprite) return;
        if (Data.Category != "levelobjects")
            CSpriteList.items.Remove(this);
    }

    public override bool Buy()
    {
        // Always reports success; the real outcome arrives later through BuyFinish or BuyCancel.
        Garden.garden.GardenerDisponivel(BuyFinish, BuyCancel);

        return true;
    }

    public void BuyFinish(Gardener _gardener)
    {
        GardenerWorkingOnIt = _gardener;

        // Payment reuses the callbacks: BuyWithGardener on success, BuyCancel otherwise. The
        // analytics event and the sound fire only when this call returns true.
        if (Main.main.player.EfetuaOperacaoSeTiverDinheiro(
            Data.PriceCoin,
            Data.PriceGem,
            BuyWithGardener,
            BuyCancel))
        {
            Analytics.CustomEvent("Buy", new Dictionary<string, object>
            {
                {"item", MyPrefabName}
            });

            PlayFluffSFX();
        }
    }

    internal override void BuyCancel()
    {
        // Removes whatever building IsoManager has selected, not necessarily this sprite, and puts
        // the manager back into normal mode.
        IsoManager.instance.SelectedBuilding.PleaseRemove(true);

        IsoManager.instance.UnSelectAll();
        IsoManager.instance.ActiveOperation = ActiveOperationType.Normal;

        GardenerWorkingOnIt = null;
    }

    public void BuyWithGardener()
    {
        GardenerWorkingOnIt.MoveTo(Runtime.GridPosition.Data.GridPosition);
        GardenerWorkingOnIt.ObjetoAcaoAtual = this;

        Place(true);

        IsoManager.instance.MouseHoverFollowing = null;
        IsoManager.instance.SelectedBuilding = null;
        IsoManager.instance.ActiveOperation = ActiveOperationType.Normal;

        // Any positive PriceCoin spawns the coin effect; otherwise the gem amount is shown.
        if (Data.PriceCoin > 0)
            XP_win.SpawnCoin(Runtime.GridPosition.transform.position, Data.PriceCoin);
        else
            XP_win.SpawnGem(Runtime.GridPosition.transform.position, Data.PriceGem);
    }
}
