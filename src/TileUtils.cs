/*
 * Tile searches for placing objects. GetNearestFromCenterWhereFit goes out ring by ring from the
 * grid's centre (or from a given tile) to the first tile where the object's whole footprint, its
 * BaseGrid pieces' GridPosition offsets (swapped on the diagonal when it is flipped, as Place takes
 * them), lies on free tiles: unlocked, with no other object and no paving, except that a bridge
 * needs a pond under every piece. triggerHoverOnCTile turns a screen
 * position into the tile under it through the iso camera and makes that tile the hovered one.
 */
using UnityEngine;

public static class TileUtils
{
    public static CTile GetNearestFromCenterWhereFit(BaseSprite build, CTile tile)
    {
        var iso = IsoManager.instance;
        var center = tile != null ? tile.GridPosition : new Vector2((int)(iso.gridSize.x / 2), (int)(iso.gridSize.y / 2));
        for (var ring = 0; ring <= iso.gridSize.x + iso.gridSize.y; ring++)
        {
            for (var x = -ring; x <= ring; x++)
            {
                for (var y = -ring; y <= ring; y++)
                {
                    if (Mathf.Abs(x) != ring && Mathf.Abs(y) != ring) continue;
                    var candidate = iso.GetCTile((int)center.x + x, (int)center.y + y);
                    if (candidate != null && Fits(build, candidate)) return candidate;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Whether the object's whole footprint, anchored on the tile, lies on tiles it may take.
    /// </summary>
    public static bool Fits(BaseSprite build, CTile tile)
    {
        var bridge = build.MyName == "bridge1" || build.MyName == "bridge2";
        foreach (var piece in build.GetComponent<BaseGrid>().GridObjectsInfo)
        {
            var offset = build.SaveData.Flipped < 0 ? new Vector2(piece.GridPosition.y, piece.GridPosition.x) : piece.GridPosition;
            var under = CTile.getCTile(tile.GridPosition + offset);
            if (under == null || under.Locked || under.GameObjectBuilt != null && under.GameObjectBuilt != build) return false;
            if (bridge ? !under.TemPond() : !under.isEmptyPathway()) return false;
        }
        return true;
    }

    public static bool triggerHoverOnCTile(Vector2 screenPosition, CTile currentTile)
    {
        var camera = IsoManager.instance.isoCamera.GetComponent<Camera>();
        CTile hovered = null;
        var nearest = float.MaxValue;
        foreach (var cTile in CTile.CTileList)
        {
            var distance = Vector2.Distance(camera.WorldToScreenPoint(cTile.transform.position), screenPosition);
            if (distance < nearest)
            {
                nearest = distance;
                hovered = cTile;
            }
        }
        if (hovered == null || hovered == currentTile) return false;
        hovered.actionHover(true);
        return true;
    }
}
