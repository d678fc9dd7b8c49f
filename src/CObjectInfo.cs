/*
 * The paving painted on a garden tile: SpriteName is "s" for a pathway, "p" for a pond, else the
 * paving's own id with SingleTexture. GridTile is the tile it lies on and is not saved. Not marked
 * Serializable, so a tile without paving keeps a null PathWay; Newtonsoft saves it all the same.
 * Painting, erasing and the neighbour sprites come with the pathways issue (7).
 */
using System;
using Newtonsoft.Json;

public class CObjectInfo {
    public string SpriteName = string.Empty;
    public bool SingleTexture = false;

    [JsonIgnore]
    public CTile GridTile;

    public void ChangeTile(CTile tile, bool updateNeighbours) {
        throw new NotImplementedException();
    }

    public void UpdateTileAndNeightbouds(CTile tile, bool neighboursToo) {
        throw new NotImplementedException();
    }
}
