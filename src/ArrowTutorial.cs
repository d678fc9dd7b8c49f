/*
 * A garden hint arrow that GardenTutorial pops in by name. AutoHide arrows close when a dialog
 * closes; DisableNow ends the arrow once it has scaled away. It comes with the garden issue (5).
 */
using System;
using UnityEngine;

public class ArrowTutorial : MonoBehaviour {
    public bool AutoHide;

    public void DisableNow() {
        throw new NotImplementedException();
    }
}
