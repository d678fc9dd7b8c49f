/*
 * The iso camera's zoom and pan: dist is the zoom distance, zoomSpeed and swipeSpeed the pinch and
 * swipe momentum, and CTileToPointTo with NeedMoveX and NeedMoveY a tile to turn the camera to.
 * The moving itself comes with the garden issue (5).
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour {
    public static CameraZoom cameraZoom;

    public float dist;
    public float zoomSpeed;
    public float swipeSpeed;

    public CTile CTileToPointTo;
    public bool NeedMoveX;
    public bool NeedMoveY;
}
