/*
 * A garden hint arrow that GardenTutorial pops in by name. AutoHide arrows close when a dialog
 * closes; DisableNow ends the arrow once it has scaled away, ready to pop in again.
 */
using UnityEngine;

public class ArrowTutorial : MonoBehaviour
{
    public bool AutoHide;

    public void DisableNow()
    {
        gameObject.SetActive(false);
        transform.localScale = Vector3.one;
    }
}
