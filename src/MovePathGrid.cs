/*
 * Something that walks the garden grid. CoisasAndando lists the walkers, and LastValidGridTile is
 * the last cell a walker stood on, which IsoManager weighs when it builds road costs. WalkTo finds
 * the cheapest way over IsoManager.GridArrayPathFind's costs, where 0 (no tile, or not a road) and
 * 255 (a pond without a bridge) are closed, and Update walks it cell by cell.
 */
using System.Collections.Generic;
using UnityEngine;

public class MovePathGrid : MonoBehaviour
{
    public static List<MovePathGrid> CoisasAndando = new List<MovePathGrid>();

    public Vector2 LastValidGridTile;
    public float Speed = 256f;
    public List<Vector2> Path = new List<Vector2>();

    public bool Walking
    {
        get { return Path.Count > 0; }
    }

    protected void OnEnable()
    {
        CoisasAndando.Add(this);
    }

    protected void OnDisable()
    {
        CoisasAndando.Remove(this);
    }

    protected void Start()
    {
        transform.position = CellPosition(LastValidGridTile);
    }

    protected void Update()
    {
        if (Path.Count == 0)
            return;
        Vector3 target = CellPosition(Path[0]);
        transform.position = Vector3.MoveTowards(transform.position, target, Speed * Time.deltaTime);
        if ((transform.position - target).sqrMagnitude < 0.01f)
        {
            LastValidGridTile = Path[0];
            Path.RemoveAt(0);
        }
    }

    /// <summary>
    /// False, standing still, when no open way leads there.
    /// </summary>
    public bool WalkTo(Vector2 cell, bool onlyRoad)
    {
        Path = FindPath(IsoManager.instance.GridArrayPathFind(onlyRoad), LastValidGridTile, cell);
        return Path.Count > 0;
    }

    public static Vector3 CellPosition(Vector2 cell)
    {
        return new CTileSnapData { GridPosition = cell }.TransformPosition();
    }

    /// <summary>
    /// The cells after from up to to (grid positions, one-based) along the cheapest way through
    /// the four neighbours, each cell costing its value; empty when there is none.
    /// </summary>
    public static List<Vector2> FindPath(byte[,] cost, Vector2 from, Vector2 to)
    {
        int w = cost.GetLength(0), h = cost.GetLength(1);
        int start = ((int)from.x - 1) * h + (int)from.y - 1, end = ((int)to.x - 1) * h + (int)to.y - 1;
        var best = new int[w * h];
        var previous = new int[w * h];
        for (int i = 0; i < best.Length; i++)
            best[i] = int.MaxValue;
        best[start] = 0;
        var open = new PriorityQueue<int, int>();
        open.Enqueue(start, 0);
        int cell, spent;
        while (open.TryDequeue(out cell, out spent) && cell != end)
        {
            if (spent > best[cell])
                continue;
            int x = cell / h, y = cell % h;
            for (int k = 0; k < 4; k++)
            {
                int nx = x + (k == 0 ? 1 : k == 1 ? -1 : 0), ny = y + (k == 2 ? 1 : k == 3 ? -1 : 0);
                if (nx < 0 || ny < 0 || nx >= w || ny >= h || cost[nx, ny] == 0 || cost[nx, ny] == 255)
                    continue;
                int next = nx * h + ny;
                if (spent + cost[nx, ny] < best[next])
                {
                    best[next] = spent + cost[nx, ny];
                    previous[next] = cell;
                    open.Enqueue(next, best[next]);
                }
            }
        }
        var path = new List<Vector2>();
        if (best[end] == int.MaxValue)
            return path;
        for (int c = end; c != start; c = previous[c])
            path.Insert(0, new Vector2(c / h + 1, c % h + 1));
        return path;
    }
}
