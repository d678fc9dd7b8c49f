/*
 * The garden's runtime data, held by Garden: the count of finished plants, the things walking now
 * and the spawning of idle gardeners along the roads. Garden calls Update about once a second.
 * The counts and spawning come with the garden issue (5).
 */
using System;

[Serializable]
public class GardenRuntime {
    public int Plants {
        get { throw new NotImplementedException(); }
    }

    public int TotalWalker {
        get { throw new NotImplementedException(); }
    }

    public void ControlGardenSpawn() {
        throw new NotImplementedException();
    }

    public void Update() {
        throw new NotImplementedException();
    }
}
