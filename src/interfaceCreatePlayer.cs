/*
 * Dialog for creating a new player profile. On enable it clears the name, enables Cancel only when
 * a profile already exists, and focuses the name field once the UI block ends. OK rejects a blank
 * or existing name through the error form. Otherwise it adds and activates the player, closes this
 * dialog and any open player list, saves, and opens the game-mode dialog in creation mode.
 */
using I2.Loc;
using TMPro;
using tk2dUIComponents;
using UnityEngine;

public class interfaceCreatePlayer : MonoBehaviour {

    public tk2dUIItem btOk;
    public tk2dUIHoverDisabledItem btCancel;

    public TMP_InputField edName;

    public interfaceCreatePlayer() {
    }

    private void Start() {
    }

    public void Awake() {
    }

    private void btOk_OnReleaseUIItem(tk2dUIItem obj) { 
        if (this.edName.text == string.Empty) {
            MainMenu.instance.formError.Show(LocalizationManager.GetTranslation("playernameblank"));
        } else {
            if (Main.main.SaveData.TemPlayer(this.edName.text)) {
                MainMenu.instance.formError.Show(LocalizationManager.GetTranslation("alreadyexists"));
            } else {
                Player newPlayer = new Player(this.edName.text);
                Main.main.SaveData.playerList.Add(newPlayer);
                // The new player was appended, so its index is Count - 1.
                Main.main.SaveData.ActivePlayerIndex = Main.main.SaveData.playerList.Count - 1;
                if (MainMenu.instance.formPlayers.gameObject.activeSelf) {
                    // The player list is taken out of the modal dialog list before it is closed.
                    GameUtils.ModalDialogs.Remove(MainMenu.instance.formPlayers);
                    GameUtils.CloseDialog(MainMenu.instance.formPlayers, 0);
                }
                GameUtils.CloseDialog(this.gameObject, 0);

                // Saving happens after the list and active index change and before the game-mode
                // dialog opens.
                Main.main.Save();

                // Tells formGameMode that it is being shown as part of profile creation.
                Main.main.formGameMode.GetComponent<formGameMode>().CreatingPlayer = true;
                GameUtils.ShowDialog(Main.main.formGameMode, 0, 1, true);
            }
        }
    }

    void OnEnable() {
        this.btCancel.Enabled = Main.main.SaveData.playerList.Count > 0;
        this.edName.text = string.Empty;
        this.StartCoroutine(SetFocus());
        ShowKeyboard();
    }

    public System.Collections.IEnumerator SetFocus() {
        // Waits while BlockedUITickCount is zero or more, and focuses the field only once it is
        // negative.
        while(Main.main.BlockedUITickCount >= 0) {
            yield return null;
        }
        this.edName.Select();
        this.edName.ActivateInputField();
        yield return null;
    }

    public void ShowKeyboard() {
    }
}
