/*
 * Stores an object's grid position and turns it into a world position. Start resolves the linked
 * tile through IsoManager, and Loaded moves the object before repeating that lookup.
 */
using System;
using UnityEngine;

[Serializable]
public class CTileSnapData
{
    public Vector2 GridPosition;
    public Vector3 OffSet = Vector3.zero;

    public Vector3 TransformPosition()
    {
        // Grid (3,2) maps to (256, 0, -128), and grid (1,1) maps to the origin.
        return new Vector3((GridPosition.x - 1)*128, 0, -((GridPosition.y - 1)*128));
    }
}

public class CTileSnap : MonoBehaviour
{
    private CTile _gridCTile;

    public CTileSnapData Data;

    public CTile GridCTile
    {
        get { return _gridCTile; }
        set
        {
            _gridCTile = value;

            if (value != null)
                Data.GridPosition = _gridCTile.GridPosition;
        }
    }

    public void Loaded()
    {
        gameObject.transform.position = Data.TransformPosition();
        Start();
    }

    public void Start()
    {
        _gridCTile = IsoManager.instance.GetCTile(Data.GridPosition);
    }
}
