// Stand-in for 2D Toolkit (tk2d) camera: tk2dCamera.Instance (the first live tk2d camera) and its
// ScreenExtents, the visible rectangle in world units worked out from the Camera on the same
// object (orthographic size and aspect), else the screen's pixel size. Own code.
using System.Collections.Generic;
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
    private static readonly List<tk2dCamera> cameras = new List<tk2dCamera>();

    static tk2dCamera()
    {
        Engine.OnReset += () => cameras.Clear();
    }

    public static tk2dCamera Instance
    {
        get
        {
            cameras.RemoveAll(c => c == null);
            return cameras.Count > 0 ? cameras[0] : null;
        }
    }

    public Rect ScreenExtents
    {
        get
        {
            var cam = GetComponent<Camera>();
            float height = cam != null ? cam.orthographicSize * 2f : Screen.height;
            float width = cam != null ? height * cam.aspect : Screen.width;
            return new Rect(-width / 2f, -height / 2f, width, height);
        }
    }

    private void Awake()
    {
        if (!cameras.Contains(this)) cameras.Add(this);
    }

    private void OnDestroy()
    {
        cameras.Remove(this);
    }
}
