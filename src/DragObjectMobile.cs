/*
 * Lets the player drag and select a placed building by touch or mouse. Start finds the root object
 * that carries the BaseSprite, which is either the grandparent or this object. The EasyTouch
 * handlers act only when a gesture concerns that root. Drags move it while it is the selected,
 * movable building, and taps or mouse-ups select it once it is placed.
 */
using UnityEngine;

public class DragObjectMobile : MonoBehaviour
{
    public CTile GridObject;

    public Vector2 GridPosition = new Vector2(0, 0);

    public int PathFindingWeight = 0;

    private bool moving = false;
    private GameObject myRoot;
    private BaseSprite rootSprite;

    private void Start()
    {
        // The grandparent is tried first; if it has no BaseSprite, the object falls back to
        // itself.
        if (transform.parent != null && transform.parent.parent != null)
        {
            myRoot = transform.parent.parent.gameObject;
            rootSprite = myRoot.transform.GetComponent<BaseSprite>();
        }

        if (rootSprite == null)
        {
            myRoot = gameObject;
            rootSprite = myRoot.transform.GetComponent<BaseSprite>();
        }
    }

    private void OnEnable()
    {
        EasyTouch.On_SimpleTap += On_SimpleTap;
        EasyTouch.On_Drag += On_Drag;
        EasyTouch.On_TouchUp += On_TouchUp;
        EasyTouch.On_DragStart += DragStart;
        EasyTouch.On_DragEnd += DragEnd;
    }

    private void DragEnd(Gesture gesture)
    {
        // Every instance receives every DragEnd, so a drag ending anywhere clears the global
        // moving flag.
        IsoManager.instance.MovingConstruction = false;
    }

    private void DragStart(Gesture gesture)
    {
    }

    private void OnDisable()
    {
        UnsubscribeEvents();
    }

    private void OnDestroy()
    {
        UnsubscribeEvents();
    }

    private void UnsubscribeEvents()
    {
        EasyTouch.On_SimpleTap -= On_SimpleTap;
        EasyTouch.On_Drag -= On_Drag;
        EasyTouch.On_TouchUp -= On_TouchUp;
        EasyTouch.On_DragStart -= DragStart;
        EasyTouch.On_DragEnd -= DragEnd;
    }

    private void On_Drag(Gesture gesture)
    {
        // Moving also needs triggerHoverOnCTile to accept the gesture position against the
        // building's current tile; each accepted drag frame snaps the building to the hovered
        // cell.
        if (IsoManager.instance.SelectedBuilding == rootSprite
            && rootSprite != null
            && IsoManager.instance.SelectedBuilding.Information.CanMove
            && TileUtils.triggerHoverOnCTile(gesture.position, IsoManager.instance.SelectedBuilding.Runtime.GridPosition.GridCTile))
        {
            rootSprite.SnapToGridHoverPosition();
            rootSprite.Moving = true;
            IsoManager.instance.MovingConstruction = true;
        }
    }

    private void On_TouchUp(Gesture gesture)
    {
        // Clears only the sprite's own flag; the manager's flag is cleared in DragEnd.
        if (rootSprite != null) rootSprite.Moving = false;
    }

    private void OnMouseDrag()
    {
    }

    //SO ACEITA BUILDING

    private void OnMouseUp()
    {
        MouseUpAction();
    }

    private void MouseUpAction()
    {
        if (IsoManager.instance.PodeSelecionarBuilding() && rootSprite.Status == SpriteStatus.Placed)
            rootSprite.Select();
    }

    //SO ACEITA SELECAO
    private void On_SimpleTap(Gesture gesture)
    {
        // The tapped collider's grandparent must be this root, compared by instance id, so only
        // the tapped building's instance reacts; the old selection is dropped before the new one
        // is made.
        if (IsoManager.instance.PodeSelecionarBuilding()
            && gesture.pickObject != null
            && myRoot != null
            && gesture.pickObject.transform.parent != null
            && gesture.pickObject.transform.parent.parent != null
            && myRoot.GetInstanceID() == gesture.pickObject.transform.parent.parent.gameObject.GetInstanceID()
            && rootSprite.Status == SpriteStatus.Placed)
        {
            IsoManager.instance.UnSelectAll();
            rootSprite.Select();
        }
    }
}
