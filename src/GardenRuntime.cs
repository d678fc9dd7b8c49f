/*
 * The garden's runtime data, held by Garden: the count of finished plants and of the things
 * walking now, both recounted by Update (Garden calls it about once a second), and the spawning
 * that sends the idle gardeners walking to random free road tiles when the garden has any, over
 * the roads, or over any tiles when they stand off the roads.
 */
using System;
using System.Linq;
using UnityEngine;

[Serializable]
public class GardenRuntime
{
    /// <summary>
    /// Objects out of build mode whose building is completed (CSprite.CSpriteList).
    /// </summary>
    public int Plants { get; private set; }

    public int TotalWalker { get; private set; }

    public void ControlGardenSpawn()
    {
        if (!Garden.garden.GardenPathWay.Exists(t => t.TemRoad() && t.isEmpty()))
            return;
        foreach (Gardener gardener in Garden.garden.GardenerList)
        {
            if (gardener.LivrePraTrabalhar() && !gardener.Walking)
            {
                // One off the roads (after a job) walks back to them over any tiles.
                Vector2 road = IsoManager.instance.GetRandomRoad().GridPosition;
                if (!gardener.WalkTo(road, true))
                    gardener.WalkTo(road, false);
            }
        }
    }

    public void Update()
    {
        Plants = CSprite.CSpriteList.CountNotBuildMode();
        TotalWalker = MovePathGrid.CoisasAndando.Count(w => w.Walking);
    }
}
