/*
 * The garden's runtime data, held by Garden: the count of finished plants and of the things
 * walking now, both recounted by Update (Garden calls it about once a second), and the spawning
 * that sends the idle gardeners walking to random free road tiles when the garden has any.
 */
using System;
using System.Linq;

[Serializable]
public class GardenRuntime {
    /// <summary>
    /// Objects out of build mode whose building is completed (CSprite.CSpriteList).
    /// </summary>
    public int Plants { get; private set; }

    public int TotalWalker { get; private set; }

    public void ControlGardenSpawn() {
        if (!Garden.garden.GardenPathWay.Exists(t => t.TemRoad() && t.isEmpty()))
            return;
        foreach (Gardener gardener in Garden.garden.GardenerList) {
            if (gardener.LivrePraTrabalhar() && !gardener.Walking)
                gardener.WalkTo(IsoManager.instance.GetRandomRoad().GridPosition, true);
        }
    }

    public void Update() {
        Plants = CSprite.CSpriteList.CountNotBuildMode();
        TotalWalker = MovePathGrid.CoisasAndando.Count(w => w.Walking);
    }
}
