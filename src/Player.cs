/*
 * Holds one player's saved progress: coins, gems, XP and level, message flags and six garden
 * slots, one of them active. Spending goes through UsaCoin and UsaGem, which deduct only when the
 * balance covers the price, and EfetuaOperacaoSeTiverDinheiro wraps them to run a callback on
 * success. Main calls Update every frame, and Update turns banked XP into levels and shows the
 * level-up interface. UpdateSaveGarden and LoadGarden call into the active slot's SaveLoadGarden,
 * and LoadGarden uses a bundled base garden instead when the slot has no scenario items.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serializable so its counters and flags travel with the Player they belong to.
/// </summary>
[System.Serializable]
public class PlayerMessages {
    public int Welcome = 0;
    public bool NeedSelectGameMode = true;
    public int NextMessage = 3;

    public bool tutoral_rock = false;

    public bool tutorial_1 = false;
    public bool tutorial_green = false;
    public bool tutorial_pink = false;
    public bool tutorial_candy = false;
    public bool tutorial_chain = false;
    public bool tutorial_earth = false;
    public bool tutorial_earth_gem = false;
    public bool tutorial_seed = false;
    public bool tutorial_stone = false;
    public bool tutorial_rock = false;
    public bool tutorial_wood = false;
    public bool tutorial_bat = false;
    public bool tutorial_powerup = false;
    public bool tutorial_bomb = false;
    public bool tutorial_garden1 = false;
    public bool tutorial_garden2 = false;
    public bool tutorial_garden3 = false;
    public bool tutorial_garden4 = false;
    public bool tutorial_garden5 = false;
    public bool tutorial_garden6 = false;
    public bool tutorial_garden7 = false;
    public bool tutorial_garden8 = false;
    public bool tutorial_garden9 = false;
    public bool tutorial_garden10 = false;
    public bool tutorial_garden11 = false;
    public bool tutorial_garden12 = false;
    public bool tutorial_garden_gem = false;
    public bool tutorial_garden_pathway = false;
    public bool queengarden1 = false;
    public bool queengarden2 = false;
    public bool queengarden3 = false;
    public bool queengarden4 = false;
    public bool queengarden5 = false;
    public bool queengarden6 = false;
    public bool queengarden7 = false;
    public bool queengarden8 = false;
    public bool queengarden9 = false;
    public bool queengarden10 = false;
    public bool queengarden11 = false;
    public bool queengarden12 = false;
    public bool queengarden13 = false;
    public bool queengarden14 = false;
    public bool queengarden15 = false;
    public bool queengarden16 = false;
    public bool queengarden17 = false;
    public bool queensgardenbench1 = false;
    public bool queensgardenbench2 = false;
    public bool tutorial_garden13 = false;
    public bool tutorial_newgardens = false;
    public bool ending = false;
    public bool endingjack = false;
}

[System.Serializable]
public class Player {
    /// <summary>
    /// Callback that EfetuaOperacaoSeTiverDinheiro runs after a successful payment.
    /// </summary>
    public delegate void OperacaoVaiFazer();

    public delegate void OperacaoVaiFazerNaoTiverDinheiro();

    public float CoinToCollect = 0f;
    public float GameTime = 0f;

    [SerializeField]
    public int Coin = 0;

    public SaveLoadGarden Garden;
    public SaveLoadGarden Garden2;
    public SaveLoadGarden Garden3;
    public SaveLoadGarden Garden4;
    public SaveLoadGarden Garden5;
    public SaveLoadGarden Garden6;

    /// <summary>
    /// One-based: 1 to 6 select Garden to Garden6, and any other value makes ActiveGarden return
    /// null.
    /// </summary>
    public int ActiveGardenIndex=1;
    [SerializeField]
    public int XPLevel=1;

    public int Gem = 0;

    public GameMode GameMode;
    public int Level = 1;

    public PlayerMessages Messages = new PlayerMessages();

    public string Name = string.Empty;

    public float Score = 0;
    public bool ShowHelp = true;
    [SerializeField]
    public int XP = 0; //Valor atual de XP.
    public int XPToReceive = 0;

    public float CameraZoom = 0.6f;

    /// <summary>
    /// Gives each of the six slots an empty SaveLoadGarden, so a new player has no null slots.
    /// </summary>
    public Player() {
        Loaded();

        Garden = new SaveLoadGarden(false);
        Garden2 = new SaveLoadGarden(false);
        Garden3 = new SaveLoadGarden(false);
        Garden4 = new SaveLoadGarden(false);
        Garden5 = new SaveLoadGarden(false);
        Garden6 = new SaveLoadGarden(false);
    }

    public Player(string _name) {
        Garden = new SaveLoadGarden(false);
        Garden2 = new SaveLoadGarden(false);
        Garden3 = new SaveLoadGarden(false);
        Garden4 = new SaveLoadGarden(false);
        Garden5 = new SaveLoadGarden(false);
        Garden6 = new SaveLoadGarden(false);

        Name = _name;
    }

    /// <summary>
    /// Always returns false, whatever the argument.
    /// </summary>
    public bool AnimatingCoin(bool _somenteaumentando = false) {
        return false;
    }

    /// <summary>
    /// Deducts only when the balance covers the cost. With 100 coins, a cost of 30 leaves 70 and
    /// returns true, while 150 leaves 100 and returns false without sound.
    /// </summary>
    public bool UsaCoin(int Valor) {
        if (this.Coin >= Valor) {
            this.Coin -= Valor;
            DarkTonic.MasterAudio.MasterAudio.PlaySound("Gardening_GoldCoin");
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same rule as UsaCoin, applied to gems.
    /// </summary>
    public bool UsaGem(int Valor) {
        if (this.Gem >= Valor) {
            this.Gem -= Valor;
            DarkTonic.MasterAudio.MasterAudio.PlaySound("sfx_gem");
            return true;
        }

        return false;
    }

    public void Update() {
        // Levels stop rising at 37, and each call gains at most one level, so a large XP gain
        // spreads over several frames. If XPToLevelUp returned 100 and XP were 130, XP would drop
        // to 30 and the level would rise by one.
        if (XPLevel < 37) {
            if (XP >= GameEconomy.XPToLevelUp(XPLevel)) {
                XP -= GameEconomy.XPToLevelUp(XPLevel);
                XPLevel++;
                UIScript.garden.interfaceLevelUp.gameObject.SetActive(true);
                Main.main.SetBlockedUITickCount(3);
            }
        }
    }

    /// <summary>
    /// Charges Main.main.player, not this instance. A coin price takes priority, and any gem price
    /// is then ignored. When both are zero it returns true without running the callback, and a
    /// failed charge runs the second callback, plays a wrong sound and returns false.
    /// </summary>
    public bool EfetuaOperacaoSeTiverDinheiro(int _coin, int _gem, OperacaoVaiFazer vaiFazer,
        OperacaoVaiFazerNaoTiverDinheiro vaiFazerNaoTiverDinheiro) {
        if (_coin > 0) {
            if (Main.main.player.UsaCoin(_coin)) {
                if (vaiFazer != null) {
                    vaiFazer.Invoke();
                }

                return true;
            }

            if (vaiFazerNaoTiverDinheiro != null) {
                vaiFazerNaoTiverDinheiro.Invoke();
            }

            DarkTonic.MasterAudio.MasterAudio.PlaySound("sfx-wrong");
            return false;
        }

        if (_gem > 0) {
            if (Main.main.player.UsaGem(_gem)) {
                if (vaiFazer != null) {
                    vaiFazer.Invoke();
                }

                return true;
            }

            if (vaiFazerNaoTiverDinheiro != null) {
                vaiFazerNaoTiverDinheiro.Invoke();
            }

            DarkTonic.MasterAudio.MasterAudio.PlaySound("sfx-wrong");
            return false;
        }

        return true;
    }

    public void Loaded() {}

    /// <summary>
    /// When both prices are set, the gem price overwrites the coin text and colour. White means
    /// affordable and red means not, and with no price the label is left unchanged.
    /// </summary>
    public void SetPriceLabel(TextMeshPro labelPrice, int _priceCoin, int _priceGem) {
        if (_priceCoin > 0) {
            labelPrice.SetText("x{0}", _priceCoin);
            labelPrice.color = _priceCoin <= Coin ? Color.white : Color.red;
        }

        if (_priceGem > 0) {
            labelPrice.SetText("x{0}", _priceGem);
            labelPrice.color = _priceGem <= Gem ? Color.white : Color.red;
        }
    }

    /// <summary>
    /// Only adds to XP, and Update later turns it into levels.
    /// </summary>
    public void GanhouXP(int ammount) {
        XP += ammount;
    }

    // Sava And Load.

    public void UpdateSaveGarden() {
        // Requires ActiveGardenIndex in 1 to 6, since ActiveGarden returns null otherwise.
        this.ActiveGarden().SaveData();
    }

    SaveLoadGarden ActiveGarden() {
        if (ActiveGardenIndex == 1)
            return Garden;
        if (ActiveGardenIndex == 2)
            return Garden2;
        if (ActiveGardenIndex == 3)
            return Garden3;
        if (ActiveGardenIndex == 4)
            return Garden4;
        if (ActiveGardenIndex == 5)
            return Garden5;
        if (ActiveGardenIndex == 6)
            return Garden6;
        return null;
    }

    public void LoadGarden() {
        // An empty active slot loads the bundled base garden from Resources, and that garden is
        // not stored back into the slot.
        if (ActiveGarden().ListScenarioItem.Count <= 0) {
            var textAsset = Resources.Load("BaseLevel/garden.sav") as TextAsset;
            string inputJson = textAsset.text;
            SaveLoadGarden garden = Newtonsoft.Json.JsonConvert.DeserializeObject<SaveLoadGarden>(inputJson);
            garden.LoadGarden();
        }
        else {
            ActiveGarden().LoadGarden();
        }
    }
}
