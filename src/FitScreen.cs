/*
 * Stretches an interface background to the screen once, at Awake, and shifts other pieces by the
 * width gained. WidthDifference is the screen width minus the background's designed width, or zero
 * when FitWidth is off. Height fitting resizes only the background.
 */
using System.Collections.Generic;
using UnityEngine;

public class FitScreen : MonoBehaviour
{
    public bool FitHeight;
    public bool FitWidth = true;
    public tk2dSlicedSprite InterfaceBackground;
    public List<GameObject> RightAlign;
    public List<GameObject> LeftAlign;
    public List<BoxCollider> CollidersToResize;
    public float WidthDifference;

    private void Awake()
    {
        if (FitWidth)
        {
            // Measured before the background is resized; reading it afterwards would give zero.
            WidthDifference = tk2dCamera.Instance.ScreenExtents.width - InterfaceBackground.dimensions.x;
        }
        else
        {
            WidthDifference = 0;
        }
        InterfaceBackground.dimensions = new Vector2(FitWidth ? tk2dCamera.Instance.ScreenExtents.width : InterfaceBackground.dimensions.x,
            FitHeight ? tk2dCamera.Instance.ScreenExtents.height : InterfaceBackground.dimensions.y);

        foreach (var item in CollidersToResize)
        {
            item.size = new Vector3(item.size.x + WidthDifference, item.size.y, item.size.z);
            // Adding the difference to the width and half of it to the center keeps the collider's
            // left edge fixed. With a difference of 176, the right edge moves 176 to the right.
            item.center = new Vector3(item.center.x + WidthDifference / 2, item.center.y, item.center.z);
        }

        foreach (var item in RightAlign)
        {
            // The background grows equally on both sides, so each edge moves by half: with a
            // difference of 176, right-aligned items move 88 right and left-aligned ones 88 left.
            item.transform.Translate(WidthDifference / 2, 0, 0);
        }

        foreach (var item in LeftAlign)
        {
            item.transform.Translate(-WidthDifference / 2, 0, 0);
        }
    }

    private void LateUpdate()
    {
    }
}
