/*
 * The iso camera's zoom and pan, on the camera itself. dist is the zoom (the camera shows
 * BaseSize / dist world units above and below its centre), kept between MinDist and MaxDist and
 * stored as the player's CameraZoom; zoomSpeed (a pinch) and swipeSpeed (a drag) are momentum that
 * dies away. CTileToPointTo turns the camera until that tile is in the middle of the view, on the
 * axes NeedMoveX and NeedMoveY name, or on both when neither is set.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour
{
    public static CameraZoom cameraZoom;

    public float dist;
    public float zoomSpeed;
    public float swipeSpeed;
    public float MinDist = 0.4f;
    public float MaxDist = 1.2f;
    public float BaseSize = 384f;

    public CTile CTileToPointTo;
    public bool NeedMoveX;
    public bool NeedMoveY;

    private Camera cam;
    private Vector2 swipe;

    private void Awake()
    {
        cameraZoom = this;
        cam = GetComponent<Camera>();
    }

    private void Start()
    {
        dist = Main.main.player.CameraZoom;
    }

    private void OnEnable()
    {
        EasyTouch.On_Drag += OnDrag;
    }

    private void OnDisable()
    {
        EasyTouch.On_Drag -= OnDrag;
    }

    /// <summary>
    /// One finger dragging the ground (a tile or nothing, not an object) pans the view.
    /// </summary>
    private void OnDrag(Gesture gesture)
    {
        if (IsoManager.instance.MovingConstruction || gesture.touchCount > 1
            || gesture.pickObject != null && gesture.pickObject.GetComponent<CTile>() == null)
            return;
        swipe = -gesture.deltaPosition / dist;
        swipeSpeed = 1f;
    }

    private void Update()
    {
        dist = Mathf.Clamp(dist + zoomSpeed * Time.deltaTime * 0.1f, MinDist, MaxDist);
        zoomSpeed *= 0.9f;
        cam.orthographicSize = BaseSize / dist;
        Main.main.player.CameraZoom = dist;
        if (swipeSpeed > 0)
        {
            transform.Translate(swipe.x * swipeSpeed, swipe.y * swipeSpeed, 0);
            swipeSpeed = Mathf.Max(0, swipeSpeed - Time.deltaTime * 8);
        }
        if (CTileToPointTo == null)
            return;
        Vector3 off = cam.WorldToViewportPoint(CTileToPointTo.transform.position) - new Vector3(0.5f, 0.5f, 0);
        bool both = !NeedMoveX && !NeedMoveY;
        float dx = both || NeedMoveX ? off.x : 0, dy = both || NeedMoveY ? off.y : 0;
        if (Mathf.Abs(dx) < 0.02f && Mathf.Abs(dy) < 0.02f)
        {
            CTileToPointTo = null;
            NeedMoveX = NeedMoveY = false;
            return;
        }
        float height = cam.orthographicSize * 2;
        transform.Translate(dx * height * cam.aspect * Time.deltaTime * 5, dy * height * Time.deltaTime * 5, 0);
    }
}
