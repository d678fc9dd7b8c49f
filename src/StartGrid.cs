/*
 * Holds grid setup fields and, because of ExecuteInEditMode, also runs in the editor; IsOdd
 * reports whether a value is odd.
 */
using UnityEngine;

[ExecuteInEditMode]
public class StartGrid : MonoBehaviour
{
    public Vector2 TileSize;
    public GameObject floor;
    public bool generateGridObjects;
    internal GridFramework.Grids.RectGrid grid;
    public IsoManager isoManagerScript;

    void Start()
    {
    }

    bool IsOdd(int value)
    {
        return value % 2 != 0;
    }
}
