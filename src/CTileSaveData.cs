/*
 * Snapshots a tile's status, position, pathway, ground sprite name and lock flag for saving, and
 * writes them back onto a tile on load, registering that tile in a garden list.
 */
using UnityEngine;

public class CTileSaveData
{
    public bool Locked;
    public CObjectInfo pathWay;
    public Vector2 Position;
    public string spriteNoChaoName;
    public TileStatus status;

    public CTileSaveData()
    {
    }

    public CTileSaveData(CTile cTile)
    {
        status = cTile.status;
        Position = cTile.GridPosition;
        pathWay = cTile.PathWay;
        spriteNoChaoName = cTile.spriteNoChao.CurrentSprite.name;
        Locked = cTile.Locked;
    }

    public void UpdateLoadedData(CTile tile)
    {
        tile.status = status;
        tile.PathWay = pathWay;
        // pathWay must be non-null here; it is linked back to the tile it was loaded onto.
        pathWay.GridTile = tile;

        // Only sprite name "s" goes to GardenPathWay; every other pathway, whatever its name, goes
        // to GardenPool.
        if (pathWay.SpriteName == "s")
            Garden.garden.GardenPathWay.Add(tile);
        else
            Garden.garden.GardenPool.Add(tile);

        tile.spriteNoChao.SetSprite(spriteNoChaoName);
        tile.spriteNoChao.gameObject.SetActive(true);
        tile.Locked = Locked;
    }
}
