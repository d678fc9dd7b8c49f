/*
 * The shop's part of BaseSprite: snapping the object to the hovered tile (a new object waiting to
 * be bought becomes the selection there, a placed one takes its tiles along, remembering where it
 * stood) and marking it blocked where its footprint does not fit, putting a moved object that ends
 * blocked back where it stood, when it may be selected and show its removal panel,
 * buying and cancelling, and removal: paid in coins, shown on its progress bar for TimeToRemove
 * seconds with its status None, then its tiles are free and the removal XP comes.
 */
using System.Collections;
using UnityEngine;

public partial class BaseSprite
{
    public void SnapToGridHoverPosition()
    {
        SnapTo(IsoManager.instance.tileHoverObject);
    }

    private void SnapTo(CTile tile)
    {
        if (placed)
        {
            if (Runtime.GridPositionBeforeMoving == null)
                Runtime.GridPositionBeforeMoving = Runtime.GridPosition.GridCTile;
            FreeTiles();
        }
        Runtime.GridPosition.GridCTile = tile;
        transform.position = Runtime.GridPosition.Data.TransformPosition();
        Runtime.Blocked = !TileUtils.Fits(this, tile);
        if (placed && !Runtime.Blocked)
            Place(false);
        if (Status == SpriteStatus.BuildMode)
            Select();
    }

    /// <summary>
    /// Ends a move: one left where it does not fit goes back to the cell it stood on before the
    /// move and takes its tiles again.
    /// </summary>
    private void EndMove()
    {
        if (Runtime.Blocked && Runtime.GridPositionBeforeMoving != null)
            SnapTo(Runtime.GridPositionBeforeMoving);
        Runtime.GridPositionBeforeMoving = null;
    }

    public bool IsBlocked()
    {
        return Runtime.Blocked;
    }

    public bool CanSelectNow()
    {
        return Information.Selectable && Status == SpriteStatus.Placed;
    }

    internal virtual bool PodeMostrarInterfaceRemover()
    {
        return Status == SpriteStatus.Selected;
    }

    public virtual bool Buy()
    {
        return false;
    }

    internal virtual void BuyCancel()
    {
        PleaseRemove(true);
    }

    /// <summary>
    /// With cancel the object (a ghost or an unpaid purchase) goes at once and free. Otherwise the
    /// removal price is paid first; without the coins nothing happens.
    /// </summary>
    public void PleaseRemove(bool cancel)
    {
        if (cancel)
        {
            FreeTiles();
            Destroy(gameObject);
        }
        else if (Main.main.player.EfetuaOperacaoSeTiverDinheiro(Information.PriceCoinRemove, 0, null, null))
        {
            Status = SpriteStatus.None;
            StartCoroutine(Removing());
        }
    }

    private IEnumerator Removing()
    {
        var bar = GetComponentInChildren<CBuildProgressBar>(true);
        bar.gameObject.SetActive(true);
        bar.Remove();
        for (var time = 0f; time < Information.TimeToRemove; time += Time.deltaTime)
        {
            bar.UpdatePosition(time / Information.TimeToRemove, Information.TimeToRemove - time);
            yield return null;
        }
        FreeTiles();
        placed = false;
        XP_win.SpawnXP(Runtime.GridPosition.transform.position, Information.XPonRemove);
        Destroy(gameObject);
    }

    private void FreeTiles()
    {
        foreach (var tile in IsoManager.instance.gridTileScripts)
            if (tile != null && tile.GameObjectBuilt == this)
                tile.GameObjectBuilt = null;
    }
}
