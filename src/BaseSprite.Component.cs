/*
 * The base of every placeable garden object (CSprite): its names, its status (kept in its save
 * data), the save, runtime and information records from BaseSprite.cs, and the gardener building
 * it. Building, placing, flipping, selecting, moving and removing come with the garden and shop
 * issues (5 and 6); until then those members throw NotImplementedException.
 */
using System;
using UnityEngine;

public class BaseSprite : MonoBehaviour {
    public enum BuildingStatusType {
        None,
        BuildMode,
        Placed,
        Selected,
        Loaded,
        PlacingPlant
    }

    public string MyName = string.Empty;
    public string MyPrefabName = string.Empty;
    public string MyCustomSprite = string.Empty;
    public bool referenceSprite = false;
    public bool placed = false;

    public BaseSpriteSave SaveData = new BaseSpriteSave();
    public BaseSpriteRuntinme Runtime = new BaseSpriteRuntinme();
    public BaseSpriteInfo Information = new BaseSpriteInfo();

    public Gardener GardenerWorkingOnIt;

    /// <summary>
    /// The shop id the object is counted under (GridObjectList), matched against BuyCard.id.
    /// </summary>
    public string Id {
        get { throw new NotImplementedException(); }
    }

    public SpriteStatus Status {
        get { return SaveData._status; }
        set { SaveData._status = value; }
    }

    public bool Moving {
        get { return Runtime._moving; }
        set { Runtime._moving = value; }
    }

    protected void Awake() {
        throw new NotImplementedException();
    }

    public virtual void Update() {
        throw new NotImplementedException();
    }

    public void Place(bool withGardener) {
        throw new NotImplementedException();
    }

    public void Flip(int flip, bool updateSprite) {
        throw new NotImplementedException();
    }

    public void Select() {
        throw new NotImplementedException();
    }

    public void UnSelect() {
        throw new NotImplementedException();
    }

    public void PlayFluffSFX() {
        throw new NotImplementedException();
    }

    public void SnapToGridHoverPosition() {
        throw new NotImplementedException();
    }

    public bool IsBlocked() {
        throw new NotImplementedException();
    }

    public bool CanSelectNow() {
        throw new NotImplementedException();
    }

    internal virtual bool PodeMostrarInterfaceRemover() {
        throw new NotImplementedException();
    }

    public virtual bool Buy() {
        throw new NotImplementedException();
    }

    internal virtual void BuyCancel() {
        throw new NotImplementedException();
    }

    public void PleaseRemove(bool cancel) {
        throw new NotImplementedException();
    }
}
