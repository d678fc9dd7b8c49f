/*
 * Links garden fence pieces to one another by grid position. Every enabled fence sits in the
 * static FenceList. CheckBorders searches that list for fences one cell up, down, left and right
 * to fill the neighbour fields, at Start and whenever NeedCheckBorders is set. NeedChangeName
 * reports when the current piece's shape lacks a neighbour it needs. Change swaps the piece for
 * the prefab of a named shape at the same cell, and Morre unlinks this fence from all others and
 * destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Fence : MonoBehaviour
{
    /// <summary>
    /// Holds enabled fences only; OnEnable and OnDisable keep it in step, and GetFence scans it in
    /// order.
    /// </summary>
    public static List<Fence> FenceList = new List<Fence>();
    public Fence Down;
    public string FenceName;
    public Fence Left;
    /// <summary>
    /// Setting this makes the next Update recompute the neighbours once; the flag is cleared before
    /// the check runs.
    /// </summary>
    public bool NeedCheckBorders = true;
    public Fence Right;
    public CTileSnap Snap;
    public Fence Up;

    private void Awake()
    {
        Snap = gameObject.GetComponent<CTileSnap>();
    }

    public void OnEnable()
    {
        FenceList.Add(this);
    }

    public void OnDisable()
    {
        FenceList.Remove(this);
    }

    private void OnDestroy()
    {
    }

    /// <summary>
    /// Snap.enabled serves as a dying flag, so a second call returns at once and the fence is
    /// unlinked and destroyed only once. Other fences lose their links to it now, but it leaves
    /// FenceList only when OnDisable runs.
    /// </summary>
    public void Morre()
    {
        if (!Snap.enabled)
        {
            return;
        }
        Snap.enabled = false;
        foreach (var f in FenceList)
        {
            if (f.Left == this)
            {
                f.Left = null;
            }
            if (f.Right == this)
            {
                f.Right = null;
            }
            if (f.Up == this)
            {
                f.Up = null;
            }
            if (f.Down == this)
            {
                f.Down = null;
            }
        }
        Destroy(gameObject);
    }

    // Use this for initialization
    private void Start()
    {
        CheckBorders();
        StartCoroutine(SlowUpdate());
    }

    private void CheckBorders()
    {
        // Up is y - 1 and Down is y + 1, so for a fence at (4, 7) Up is looked up at (4, 6) and
        // Right at (5, 7).
        Up = GetFence((int)Snap.Data.GridPosition.x, (int)Snap.Data.GridPosition.y - 1);
        Down = GetFence((int)Snap.Data.GridPosition.x, (int)Snap.Data.GridPosition.y + 1);
        Left = GetFence((int)Snap.Data.GridPosition.x - 1, (int)Snap.Data.GridPosition.y);
        Right = GetFence((int)Snap.Data.GridPosition.x + 1, (int)Snap.Data.GridPosition.y);
    }

    /// <summary>
    /// Returns the first listed fence whose grid position equals (x, y) exactly, or null when none
    /// matches; the ints are compared as a Vector2.
    /// </summary>
    public Fence GetFence(int x, int y)
    {
        for (var i = 0; i < FenceList.Count; i++)
        {
            var f = FenceList[i];
            if (f.Snap.Data.GridPosition == new Vector2(x, y))
            {
                return f;
            }
        }
        return null;
    }

    // Update is called once per frame
    private void Update()
    {
        if (NeedCheckBorders)
        {
            NeedCheckBorders = false;
            CheckBorders();
        }
    }

    public IEnumerator SlowUpdate()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            CheckBorders();
            if (NeedChangeName())
            {
                ChangeFence();
            }
        }
    }

    /// <summary>
    /// Chooses a shape from which neighbours exist. Each rule tests all four sides, so at most one
    /// can match, and a fence with one neighbour or none matches no rule. For example, Right and
    /// Down alone give upright, and all four give cross.
    /// </summary>
    private void ChangeFence()
    {
        if (Down != null && Left != null && Up == null && Right == null)
        {
            Change("upleft");
        }
        if (Up != null && Down != null && Left != null && Right == null)
        {
            Change("cross4");
        }
        if (Up != null && Left != null && Right == null && Down == null)
        {
            Change("downleft");
        }
        if (Right != null && Left != null && Down != null && Up == null)
        {
            Change("cross1");
        }
        if (Right != null && Left != null && Down != null && Up != null)
        {
            Change("cross");
        }
        if (Right != null && Left != null && Up != null && Down == null)
        {
            Change("cross3");
        }
        if (Right != null && Down != null && Left == null && Up == null)
        {
            Change("upright");
        }
        if (Up != null && Down != null && Right != null && Left == null)
        {
            Change("cross2");
        }
        if (Up != null && Right != null && Left == null && Down == null)
        {
            Change("downright");
        }
        if (Up != null && Down != null && Left == null && Right == null)
        {
            Change("fence02");
        }
        if (Right != null && Left != null && Up == null && Down == null)
        {
            Change("fence01");
        }
    }

    /// <summary>
    /// Maps a shape name to a prefab path under Resources. The new piece takes this fence's grid
    /// position, and Loaded is called on its snap before this fence is destroyed.
    /// </summary>
    public void Change(string _name)
    {
        var path = string.Empty;
        if (_name == "upleft")
        {
            path = "Prefabs/Garden/Fence/prefab_fence_upleft";
        }
        if (_name == "downleft")
        {
            path = "Prefabs/Garden/Fence/prefab_fence_downleft";
        }
        if (_name == "upright")
        {
            path = "Prefabs/Garden/Fence/prefab_fence_upright";
        }
        if (_name == "downright")
        {
            path = "Prefabs/Garden/Fence/prefab_fence_downright";
        }
        if (_name == "cross")
        {
            path = "Prefabs/Garden/Fence/prefab_fencecross";
        }
        if (_name == "cross1")
        {
            path = "Prefabs/Garden/Fence/prefab_fencecross1";
        }
        if (_name == "cross2")
        {
            path = "Prefabs/Garden/Fence/prefab_fencecross2";
        }
        if (_name == "cross3")
        {
            path = "Prefabs/Garden/Fence/prefab_fencecross3";
        }
        if (_name == "cross4")
        {
            path = "Prefabs/Garden/Fence/prefab_fencecross4";
        }
        if (_name == "fence01")
        {
            path = "Prefabs/Garden/Fence/prefab_fence01";
        }
        if (_name == "fence02")
        {
            path = "Prefabs/Garden/Fence/prefab_fence02";
        }

        var fence = Instantiate(Resources.Load(path)) as GameObject;
        fence.GetComponent<CTileSnap>().Data.GridPosition = Snap.Data.GridPosition;
        fence.GetComponent<CTileSnap>().Loaded();
        Destroy(gameObject);
    }

    /// <summary>
    /// A fence with no neighbours removes itself through Morre and reports false, except in the
    /// editor, where it is kept. Otherwise the method returns true when a side needed by the
    /// current shape is missing. Extra neighbours do not count, so an upleft piece that also gains
    /// Up returns false. fence01, fence02 and unknown names return false, and an empty FenceName
    /// always asks for a change.
    /// </summary>
    public bool NeedChangeName()
    {
        if (Down == null && Left == null && Right == null && Up == null)
        {
            if (Application.isEditor)
            {
                return false;
            }
            Morre();
            return false;
        }
        if (FenceName == "upleft")
        {
            return Left == null || Down == null;
        }
        if (FenceName == "cross4")
        {
            return Up == null || Down == null || Left == null;
        }
        if (FenceName == "downleft")
        {
            return Up == null || Left == null;
        }
        if (FenceName == "cross1")
        {
            return Right == null || Left == null || Down == null;
        }
        if (FenceName == "cross")
        {
            return Right == null || Left == null || Down == null || Up == null;
        }
        if (FenceName == "cross3")
        {
            return Right == null || Left == null || Up == null;
        }
        if (FenceName == "upright")
        {
            return Right == null || Down == null;
        }
        if (FenceName == "cross2")
        {
            return Up == null || Down == null || Right == null;
        }
        if (FenceName == "downright")
        {
            return Up == null || Right == null;
        }
        if (FenceName == string.Empty)
        {
            return true;
        }
        return false;
    }
}
