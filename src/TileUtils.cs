/*
 * Tile searches for placing objects: the nearest tile from the grid's centre (or from a given
 * tile) where an object's whole footprint fits, and the tile under a screen position. They come
 * with the shop issue (6).
 */
using System;
using UnityEngine;

public static class TileUtils {
    public static CTile GetNearestFromCenterWhereFit(BaseSprite build, CTile tile) {
        throw new NotImplementedException();
    }

    public static bool triggerHoverOnCTile(Vector2 screenPosition, CTile currentTile) {
        throw new NotImplementedException();
    }
}
