/*
 * Builds the shop's three tabs once on Awake and exposes itself as a static instance. Every card
 * in Garden.garden.GardenPlants.BuyPlantCards is sorted by category into the man-made, Halloween
 * or garden-plants group and reparented under that group's transform. Close hides every dialog,
 * while Back closes only this one.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using I2.Loc;
using UnityEngine;

public class interfaceGardenPlants : MonoBehaviour
{
	public static interfaceGardenPlants instance;
	public GameObject ContentGardenPlants;
	public GameObject ContentManMade;
	public GameObject ContentHaloween;
	public BuyCardGroups GardenPlantsGroup;
	public BuyCardGroups ManMadeGroup;
	public BuyCardGroups HalloweenGroup;
	public tk2dUIScrollableArea ScrollAreaGardenPlants;
	public tk2dUIScrollableArea ScrollAreaManMade;
	public tk2dUIScrollableArea ScrollAreaHaloween;
	public tk2dUIItem btClose;

	private void Awake()
	{
		instance = this;

		StartCards();
	}

	public void StartCards()
	{
		// Cards are appended without checks, so calling StartCards again adds every card to its
		// group a second time.
		foreach (BuyPlantCard plantObject in Garden.garden.GardenPlants.BuyPlantCards)
		{
			if (plantObject.prefabObject.Data.Category == "pavings" || plantObject.prefabObject.Data.Category == "delete" || plantObject.prefabObject.Data.Category == "misc")
			{
				ManMadeGroup.BuyCards.Add(plantObject);
				plantObject.transform.parent = ManMadeGroup.transform;
			}
			else if (plantObject.prefabObject.Data.Category == "halloween")
			{
				HalloweenGroup.BuyCards.Add(plantObject);
				plantObject.transform.parent = HalloweenGroup.transform;
			}
			else
			{
				GardenPlantsGroup.BuyCards.Add(plantObject);
				plantObject.transform.parent = GardenPlantsGroup.transform;
			}

			plantObject.name = plantObject.prefabObject.MyName;
		}

		// Only the garden-plants group is refreshed here.
		GardenPlantsGroup.UpdateCards();
	}

	void Update()
	{

	}

	public void Close(tk2dUIItem item)
	{
		GameUtils.HideAllDialogs();
	}

	void Back(tk2dUIItem obj)
	{
		GameUtils.CloseDialog(this.gameObject, 0f);
	}
}
