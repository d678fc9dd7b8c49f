/*
 * Keeps the single Main instance that owns the game's SaveData, its dialogs and per-frame ticking.
 * Load picks one source in order: a legacy JSON save.sav, which is migrated to BSON save.dat, then
 * save.dat itself, then a fresh start. Afterwards it applies language settings and, while the game
 * is locked, starts ads and purchases. Save first flushes the active player's garden, then writes
 * all of SaveData as BSON. LoadPrefabs builds the hidden dialogs that other code later shows.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using Stores;
using UnityEngine;
using UnityEngine.Analytics;
using Debug = UnityEngine.Debug;

public class Main : MainBase {
    public static Main main;

    [HeaderAttribute("SaveData")]
    public SaveData SaveData;

    //Dialogs.
    [HeaderAttribute("Dialogs")]
    public GameObject formGameMode;
    public GameObject formOptions;
    public GameObject formQuitGame;
    public GameObject formExtras;
    public Dialog formRemoveAds;

    public static int MaxXPLevel = 32;

    /// <summary>
    /// The first Main to wake becomes the singleton and runs the base setup. Any later copy
    /// destroys its own GameObject without running it.
    /// </summary>
    public override void Awake() {
        //Initalize object Main.
        if (main == null) {
            main = this;
            base.Awake();
        }
        else {
            Destroy(gameObject);
        }
    }

    public override void Load() {
        Debug.Log("Loading Game...");

        // Legacy path: save.sav holds UTF-8 JSON and replaces SaveData with a new object.
        if (File.Exists(Path.Combine(SaveFolder, "save.sav"))) {
            var SavePath = Path.Combine(SaveFolder, "save.sav");
            var bytes = File.ReadAllBytes(SavePath);
            string inputJson = System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);
            SaveData = JsonConvert.DeserializeObject<SaveData>(inputJson);
            SetFullScreen(SaveData.FullScreen);
            SetMusicVolume(SaveData.MusicVolume);
            SetSFXVolume(SaveData.SfxVolume);
            // Save writes the data as BSON save.dat, even with an empty playerList, before the old
            // JSON file is deleted.
            Save();
            File.Delete(Path.Combine(SaveFolder, "save.sav"));
        }
        else if (File.Exists(Path.Combine(SaveFolder, "save.dat"))) {
            using (FileStream s = new FileStream(Path.Combine(SaveFolder, "save.dat"), FileMode.Open)) {
                using (JsonReader reader = new BsonReader(s)) {
                    JsonSerializer serializer = new JsonSerializer();
                    // Populate fills the existing SaveData in place, so fields missing from the
                    // file keep their current values.
                    serializer.Populate(reader, SaveData);
                }
            }
            SetFullScreen(SaveData.FullScreen);
            SetMusicVolume(SaveData.MusicVolume);
            SetSFXVolume(SaveData.SfxVolume);
        }
        else {
            // With no save, the language starts empty and the default unlocks are set up.
            SaveData.GameLanguage = string.Empty;
            I2.Loc.LocalizationManager.CurrentLanguage = SaveData.GameLanguage;
            StartUnlockedInfo();
            Debug.Log("No Previous Game Found...");
        }

        if (!Config.ExternalTranslation) {
            ConfiguraGameLanguage();
        }

        // Ads and purchases start only while the game is not unlocked.
        if (!SaveData.UnlockedGame) {
            HeyzapAdsControl.StartAds();
            MyIAPManager.StartIAP();
        }
    }

    public override void Update() {
        base.Update();

        // Advances the economy clock by the frame time in milliseconds. For example, 0.016 s adds
        // 16 ms.
        GameEconomy.CurrentTime = GameEconomy.CurrentTime.AddMilliseconds(Time.deltaTime * 1000d);

        if (player != null) {
            player.Update();
        }
    }

    public override void LoadPrefabs() {
        //Loading Option Window.
        Debug.Log("Starting Form Options...");
        // Each dialog is loaded from Resources, parented under Main and hidden until needed.
        main.formOptions = Instantiate(Resources.Load("Prefabs/formOptions")) as GameObject;
        main.formOptions.transform.parent = this.gameObject.transform;
        main.formOptions.gameObject.SetActive(false);

        //Loading Game Mode Dialog.
        Debug.Log("Starting Form GameMode...");
        main.formGameMode = Instantiate(Resources.Load("Prefabs/formGameMode")) as GameObject;
        main.formGameMode.transform.parent = this.gameObject.transform;
        main.formGameMode.gameObject.SetActive(false);

        //Loading Exit Game Window.
        Debug.Log("Starting Form Quit Game...");
        main.formQuitGame = Instantiate(Resources.Load("Prefabs/formQuitGame")) as GameObject;
        main.formQuitGame.transform.parent = this.gameObject.transform;
        main.formQuitGame.gameObject.SetActive(false);

        //Loading Extras.
        Debug.Log("Starting Form Extras");
        main.formExtras = Instantiate(Resources.Load("Prefabs/formExtras")) as GameObject;
        main.formExtras.transform.parent = this.gameObject.transform;
        main.formExtras.gameObject.SetActive(false);

        //Removing Ads.
        if (!main.SaveData.UnlockedGame) {
            Debug.Log("Starting Remove Ads");
            formRemoveAds = (Instantiate(Resources.Load("Prefabs/formRemoveAds")) as GameObject).GetComponent<Dialog>();
            // Exists only while the game is locked. It is placed under the Canvas and centred
            // there.
            formRemoveAds.transform.SetParent(Canvas.transform);
            formRemoveAds.transform.localPosition = Vector3.zero;
            formRemoveAds.gameObject.SetActive(false);
        }
    }

    public override void Save() {
        if (this.player != null) {
            // Flushes the active garden into the player's data first, so the write includes its
            // latest state.
            this.player.UpdateSaveGarden();
        }

        // Nothing is written while playerList is empty, unless an old save.sav is being converted.
        if (SaveData.playerList.Count > 0 || File.Exists(Path.Combine(SaveFolder, "save.sav"))) {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            // IndexOf gives -1 when the current player is not in the list.
            SaveData.ActivePlayerIndex = SaveData.playerList.IndexOf(main.player);

            var path = Path.Combine(SaveFolder, "save.dat");
            var settings = new JsonSerializerSettings();
            // These converters let Vector2 and Vector3 fields serialize through Newtonsoft.
            settings.Converters = new List<JsonConverter> {new Vector2Converter(), new Vector3Converter()};

            // FileMode.Create overwrites any earlier save.dat.
            using (FileStream stream = new FileStream(path, FileMode.Create)) {
                JsonSerializer serializer = JsonSerializer.Create(settings);
                using (BsonWriter writer = new BsonWriter(stream)) {
                    serializer.Serialize(writer, SaveData);
                }

                stream.Close();
            }

            sw.Stop();
            Debug.Log("Time taken Save Dat: " + sw.Elapsed);
        }
    }
}
