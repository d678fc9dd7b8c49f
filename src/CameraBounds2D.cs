/*
 * Keeps the isometric camera from panning past a marker object. Each LateUpdate turns the marker's
 * position into viewport coordinates. For each locked side, it then steps the camera one unit at a
 * time until the marker lies on or beyond that edge, and it stops any swipe momentum while doing
 * so.
 */
using UnityEngine;

public class CameraBounds2D : MonoBehaviour
{
    private tk2dTextMesh label;
    public Camera IsoCamera;
    public bool LockDown = true;
    public bool LockLeft = true;
    public bool LockRight = true;
    public bool LockUp = true;
    private Vector3 Position;

    // Use this for initialization
    private void Start()
    {
        label = gameObject.GetComponent<tk2dTextMesh>();
        IsoCamera = IsoManager.instance.isoCamera.GetComponent<Camera>();
    }

    public void FixedUpdate()
    {
    }

    /// <summary>
    /// Runs after the frame's Update calls, so this correction comes after the camera has been
    /// moved.
    /// </summary>
    private void LateUpdate()
    {
        Position = IsoCamera.WorldToViewportPoint(gameObject.transform.position);
        // A step budget shared by all four directions: at most 100 one-unit moves per frame in
        // total, so a large overshoot is corrected over several frames.
        var steps = 0;
        if (LockUp)
        {
            // LockUp needs the marker at viewport y of at least 1. At y 0.95 the camera moves down
            // one unit in its own space, and the position is measured again.
            while (Position.y < 1f && steps < 100)
            {
                IsoManager.instance.isoCamera.GetComponent<Camera>().transform.Translate(0f, -1f, 0f);
                Position = IsoManager.instance.isoCamera.GetComponent<Camera>().WorldToViewportPoint(gameObject.transform.position);
                steps++;
                CameraZoom.cameraZoom.swipeSpeed = 0f;
            }
        }
        if (LockDown)
        {
            while (Position.y > 0f && steps < 100)
            {
                IsoManager.instance.isoCamera.GetComponent<Camera>().transform.Translate(0f, 1f, 0f);
                Position = IsoManager.instance.isoCamera.GetComponent<Camera>().WorldToViewportPoint(gameObject.transform.position);
                steps++;
                CameraZoom.cameraZoom.swipeSpeed = 0f;
            }
        }
        if (LockRight)
        {
            // LockRight needs the marker at viewport x of at least 1, right of the view; LockLeft
            // below needs x of at most 0.
            while (Position.x < 1f && steps < 100)
            {
                IsoManager.instance.isoCamera.GetComponent<Camera>().transform.Translate(-1f, 0f, 0f);
                Position = IsoManager.instance.isoCamera.GetComponent<Camera>().WorldToViewportPoint(gameObject.transform.position);
                steps++;
                CameraZoom.cameraZoom.swipeSpeed = 0f;
            }
        }
        if (LockLeft)
        {
            while (Position.x > 0f && steps < 100)
            {
                IsoManager.instance.isoCamera.GetComponent<Camera>().transform.Translate(1f, 0f, 0f);
                Position = IsoManager.instance.isoCamera.GetComponent<Camera>().WorldToViewportPoint(gameObject.transform.position);
                steps++;
                CameraZoom.cameraZoom.swipeSpeed = 0f;
            }
        }
    }
}
