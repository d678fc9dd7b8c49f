/*
 * Shows or hides the building interfaces when IsoManager's selection changes. It compares against
 * a cached SelectedBuilding, so this work runs only on a change. PodeMostrarInterfaceRemover
 * decides whether the base interface appears, and a building in PlacingPlant status opens the
 * GardenInterface.
 */
using DG.Tweening;
using DarkTonic.MasterAudio;
using UnityEngine;

public class IsoManagerInterface : MonoBehaviour
{
    public BaseSprite SelectedBuilding;
    public GameObject interfaceBaseObject;
    public GameObject interfaceCreateObject;

    void Start()
    {
    }

    void Update()
    {
        if (IsoManager.instance.SelectedBuilding == null)
            SelectedBuilding = null;
        if (IsoManager.instance.SelectedBuilding != SelectedBuilding)
        {
            SelectedBuilding = IsoManager.instance.SelectedBuilding;
            // Off first, so the panel's OnEnable shows the newly selected object.
            interfaceBaseObject.SetActive(false);
            interfaceBaseObject.SetActive(SelectedBuilding != null && SelectedBuilding.PodeMostrarInterfaceRemover());
            if (SelectedBuilding != null && SelectedBuilding.Status == BaseSprite.BuildingStatusType.PlacingPlant)
                interfaceCreateObject.GetComponent<GardenInterface>().Show();
        }
        // Checked every frame, so the base interface also closes when the selection clears or the
        // greenhouse is selected.
        if (interfaceBaseObject.activeSelf)
            if (SelectedBuilding == null || SelectedBuilding.name == "greenhouse")
                interfaceBaseObject.SetActive(false);
    }
}
