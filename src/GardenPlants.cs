/*
 * Fills the plant shop from an XML catalogue at startup. BuyPlantCards must already hold a card
 * for each plant. LoadPlantsFromXML reads every plant element, finds its card by name through
 * getPlantCard, configures it with price, currency, unlock XP, quantity and timing values, and
 * moves it under the shop interface. The garden loader also calls getPlantCard to turn saved names
 * into prefabs.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class GardenPlants : MonoBehaviour
{
    public GameObject BuyPlantCardPrefab;
    public List<BuyPlantCard> BuyPlantCards;
    public static GardenPlants instance;
    public interfaceGardenPlants interfaceGardenPlants;

    private void Awake()
    {
        // Static handle read by SaveLoadGarden.LoadGarden, so this Awake must run before a garden
        // is loaded.
        instance = this;
    }

    private void Start()
    {
        LoadPlantsFromXML();
        // Activating and then deactivating the store dialog straight away runs its activation
        // callbacks while leaving it hidden.
        UIScript.garden.dialogStore.gameObject.SetActive(true);
        UIScript.garden.dialogStore.gameObject.SetActive(false);
    }

    private void Update()
    {

    }

    /// <summary>
    /// Linear search that returns the first card matching the prefab name, "prefab_" plus MyName,
    /// or the card object's own name, and null when none matches. For example, "prefab_Rose"
    /// matches a card whose prefabObject.MyName is "Rose".
    /// </summary>
    public BuyPlantCard getPlantCard(string _MyPrefabName)
    {
        for (int i = 0; i < BuyPlantCards.Count; i++)
        {
            BuyPlantCard card = BuyPlantCards[i];
            if ((card.prefabObject && ((card.prefabObject.MyPrefabName == _MyPrefabName) || ("prefab_" + card.prefabObject.MyName == _MyPrefabName))) || card.name == _MyPrefabName)
                return card;
        }
        return null;
    }

    /// <summary>
    /// Every attribute read here is required: a missing one throws on .Value and a non-integer
    /// number throws in XmlConvert, which ends the whole load. Plants with no card are logged and
    /// skipped. Setting XmlResolver to null means no external resources are resolved.
    /// </summary>
    private void LoadPlantsFromXML()
    {
        TextAsset xmlAsset = (TextAsset)Resources.Load("Buildings/plants");
        XmlDocument xmlDoc = new XmlDocument(); // xmlDoc is the new xml document.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(xmlAsset.text);
        XmlNodeList elemList = xmlDoc.GetElementsByTagName("plant"); // the plant nodes.

        foreach (XmlNode plant in elemList)
        {
            string Name = plant.Attributes["name"].Value;
            string Currency = plant.Attributes["currency"].Value;
            int Price = XmlConvert.ToInt32(plant.Attributes["price"].Value);
            string Category = plant.Attributes["category"].Value;
            int XPToUnlock = XmlConvert.ToInt32(plant.Attributes["xptounlock"].Value);
            int MaxQtde = XmlConvert.ToInt32(plant.Attributes["maxqtde"].Value);
            int TimeToBuy = XmlConvert.ToInt32(plant.Attributes["timetobuy"].Value);
            int TimeToDestroy = XmlConvert.ToInt32(plant.Attributes["timetodestroy"].Value);
            string strID = plant.Attributes["id"].Value;
            BuyPlantCard card = getPlantCard(Name);
            if (card == null)
            {
                Debug.Log("Plant " + Name + " not found!");
                continue;
            }
            card.Configure(Name, strID, Currency, Price, Category, XPToUnlock, MaxQtde, TimeToBuy, TimeToDestroy);
            card.transform.parent = this.interfaceGardenPlants.transform;
        }
    }
}
