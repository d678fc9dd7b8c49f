/*
 * Something that walks the garden grid. CoisasAndando lists the walkers, and LastValidGridTile is
 * the last cell a walker stood on, which IsoManager weighs when it builds road costs.
 */
using System.Collections.Generic;
using UnityEngine;

public class MovePathGrid : MonoBehaviour {
    public static List<MovePathGrid> CoisasAndando = new List<MovePathGrid>();

    public Vector2 LastValidGridTile;
}
