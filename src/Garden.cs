/*
 * Runs the garden scene and defines the save format for one garden. Garden sets itself as the
 * static instance in Awake. In Start it asks the player object to load its garden, starts gardener
 * spawning and a once-per-second runtime tick, picks the ambience, and decides between the
 * remove-ads dialog and an ad. SaveLoadGarden copies placed bought items, scenario items and
 * pathway tiles from the live scene into serializable lists, and LoadGarden rebuilds the objects
 * from those lists, so both need Garden.garden and its IsoManager grid to exist. BoughtItem and
 * ScenarioItem hold the per-object data that the JSON serializer writes.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Newtonsoft.Json;
using UnityEngine.SceneManagement;
using DarkTonic.MasterAudio;
using UnityEngine.SocialPlatforms;

public class Garden : MonoBehaviour
{
    /// <summary>
    /// Static handle set in Awake; SaveLoadGarden reaches the grid and the gardener list through
    /// it, so it must be set before any save or load runs.
    /// </summary>
    static public Garden garden = null;

    public List<CTile> GardenPathWay;

    public List<CTile> GardenPool;
    public GardenPlants GardenPlants;
    public GardenRuntime GardenRuntime;
    public List<Gardener> GardenerList;

    public TMPro.TextMeshPro LabelCoin;
    public float RunningTime = 0;

    public GameObject Rain;
    public BaseSprite TotalChar1;
    public BaseSprite TotalChar2;
    public TMPro.TextMeshPro GardenLabel;
    public IsoManager IsoManager;

    public frameRemoveAds frameRemoveAds;

    public List<BaseSprite> AllPlantations
    {
        get { return FindObjectsOfType<BaseSprite>().Where(p => p.placed).ToList(); }
    }

    /// <summary>
    /// Runs before Start, so the lists exist before LoadGarden, reached from Start through the
    /// player, clears and refills GardenerList.
    /// </summary>
    void Awake()
    {
        garden = this;
        GardenPlants = gameObject.GetComponent<GardenPlants>();
        GardenerList = new List<Gardener>();
        GardenPathWay = new List<CTile>();
        GardenPool = new List<CTile>();
    }

    /// <summary>
    /// Static, so the count carries over between scene loads. Each garden entry with ads enabled
    /// and the remove-ads dialog not due lowers it; at zero or below an ad plays and it resets to
    /// 3. Starting from 0, the first such entry shows an ad and then every third one does.
    /// </summary>
    static public int NeedShowAd = 0;

    protected void Start()
    {
        Main.main.player.LoadGarden();
        GardenRuntime.ControlGardenSpawn();
        StartCoroutine(SlowUpdate());
        // The message countdown drops on every entry and is reset to 3 only once it is at or below
        // zero and the level is above 10; at level 10 or below it keeps falling.
        Main.main.player.Messages.NextMessage--;
        if (Main.main.player.Messages.NextMessage <= 0 && Main.main.player.Level > 10)
        {
            Main.main.player.Messages.NextMessage = 3;
        }
        this.GardenLabel.text = Main.main.player.ActiveGardenIndex.ToString();
        ControlaAmbiente();

        // Players with the game unlocked skip both branches. Otherwise the dialog and the ad
        // rotation exclude each other: when the dialog shows, NeedShowAd is left untouched.
        if (!Main.main.SaveData.UnlockedGame)
        {
            Main.main.SaveData.ShowRemoveAdsCount--;
            if (Main.main.SaveData.ShowRemoveAdsCount <= 0)
            {
                Dialogs.ShowDialog(Main.main.formRemoveAds, 2);
            }
            else
            {
                NeedShowAd--;
                if (NeedShowAd <= 0)
                {
                    NeedShowAd = 3;
                    HeyzapAdsControl.ShowAds();
                    frameRemoveAds.Show();
                }
            }

        }
    }

    /// <summary>
    /// Stops all three loops first so repeated calls do not stack ambience, then plays day or night
    /// according to IsoManager.Night. The integer Range(0, 100) returns 0..99, so 0..29 gives rain,
    /// a 30% chance, and the Rain object follows the same roll.
    /// </summary>
    public void ControlaAmbiente()
    {
        MasterAudio.StopAllOfSound("Ambience_Rain");
        MasterAudio.StopAllOfSound("Ambience_Day");
        MasterAudio.StopAllOfSound("Ambience_Night");
        MasterAudio.PlaySound(IsoManager.Night ? "Ambience_Night" : "Ambience_Day", 1);
        if (UnityEngine.Random.Range(0, 100) < 30)
        {
            MasterAudio.PlaySound("Ambience_Rain", 1);
            Rain.gameObject.SetActive(true);
        }
        else
            Rain.gameObject.SetActive(false);
    }

    public void Update()
    {
        // Time since this Garden started; pending XP below is held back until it passes 2 seconds.
        RunningTime += Time.deltaTime;

        if (Main.main.Config.CheatMode)
        {
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                Main.main.player.Level--;
            }
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                Main.main.player.Level++;
            }
        }

        // Pending XP is banked only when no modal dialog is open, and it is added in one step and
        // then zeroed so it is counted once.
        if (GameUtils.ModalDialogs.Count <= 0)
        {
            if (RunningTime > 2)
            {
                if (Main.main.player.XPToReceive > 0)
                {
                    Main.main.player.XP += Main.main.player.XPToReceive;
                    Main.main.player.XPToReceive = 0;
                }
            }
        }

        // Spawning is called again on every frame in which plants exist but the walker count is
        // zero or less.
        if (GardenRuntime.Plants > 0 && GardenRuntime.TotalWalker <= 0)
            GardenRuntime.ControlGardenSpawn();

        GardenInterface.UpdateInterfaces();
    }

    /// <summary>
    /// Runs GardenRuntime.Update about once a second instead of every frame, for as long as this
    /// component's coroutines run.
    /// </summary>
    IEnumerator SlowUpdate()
    {
        while (true)
        {
            GardenRuntime.Update();
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Counts the gardeners whose LivrePraTrabalhar check passes; an empty list gives 0.
    /// </summary>
    public int GardenersAvailableCount()
    {
        int availableCount = 0;
        for (int i = 0; i < GardenerList.Count; i++)
        {
            Gardener gardener = GardenerList[i];
            if (gardener.LivrePraTrabalhar())
                availableCount++;
        }
        return availableCount;
    }

    /// <summary>
    /// Passes the job to the first gardener, in list order, whose LivrePraTrabalhar returns true,
    /// then stops. If none qualifies the second delegate is called instead.
    /// </summary>
    public void GardenerDisponivel(Gardener.OperacaoGardenerVaiFazer proximoTrabalho, Gardener.OperacaoGardenerVaiFazerNaoTiver seNaoTiverFazOQue)
    {
        for (int i = 0; i < GardenerList.Count; i++)
        {
            Gardener gardener = GardenerList[i];
            if (gardener.LivrePraTrabalhar())
            {
                proximoTrabalho(gardener);
                return;
            }
        }
        seNaoTiverFazOQue();
    }

    /// <summary>
    /// With _baseLevel false the save goes through the player's UpdateSaveGarden. With true, a
    /// SaveLoadGarden built with saving set snapshots the scene and is serialized to JSON.
    /// </summary>
    public void Save(bool _baseLevel = false)
    {
        if (_baseLevel)
        {
            SaveLoadGarden SaveData = new SaveLoadGarden(true);
            string noGardenSceneStringSoWorksInSimulator = JsonConvert.SerializeObject(SaveData);
        }
        else
            Main.main.player.UpdateSaveGarden();
    }
}

[System.Serializable]
public class SaveLoadGarden
{
    /// <summary>
    /// Built tile count divided by 509, so 0 when nothing is built; GardensButton multiplies it by
    /// 100 for display.
    /// </summary>
    public float CompletedPercentage = 0;

    public List<BoughtItem> ListBoughtItems = new List<BoughtItem>();
    public List<CTileSaveData> ListCTile = new List<CTileSaveData>();
    public List<ScenarioItem> ListScenarioItem = new List<ScenarioItem>();

    /// <summary>
    /// Leaves the lists empty; a public parameterless constructor lets the JSON serializer create
    /// instances.
    /// </summary>
    public SaveLoadGarden() { }

    public SaveLoadGarden(bool saving)
    {
        if (saving)
        {
            this.SaveData();
        }
    }

    /// <summary>
    /// Acts only in the scene named "garden", because it reads live scene objects; anywhere else
    /// the lists keep their earlier contents. The lists are cleared first so repeated saves replace
    /// their contents instead of appending.
    /// </summary>
    public void SaveData()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "garden")
            return;
        ListBoughtItems.Clear();
        ListScenarioItem.Clear();
        ListCTile.Clear();
        // Bought items whose CSprite is not marked placed are left out.
        for (int i = 0; i < CSpriteSave.BoughtItems.Count; i++)
        {
            CSpriteSave o = CSpriteSave.BoughtItems[i];
            if (o.gameObject.GetComponent<CSprite>().placed)
                ListBoughtItems.Add(new BoughtItem(o.gameObject));
        }
        for (int i = 0; i < CSpriteSave.ScenarioItems.Count; i++)
        {
            CSpriteSave o = CSpriteSave.ScenarioItems[i];
            ListScenarioItem.Add(new ScenarioItem(o.gameObject));
        }
        // Walks every grid cell, skips empty cells, and records only tiles that have a PathWay.
        for (int x = 0; x < Garden.garden.IsoManager.gridTileScripts.GetLength(0); x++)
            for (int z = 0; z < Garden.garden.IsoManager.gridTileScripts.GetLength(1); z++)
            {
                CTile tile = Garden.garden.IsoManager.gridTileScripts[x, z];
                if (tile != null)
                    if (tile.PathWay != null)
                    {
                        ListCTile.Add(new CTileSaveData(tile));
                    }
            }
        UpdateGardenCompleted();
    }

    /// <summary>
    /// A tile counts as built when it holds a built object or a pathway, and null cells are
    /// ignored. For example, 254 built tiles give 254 / 509 ≈ 0.499, which the garden picker shows
    /// as 49%.
    /// </summary>
    public void UpdateGardenCompleted()
    {
        int TotalConstruida = 0;
        int TotalNaoConstruida = 0;
        for (int x = 0; x < Garden.garden.IsoManager.gridTileScripts.GetLength(0); x++)
            for (int z = 0; z < Garden.garden.IsoManager.gridTileScripts.GetLength(1); z++)
            {
                CTile tile = Garden.garden.IsoManager.gridTileScripts[x, z];
                if (tile != null)
                {
                    if (tile.GameObjectBuilt != null || tile.PathWay != null)
                    {
                        TotalConstruida++;
                    }
                    else
                        TotalNaoConstruida++;
                }
            }

        CompletedPercentage = TotalConstruida / 509f;
    }

    /// <summary>
    /// The steps run in order: gardeners are replaced, bought items are created, scenario items go
    /// under a new Scenario parent, and pathway data is applied to existing grid tiles by position.
    /// </summary>
    public void LoadGarden()
    {
        // Destroys the Gardener components held in the list and empties it before five new
        // gardeners are instantiated.
        foreach (Gardener gardener in Garden.garden.GardenerList)
        {
            UnityEngine.Object.Destroy(gardener);
        }
        Garden.garden.GardenerList.Clear();

        // Criando os novos personagens
        for (int j = 1; j <= 5; j++)                                                       // Cria 5 Gardener
        {
            GameObject NewGardener = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Garden/Gardener")) as GameObject;
            Garden.garden.GardenerList.Add(NewGardener.GetComponent<Gardener>());
        }

        foreach(BoughtItem _boughtitem in ListBoughtItems)
        {
            GameObject NewObject;
            // Names containing "Items" load straight from Prefabs. Any other name is split on '/',
            // its second part is looked up in the plant catalogue, and that card's prefab name is
            // loaded. A name without a slash makes prefabNameParts[1] throw, and a name with no
            // matching card leaves _BuyCard null.
            if (_boughtitem.prefab_name.Contains("Items"))
                NewObject = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/" + _boughtitem.prefab_name)) as GameObject;
            else
            {
                string[] prefabNameParts = _boughtitem.prefab_name.Split('/');
                BuyPlantCard _BuyCard = GardenPlants.instance.getPlantCard(prefabNameParts[1]);
                NewObject = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/" + _BuyCard.prefabObject.MyPrefabName)) as GameObject;
            }
            // Tile placement is restored before the sprite data, and each is followed by its
            // Loaded call so it is applied.
            CTileSnap TileSnap = NewObject.GetComponent<CTileSnap>();
            TileSnap.Data = _boughtitem._CTileSnap;
            TileSnap.Loaded();

            CSprite CSprite = NewObject.GetComponent<CSprite>();
            CSprite.SaveData = _boughtitem._baseData;
            CSprite.Loaded();
        }

        GameObject ScenarioObject = new GameObject();
        ScenarioObject.transform.parent = Garden.garden.IsoManager.IsoObjectsWrapper.transform;
        ScenarioObject.name = "Scenario";

        // Each scenario item sits inside try, so a missing prefab that fails on the cast or on
        // component access is logged and skipped without stopping the rest of the load.
        foreach (ScenarioItem _scenarioitem in ListScenarioItem)
        {

            try
            {
                GameObject NewObject = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/" + _scenarioitem.prefab_name)) as GameObject;
                NewObject.transform.parent = ScenarioObject.transform;
                CTileSnap TileSnap = NewObject.GetComponent<CTileSnap>();
                TileSnap.Data = _scenarioitem._CTileSnap;
                TileSnap.Loaded();
            }
            catch
            {
                Debug.LogError("Prefab does not exists : Prefabs/" + _scenarioitem.prefab_name);
            }
        }

        // Saved tiles are matched by position, and entries with no grid tile at that position are
        // dropped.
        foreach(CTileSaveData _CTile in ListCTile)
        {
            CTile tile = Garden.garden.IsoManager.GetCTile(_CTile.Position);
            if (tile)
            {
                _CTile.UpdateLoadedData(tile);
            }
        }

        // In the garden scene the lists are emptied after loading, so the live scene holds the
        // data until the next SaveData fills them again.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "garden")
            return;
        ListBoughtItems.Clear();
        ListScenarioItem.Clear();
        ListCTile.Clear();
    }
}

/// <summary>
/// Keeps the prefab name, tile snap data and sprite save data of one bought object; LoadGarden
/// hands all three to a new instance.
/// </summary>
[System.Serializable]
public class BoughtItem
{
    public CTileSnapData _CTileSnap;
    public BaseSpriteSave _baseData;
    public string prefab_name;

    public BoughtItem()
    {

    }

    public BoughtItem(GameObject _objecttosave)
    {
        prefab_name = _objecttosave.GetComponent<BaseSprite>().MyPrefabName;
        _CTileSnap = _objecttosave.GetComponent<CTileSnap>().Data;
        _baseData = _objecttosave.GetComponent<CSprite>().SaveData;
    }

}

/// <summary>
/// Like BoughtItem but without sprite data: only the prefab and tile placement are kept.
/// </summary>
[System.Serializable]
public class ScenarioItem
{
    public CTileSnapData _CTileSnap;
    public string prefab_name;

    public ScenarioItem()
    {

    }

    public ScenarioItem(GameObject _objecttosave)
    {
        prefab_name = _objecttosave.GetComponent<BaseSprite>().MyPrefabName;
        _CTileSnap = _objecttosave.GetComponent<CTileSnap>().Data;
    }

}
