/*
 * The paving painted on a garden tile: SpriteName is "s" for a pathway, "p" for a pond, else the
 * paving's own id with SingleTexture. GridTile is the tile it lies on and is not saved. Not marked
 * Serializable, so a tile without paving keeps a null PathWay; Newtonsoft saves it all the same.
 * ChangeTile paints a tile with a copy of this paving, or erases it in delete mode or where the
 * tile already holds this paving. The ground sprite of a painted tile is the paving's name and the
 * sides (u, r, d, l) whose neighbour holds the same paving, e.g. "s_rd" for a corner.
 */
using System;
using Newtonsoft.Json;

public class CObjectInfo
{
    public string SpriteName = string.Empty;
    public bool SingleTexture = false;

    [JsonIgnore]
    public CTile GridTile;

    public void ChangeTile(CTile tile, bool updateNeighbours)
    {
        Garden.garden.GardenPathWay.Remove(tile);
        Garden.garden.GardenPool.Remove(tile);
        if (interfacePathWay.instance.Deleting || !tile.PathWayDiferenteDesta(SpriteName))
        {
            tile.PathWay = null;
            tile.spriteNoChao.gameObject.SetActive(false);
        }
        else
        {
            tile.PathWay = new CObjectInfo { SpriteName = SpriteName, SingleTexture = SingleTexture, GridTile = tile };
            if (SpriteName == "s")
                Garden.garden.GardenPathWay.Add(tile);
            else
                Garden.garden.GardenPool.Add(tile);
        }
        UpdateTileAndNeighbours(tile, updateNeighbours);
    }

    public void UpdateTileAndNeighbours(CTile tile, bool neighboursToo)
    {
        var up = IsoManager.instance.GetCTile((int)tile.GridPosition.x, (int)tile.GridPosition.y - 1);
        var right = IsoManager.instance.GetCTile((int)tile.GridPosition.x + 1, (int)tile.GridPosition.y);
        var down = IsoManager.instance.GetCTile((int)tile.GridPosition.x, (int)tile.GridPosition.y + 1);
        var left = IsoManager.instance.GetCTile((int)tile.GridPosition.x - 1, (int)tile.GridPosition.y);
        var paving = tile.PathWay;
        if (paving != null)
        {
            var name = paving.SpriteName;
            if (!paving.SingleTexture)
                name += "_" + Side(up, "u") + Side(right, "r") + Side(down, "d") + Side(left, "l");
            tile.spriteNoChao.SetSprite(name);
            tile.spriteNoChao.gameObject.SetActive(true);
        }
        if (!neighboursToo)
            return;
        foreach (var neighbour in new[] { up, right, down, left })
            if (neighbour != null && neighbour.PathWay != null)
                neighbour.PathWay.UpdateTileAndNeighbours(neighbour, false);

        string Side(CTile neighbour, string letter)
        {
            return neighbour != null && !neighbour.PathWayDiferenteDesta(paving.SpriteName) ? letter : string.Empty;
        }
    }
}
