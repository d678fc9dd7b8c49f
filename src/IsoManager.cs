/*
 * Keeps the garden's tile grid and build state in one shared instance. Awake indexes every CTile
 * into an array, sizes the pathfinding buffer and works out the camera limits. GridArrayPathFind
 * then turns that array into byte costs for walkers. Placing an object takes two calls:
 * prepareToBuildAndWaitPosition spawns a ghost and picks a free tile, then PlaceBuild creates the
 * real prefab at myHoverLastGoodPosition. Changing ActiveOperation also swaps the layer EasyTouch
 * may pick, and a coroutine recounts placed objects every second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using I2.Loc;
using UnityEngine;
using static GridFramework.Grids.RectGrid;

public class IsoManager : MonoBehaviour
{
    public tk2dSpriteCollectionData GardenSpriteCollection;
    public GridObjectList GridObjectList;
    /// <summary>
    /// Set in pixels in the Inspector and divided by 80 in Awake, so at runtime it is measured in
    /// units of 80 pixels.
    /// </summary>
    public float IsoHeight;
    public float IsoWidth;
    public LayerMask LayerMaskDefault;
    public LayerMask LayerMaskDefaultCreatingObject;
    public bool MovingConstruction;
    public BuyPlantCard PathWaySendoConstruida;
    public tk2dSpriteCollectionData PavingSpriteCollection;
    private ActiveOperationType _activeOperation;
    /// <summary>
    /// GridArrayPathFind reuses this one buffer, overwriting and returning the same array on every
    /// call, so an earlier result changes under whoever holds it.
    /// </summary>
    private byte[,] _gridArrayPathFind;
    [SerializeField] private GameObject _mouseHoverFollowing;
    internal string _myPrefabToBuildName;
    public BaseSprite _selectedBuilding;
    internal GameObject background;
    internal float cameraHeight;
    internal Vector2 cameraLimitFromCenter;
    internal float cameraWidth;
    internal bool canDrag;
    /// <summary>
    /// Indexed by a tile's GridPosition minus one on each axis and sized gridSize plus 10; cells
    /// with no CTile stay null.
    /// </summary>
    public CTile[,] gridTileScripts;
    public tk2dCamera isoCamera;
    internal Vector3 isoDirection;
    internal bool mousePressed;
    internal Vector3 myHoverLastGoodPosition;
    public CTile tileHoverObject;
    internal float windowHeight;
    internal float windowWidth;
    public static IsoManager instance;

    public tk2dSpriteCollectionData DaySprites;
    public tk2dSpriteCollectionData NightSprites;
    
    public tk2dSpriteCollectionData CastleDaySprites;
    public tk2dSpriteCollectionData CastleNightSprites;
    
    public tk2dSpriteCollectionData FloorDaySprites;
    public tk2dSpriteCollectionData FloorNightSprites;
    
    [Header("Config")]
    public GridFramework.Grids.RectGrid grid;
    public GameObject cameraWrapper;
    public GameObject IsoObjectsWrapper;
    public GameObject gridWrapper;

    internal bool _canBuildOnHover = true;
    public Vector2 gridSize = new Vector2(30, 30);
    internal Vector3 mouseLastPos = new Vector3(0, 0, 0);
    /// <summary>
    /// Starts true, but Start replaces it with a coin flip written straight to the field, so
    /// ControlaAmbiente is not run at that point.
    /// </summary>
    private bool night = true;

    internal GameObject MouseHoverFollowing
    {
        get => _mouseHoverFollowing;
        // Assigning a GameObject that has a CSprite plays its fluff sound, so each new ghost or
        // placed object gives audio feedback; assigning null is silent.
        set
        {
            _mouseHoverFollowing = value;
            if (_mouseHoverFollowing != null && _mouseHoverFollowing.GetComponent<CSprite>() != null)
                _mouseHoverFollowing.GetComponent<CSprite>().PlayFluffSFX();
        }
    }

    internal BaseSprite SelectedBuilding
    {
        get => _selectedBuilding;
        // The previous selection is always unselected first. The new one is marked so it cannot
        // unselect itself, and only CSprite selections play the fluff sound.
        set
        {
            if (_selectedBuilding != null) _selectedBuilding.UnSelect();
            _selectedBuilding = value;
            if (value != null)
            {
                value.Runtime.CanUnSelect = false;
                if (value is CSprite) value.PlayFluffSFX();
            }
        }
    }

    public ActiveOperationType ActiveOperation
    {
        get => _activeOperation;
        set => SetActiveOperation(value);
    }

    public bool Night
    {
        get => night;
        // Every assignment, even of the same value, asks the Garden to update its ambience
        // whenever a Garden exists.
        set
        {
            night = value;
            if (Garden.garden)
            {
                Garden.garden.ControlaAmbiente();
            }
        }
    }

    /// <summary>
    /// Builds a cost grid over the whole array. A cell with no tile gets 0, a pond without a
    /// completed bridge1 or bridge2 gets 255, a tile with a building gets 4 and a free tile gets 1.
    /// With OnlyRoad, non-road tiles without a completed bridge get 0, and a free road tile gets 1, or 5
    /// when a walker's LastValidGridTile is on it.
    /// </summary>
    public byte[,] GridArrayPathFind(bool OnlyRoad = false)
    {
        // Bounds are inclusive: with gridSize 30 the loops run from 0 to 39, which covers the
        // whole 40 by 40 array.
        for (var x = 0; x <= gridSize.x + 9; x++)
        {
            for (var y = 0; y <= gridSize.y + 9; y++)
            {
                if (gridTileScripts[x, y] == null)
                {
                    _gridArrayPathFind[x, y] = 0;
                }
                else
                {
                    if (OnlyRoad && !gridTileScripts[x, y].TemRoad())
                    {
                        // && binds tighter than ||, so the tile is rejected unless it holds a
                        // finished building named bridge1 or bridge2.
                        if (gridTileScripts[x, y].GameObjectBuilt == null || !gridTileScripts[x, y].GameObjectBuilt.SaveData.BuldingCompleted
                                                                          || gridTileScripts[x, y].GameObjectBuilt.MyName != "bridge1"
                                                                          && gridTileScripts[x, y].GameObjectBuilt.MyName != "bridge2")
                        {
                            _gridArrayPathFind[x, y] = 0;
                            continue;
                        }
                    }

                    if (gridTileScripts[x, y].TemPond())
                    {
                        if (gridTileScripts[x, y].GameObjectBuilt == null || !gridTileScripts[x, y].GameObjectBuilt.SaveData.BuldingCompleted
                                                                          || gridTileScripts[x, y].GameObjectBuilt.MyName != "bridge1"
                                                                          && gridTileScripts[x, y].GameObjectBuilt.MyName != "bridge2")
                        {
                            _gridArrayPathFind[x, y] = 255;
                            continue;
                        }
                    }

                    if (gridTileScripts[x, y].GameObjectBuilt == null)
                    {
                        if (OnlyRoad)
                        {
                            _gridArrayPathFind[x, y] = 1;
                            for (var index = 0; index < MovePathGrid.CoisasAndando.Count; index++)
                            {
                                var walker = MovePathGrid.CoisasAndando[index];
                                if (walker.LastValidGridTile == gridTileScripts[x, y].GridPosition)
                                {
                                    _gridArrayPathFind[x, y] = 5;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            _gridArrayPathFind[x, y] = 1;
                        }
                    }
                    else
                    {
                        _gridArrayPathFind[x, y] = 4;
                    }
                }
            }
        }

        // These three cells are set to 1 after the scan, overriding whatever their tiles produced.
        _gridArrayPathFind[23, 11] = 1;
        _gridArrayPathFind[24, 11] = 1;
        _gridArrayPathFind[25, 11] = 1;

        return _gridArrayPathFind;
    }

    private void Awake()
    {
        instance = this;
        GridObjectList = new GridObjectList();
        isoDirection = isoCamera.transform.forward;
        // Ten extra cells per axis: with gridSize 30, a tile at GridPosition (40, 40) still fits.
        gridTileScripts = new CTile[(int) gridSize.x + 10, (int) gridSize.y + 10];
        _gridArrayPathFind = new byte[(int) gridSize.x + 10, (int) gridSize.y + 10];
        foreach (var tile in CTile.CTileList)
        {
            if (tile == null) continue;
            var rowTile = (int) tile.GridPosition.x;
            var columnTile = (int) tile.GridPosition.y;
            // GridPosition is one-based, so a tile at (1, 1) lands in cell [0, 0]; a position of 0
            // would give index -1 and throw.
            gridTileScripts[rowTile - 1, columnTile - 1] = tile;
        }

        IsoWidth = IsoWidth / 80;
        IsoHeight = IsoHeight / 80;
        windowWidth = Screen.height * isoCamera.GetComponent<Camera>().aspect;
        windowHeight = Screen.height;
        cameraWidth = windowWidth;
        cameraHeight = windowHeight;
        // Gives half the spare width in units of 80 pixels. For an IsoWidth of 2000 and a
        // 1280-pixel window, (2000 - 1280) / 160 gives 4.5; the vertical limit uses the same
        // formula scaled by 0.3.
        cameraLimitFromCenter.x = (IsoWidth * 80 - cameraWidth) / 160;
        cameraLimitFromCenter.y = (IsoHeight * 80 - cameraHeight) / 160 * 0.3f;
        SetActiveOperation(ActiveOperationType.Normal);
    }

    private void Start()
    {
        // Night has a 50% chance, but it is forced on while the player's tutorial_garden3 flag is
        // still false.
        night = UnityEngine.Random.Range(0, 100) < 50;
        if(Main.main != null && !Main.main.player.Messages.tutorial_garden3)
        {
            Night = true;
        }
        StartCoroutine(SlowUpdate());
    }

    private void LateUpdate()
    {
        if (MovingConstruction)
        {
            // While a construction is being dragged, the camera is told to follow the hovered tile
            // once that tile comes within 10% of any viewport edge.
            var pos = CameraZoom.cameraZoom.GetComponent<Camera>().WorldToViewportPoint(tileHoverObject.transform.position);
            if (pos.x < 0.1 || pos.x > 0.9)
            {
                CameraZoom.cameraZoom.CTileToPointTo = tileHoverObject;
                CameraZoom.cameraZoom.NeedMoveX = true;
            }

            if (pos.y < 0.1 || pos.y > 0.9)
            {
                CameraZoom.cameraZoom.CTileToPointTo = tileHoverObject;
                CameraZoom.cameraZoom.NeedMoveY = true;
            }
        }

        // Recorded at the end of the frame, so during the next frame's Update it holds the
        // previous frame's mouse position.
        mouseLastPos = Input.mousePosition;
    }

    public IEnumerator SlowUpdate()
    {
        while (true)
        {
            // Counts are rebuilt once a second rather than every frame; the loop never exits on
            // its own.
            yield return new WaitForSeconds(1f);
            GridObjectList.UpdateCounter();
        }
    }


    public void SetActiveOperation(ActiveOperationType operation)
    {
        _activeOperation = operation;

        // Both building modes give EasyTouch a separate pickable mask; every other mode uses the
        // default mask.
        if (operation == ActiveOperationType.Building || operation == ActiveOperationType.BuildingRoad)
            EasyTouch.SetPickableLayer(LayerMaskDefaultCreatingObject);
        else
            EasyTouch.SetPickableLayer(LayerMaskDefault);
    }

    public bool PlaceBuild(bool selectBuild = false)
    {
        // The hover position is shifted by -0.5 on x and +0.5 on z before GridToWorld, so a hover
        // of (4, 0, 7) is converted as (3.5, 0, 7.5).
        var gridPoint = new Vector3(myHoverLastGoodPosition.x - .5f, myHoverLastGoodPosition.y, myHoverLastGoodPosition.z + .5f);
        var cart = grid.GridToWorld(gridPoint);
        var _prefab = Instantiate(Resources.Load("Prefabs/" + _myPrefabToBuildName)) as GameObject;
        if (_prefab != null)
        {
            _prefab.transform.position = cart;
            _prefab.transform.rotation = Quaternion.Euler(0, 45, 0);
            var sprite = _prefab.GetComponent<CSprite>();
            _prefab.name = "build_" + sprite.MyName;
            // The ghost is removed as soon as the real object exists. With selectBuild, the new
            // object is selected and also becomes the hover follower.
            Destroy(MouseHoverFollowing);
            MouseHoverFollowing = null;
            if (selectBuild)
            {
                sprite.Select();
                MouseHoverFollowing = sprite.gameObject;
            }

            return true;
        }

        return false;
    }

    public GameObject getTileAtGrid(int x, int y)
    {
        return gridTileScripts[x, y].gameObject;
    }

    public GameObject getTileAtGrid(float x, float y)
    {
        // Truncates after the half-unit shifts: (3.7, 2.2) maps to row 3 and column 2, because the
        // casts round toward zero.
        var _row = (int) (x - 0.5f);
        var _column = (int) (y + 0.5f);
        return getTileAtGrid(_row, _column);
    }

    /// <summary>
    /// Ends either in Building mode with a ghost on a free tile, or back in Normal mode with a
    /// message when nothing fits. A bridge that fits nowhere fails at once; other objects fall back
    /// to the first empty pathway tile in array order.
    /// </summary>
    public void prepareToBuildAndWaitPosition(string _PrefabName, bool SideOfCurrent = false)
    {
        UIScript.garden.interfaceCreateItem.Hide();
        UIScript.garden.interfaceItemSelected.Hide();
        SetActiveOperation(ActiveOperationType.Building);
        Destroy(MouseHoverFollowing);
        _myPrefabToBuildName = _PrefabName;
        MouseHoverFollowing = Instantiate(Resources.Load("Prefabs/" + _myPrefabToBuildName)) as GameObject;
        var build = MouseHoverFollowing.GetComponent<CSprite>();
        if (build != null)
            build.Status = SpriteStatus.BuildMode;

        CTile _CTile;
        if (SideOfCurrent)
        {
            _CTile = TileUtils.GetNearestFromCenterWhereFit(build, tileHoverObject);
        }
        else
        {
            _CTile = TileUtils.GetNearestFromCenterWhereFit(build, null);
        }
        if (_CTile == null)
        {
            if (build.MyName == "bridge1" || build.MyName == "bridge2")
            {
                UIScript.garden.dialogTutorial.Show(string.Format(LocalizationManager.GetTranslation("nobridgespace"), Main.main.player.Name),
                    TutorialPerson.Jack);
                if (SelectedBuilding)
                {
                    SelectedBuilding.UnSelect();
                }

                SetActiveOperation(ActiveOperationType.Normal);
                Destroy(MouseHoverFollowing);
                MouseHoverFollowing = null;
                return;
            }
        }

        // Also runs when the fitted tile is taken or is not an empty pathway. The scan goes from
        // [0, 0] in array order, so the fallback is the lowest-indexed free tile, not the nearest
        // one.
        if (_CTile == null || _CTile.GameObjectBuilt != null || !_CTile.isEmptyPathway())
        {
            if (build.MyName != "bridge1" && build.MyName != "bridge2")
            {
                foreach (var cTile in gridTileScripts)
                {
                    if (cTile == null || cTile.GameObjectBuilt != null ||
                        !cTile.isEmptyPathway())
                        continue;
                    _CTile = cTile;
                    break;
                }
            }
        }

        if (_CTile == null)
        {
            UIScript.garden.dialogTutorial.Show(string.Format(LocalizationManager.GetTranslation("nomorespace"), Main.main.player.Name),
                TutorialPerson.Jack);
            if (SelectedBuilding)
            {
                SelectedBuilding.UnSelect();
            }

            SetActiveOperation(ActiveOperationType.Normal);
            Destroy(MouseHoverFollowing);
            MouseHoverFollowing = null;
            return;
        }

        _CTile.actionHover(true);
        CameraZoom.cameraZoom.CTileToPointTo = _CTile;
        build.SnapToGridHoverPosition();
        build.PlayFluffSFX();
    }

    public void UnSelectAll()
    {
        // A selected, unblocked building, or one whose status is None, also ends the current
        // operation and drops the ghost.
        if (SelectedBuilding != null)
        {
            if (!SelectedBuilding.IsBlocked() && SelectedBuilding.Status == SpriteStatus.Selected)
            {
                SelectedBuilding.UnSelect();
                SetActiveOperation(ActiveOperationType.Normal);
                Destroy(MouseHoverFollowing);
                MouseHoverFollowing = null;
            }

            if (SelectedBuilding.Status == SpriteStatus.None)
            {
                SelectedBuilding.UnSelect();
                SetActiveOperation(ActiveOperationType.Normal);
                Destroy(MouseHoverFollowing);
                MouseHoverFollowing = null;
            }
        }

        // Going through the setter calls UnSelect on the previous selection again, even when a
        // branch above already did so.
        SelectedBuilding = null;
        UIScript.garden.UnSelect();
    }

    internal bool PodeSelecionarBuilding()
    {
        return MouseHoverFollowing == null && ActiveOperation != ActiveOperationType.Building && ActiveOperation != ActiveOperationType.BuildingRoad;
    }

    public CTile GetCTile(int col, int row)
    {
        return CTile.getCTile(new Vector2(col, row));
    }

    public CTile GetCTile(Vector2 position)
    {
        return CTile.getCTile(position);
    }

    internal void prepareToBuildPathWay(BuyPlantCard cardPathway)
    {
        PathWaySendoConstruida = cardPathway;
        ActiveOperation = ActiveOperationType.BuildingRoad;
    }

    public bool GestureNaInterface(Gesture gesture)
    {
        return gesture.pickObject != null
               && (gesture.pickObject.layer == LayerMask.NameToLayer("Interface")
                   || gesture.pickObject.layer == LayerMask.NameToLayer("InterfaceISO"));
    }

    internal void UnSelectIfNotInBuildMode()
    {
        if (SelectedBuilding != null)
        {
            // Any status other than None clears the selection through the setter, which also
            // unselects it.
            if (SelectedBuilding.Status != SpriteStatus.None) SelectedBuilding = null;
        }
    }

    private void OnGUI()
    {
    }

    public void AdjustCameraIfNeed(GameObject _gameObject)
    {
        // Pans the camera at 400 units per second toward an object near an edge: above 0.9 or
        // below 0.15 vertically, left of 0.15 or right of 0.85 horizontally. Each edge is tested
        // separately.
        if (isoCamera.GetComponent<Camera>().WorldToViewportPoint(_gameObject.transform.position).y > 0.9)
            isoCamera.GetComponent<Camera>().transform.Translate(0, 400 * Time.deltaTime, 0);
        if (isoCamera.GetComponent<Camera>().WorldToViewportPoint(_gameObject.transform.position).y < 0.15)
            isoCamera.GetComponent<Camera>().transform.Translate(0, -400 * Time.deltaTime, 0);
        if (isoCamera.GetComponent<Camera>().WorldToViewportPoint(_gameObject.transform.position).x < 0.15)
            isoCamera.GetComponent<Camera>().transform.Translate(-400 * Time.deltaTime, 0, 0);
        if (isoCamera.GetComponent<Camera>().WorldToViewportPoint(_gameObject.transform.position).x > 0.85)
            isoCamera.GetComponent<Camera>().transform.Translate(400 * Time.deltaTime, 0, 0);
    }

    /// <summary>
    /// Picks uniformly among empty road tiles, rebuilding the candidate list on every call.
    /// </summary>
    public CTile GetRandomRoad()
    {
        var list = new List<CTile>();
        foreach (var cTile in gridTileScripts)
        {
            if (cTile == null) continue;
            if (!cTile.TemRoad()) continue;
            if (!cTile.isEmpty()) continue;
            list.Add(cTile);
        }

        return list[UnityEngine.Random.Range(0, list.Count)];
    }
}
