/*
 * Models one ground cell of the garden grid: what stands on it, its pathway, a lock flag and its
 * status, plus its reactions to taps, drags and mouse hover. All enabled tiles live in the static
 * CTileList, which getCTile searches. EasyTouch events are static, so every tile receives every
 * gesture and filters by the picked object. When IsoManager has a pathway under construction, a
 * tap paints or erases it, and painting charges the player first. Otherwise a tap selects the
 * building standing on the tile.
 */
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using GridFramework.Grids;
using UnityEngine;

public class CTile : MonoBehaviour
{
    public static List<CTile> CTileList = new List<CTile>();
    public Vector2 GridPosition;

    public bool _locked;
    private TileStatus _status;

    public RectGrid grid;
    public GameObject gridWrapper;
    public GameObject objectsWrapper;

    //Estado se o tile esta vazio, para comportamento de pathway
    public bool empty = true;

    internal IsoManager isoManagerScript;
    internal GameObject childrenEven;
    internal GameObject childrenOdd;
    internal tk2dSprite spriteNoChao;

    private BaseSprite _GameObjectBuilt;

    public BaseSprite GameObjectOver;

    public CObjectInfo PathWay;
    private tk2dSprite MouseOver;

    public bool Locked
    {
        get { return _locked; }
        set { _locked = value; }
    }

    public TileStatus status
    {
        get { return _status; }
        set { _status = value; }
    }

    public BaseSprite GameObjectBuilt
    {
        get { return _GameObjectBuilt; }
        // Only clearing an occupied tile resets empty and status to Free; assigning a building
        // leaves both untouched.
        set
        {
            if (value == null && _GameObjectBuilt != null)
            {
                empty = true;
                status = TileStatus.Free;
            }

            _GameObjectBuilt = value;
        }
    }

    public bool isVisible()
    {
        // Returns false, rather than failing, when Awake found no Even child.
        return childrenEven != null && childrenEven.GetComponent<Renderer>().isVisible;
    }

    private void Awake()
    {
        // Children are matched by exact name; a child that is not found leaves its field null.
        foreach (Transform child in transform)
        {
            if (child.name == "Even")
            {
                childrenEven = child.gameObject;
            }
            else if (child.name == "Odd")
            {
                childrenOdd = child.gameObject;
            }
            else if (child.name == "MyGraphic")
            {
                spriteNoChao = child.GetComponent<tk2dSprite>();
                // The ground sprite stays hidden until CTileSaveData.UpdateLoadedData activates
                // it.
                spriteNoChao.gameObject.SetActive(false);
                spriteNoChao.GetComponent<Renderer>().enabled = true;
            }
        }

        GetComponent<Renderer>().enabled = false;
        // The hover overlay is loaded from Resources and parented at the tile's local origin, so
        // it sits on this tile.
        MouseOver = ((GameObject) Instantiate(Resources.Load("Prefabs/MouseOver"))).GetComponent<tk2dSprite>();
        MouseOver.transform.parent = transform;
        MouseOver.transform.localPosition = Vector3.zero;
    }

    public void Start()
    {
        isoManagerScript = IsoManager.instance;
    }

    public void Update()
    {
    }

    private void OnEnable()
    {
        EasyTouch.On_SimpleTap += On_SimpleTap;
        EasyTouch.On_Drag += On_Drag;
        EasyTouch.On_Drag2Fingers += On_Drag2Fingers;

        CTileList.Add(this);
    }

    private void OnDisable()
    {
        // Unsubscribing both here and in OnDestroy causes no harm, because removing a handler that
        // is not attached does nothing.
        UnsubscribeEvents();

        CTileList.Remove(this);
    }

    private void OnDestroy()
    {
        UnsubscribeEvents();
    }

    private void UnsubscribeEvents()
    {
        EasyTouch.On_SimpleTap -= On_SimpleTap;
        EasyTouch.On_Drag -= On_Drag;
        EasyTouch.On_Drag2Fingers -= On_Drag2Fingers;
    }

    private void On_Drag2Fingers(Gesture gesture)
    {
        if (gesture.pickObject != gameObject) return;
        On_Drag(gesture);
    }

    private void On_Drag(Gesture gesture)
    {
        if (gesture.pickObject != gameObject) return;
        // Drags with more than two touches are ignored.
        if (gesture.touchCount <= 2) DragWithTouch(gesture.deltaPosition);
    }

    private void On_SimpleTap(Gesture gesture)
    {
        if (isoManagerScript.GestureNaInterface(gesture)) return;

        // Tapping another object deselects the building on this tile if it is the selected one and
        // allows unselecting, so tapping away closes the selection.
        if (gesture.pickObject != gameObject)
        {
            if (isoManagerScript.SelectedBuilding != null && isoManagerScript.SelectedBuilding == GameObjectBuilt)
                if (isoManagerScript.SelectedBuilding.Runtime.CanUnSelect)
                    isoManagerScript.UnSelectIfNotInBuildMode();

            return;
        }

        ClickAction();
    }

    private void OnMouseDrag()
    {
        DragWithMouse();
    }

    void OnMouseOver()
    {
        actionHover(true);

        // While roads are being painted, the overlay previews a tap: half-transparent green where
        // ClickAction would charge and paint, red everywhere else.
        if (IsoManager.instance.ActiveOperation == ActiveOperationType.BuildingRoad)
        {
            MouseOver.GetComponent<Renderer>().enabled = true;

            if (isEmpty() && PathWayDiferenteDesta(isoManagerScript.PathWaySendoConstruida.pavingObject.SpriteName))
                MouseOver.color = new Color(Color.green.r, Color.green.g, Color.green.b, 0.5f);
            else
                MouseOver.color = new Color(Color.red.r, Color.red.g, Color.red.b, 0.5f);
        }
    }

    void OnMouseExit()
    {
        MouseOver.GetComponent<Renderer>().enabled = false;
    }

    public void ClickAction()
    {
        if (isoManagerScript.PathWaySendoConstruida != null)
        {
            // Erasing, through the delete toggle or a middle-button press this frame, needs an
            // existing pathway and costs nothing; afterwards the tap still falls through to
            // building selection.
            if ((interfacePathWay.instance.Deleting || Input.GetMouseButtonDown(2)) && PathWay != null)
            {
                ChangeRoad();
            }
            else if (isEmpty() && PathWayDiferenteDesta(isoManagerScript.PathWaySendoConstruida.pavingObject.SpriteName) &&
                     !interfacePathWay.instance.Deleting)
            {
                // Painting waits for payment: ChangeRoad runs only as the success callback with
                // the prefab's coin and gem prices, and the return skips selection.
                Main.main.player.EfetuaOperacaoSeTiverDinheiro(
                    isoManagerScript.PathWaySendoConstruida.prefabObject.Data.PriceCoin,
                    isoManagerScript.PathWaySendoConstruida.prefabObject.Data.PriceGem,
                    ChangeRoad, null);
                return;
            }
        }

        // Reached when no pathway is being built, after erasing, or when the tile cannot take the
        // current pathway.
        if (IsoManager.instance.PodeSelecionarBuilding())
            if (GameObjectBuilt != null)
                if (GameObjectBuilt.CanSelectNow())
                    GameObjectBuilt.Select();
    }

    private void ChangeRoad()
    {
        // The same call serves painting and erasing; the sound is chosen afterwards from the
        // delete toggle and the pathway's sprite name.
        isoManagerScript.PathWaySendoConstruida
            .pavingObject.ChangeTile(this, true);

        if (interfacePathWay.instance.Deleting)
        {
            MasterAudio.PlaySound("sfx_break");
        }
        else
        {
            if (isoManagerScript.PathWaySendoConstruida.pavingObject.SpriteName == "s")
                MasterAudio.PlaySound("buyroad");
            else
                MasterAudio.PlaySound("buypond");
        }
    }

    private void DragWithMouse()
    {
    }


    private void DragWithTouch(Vector2 delta)
    {
    }


    public void actionHover(bool isOver)
    {
        // Marks this tile as the hovered one on every OnMouseOver frame; isOver is not used.
        isoManagerScript.tileHoverObject = this;
    }

    public void Reset()
    {
        empty = true;
        status = TileStatus.Free;
    }

    public bool HaveSomething(BaseSprite origem)
    {
        // True when the tile holds a building or a pathway, unless the building is origem itself,
        // and a null origem counts any occupant. When origem is the built object, the result is
        // false even if a pathway is also present.
        return (GameObjectBuilt != null || !isEmptyPathway()) &&
               (origem == null || (GameObjectBuilt != origem));
    }

    internal bool EstaNaFrente(CTile objetoConstruindo)
    {
        // Checks whether this tile lies in the 3x3 block centred on the other tile, centre
        // included: with the other at (5,5), both (4,6) and (5,5) match, but (7,5) does not. A
        // null tile gives false.
        if (objetoConstruindo != null)
            return GridPosition.x == objetoConstruindo.GridPosition.x + 1 &&
                   GridPosition.y == objetoConstruindo.GridPosition.y ||
                   GridPosition.x == objetoConstruindo.GridPosition.x + 1 &&
                   GridPosition.y == objetoConstruindo.GridPosition.y + 1 ||
                   GridPosition.x == objetoConstruindo.GridPosition.x + 1 &&
                   GridPosition.y == objetoConstruindo.GridPosition.y - 1 ||
                   GridPosition.x == objetoConstruindo.GridPosition.x - 1 &&
                   GridPosition.y == objetoConstruindo.GridPosition.y - 1 ||
                   GridPosition.x == objetoConstruindo.GridPosition.x - 1 &&
                   GridPosition.y == objetoConstruindo.GridPosition.y + 1 ||
                   GridPosition.x == objetoConstruindo.GridPosition.x - 1 &&
                   GridPosition.y == objetoConstruindo.GridPosition.y ||
                   GridPosition.x == objetoConstruindo.GridPosition.x && GridPosition.y == objetoConstruindo.GridPosition.y - 1 ||
                   GridPosition.x == objetoConstruindo.GridPosition.x && GridPosition.y == objetoConstruindo.GridPosition.y + 1 ||
                   GridPosition.x == objetoConstruindo.GridPosition.x && GridPosition.y == objetoConstruindo.GridPosition.y;
        return false;
    }

    public bool isEmpty()
    {
        // A locked tile, a tile flagged not empty, or one with a live building is never empty;
        // pathways play no part here.
        if (Locked || !empty || GameObjectBuilt)
            return false;

        return true;
    }

    public bool isEmptyPathway()
    {
        return PathWay == null;
    }

    public bool PathWayDiferenteDesta(string aPath)
    {
        // A tile with no pathway differs from every name, so it can always take one.
        if (PathWay == null) return true;
        return PathWay.SpriteName != aPath;
    }

    public void UpdatePathWay()
    {
        // Unity's null check stops a destroyed tile before the pathway redraws it and its
        // neighbours.
        if (this != null)
            if (PathWay != null)
                PathWay.UpdateTileAndNeighbours(this, true);
    }

    public bool TemRoad()
    {
        // Locked tiles report no road or pond even when a pathway is set.
        return PathWay != null && PathWay.SpriteName == "s" && !Locked;
    }

    public bool TemPond()
    {
        return PathWay != null && PathWay.SpriteName == "p" && !Locked;
    }

    public static CTile getCTile(Vector2 position)
    {
        // Scans the enabled tiles linearly and returns null when none sits at the position.
        for (var index = 0; index < CTileList.Count; index++)
        {
            var cTile = CTileList[index];
            if (cTile.GridPosition == position) return cTile;
        }

        return null;
    }
}
