/*
 * Handles the delete confirmation: it removes the player selected in the main menu list from the
 * save data, refreshes that list, and closes the dialog.
 */
using UnityEngine;

public class formDeletePlayer : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void DeletePlayerOk(tk2dUIItem clickedUIItem)
    {
        Main.main.SaveData.playerList.RemoveAt(MainMenu_Players.instance.listPlayers.SelectedIndex);
        MainMenu_Players.instance.UpdatePlayerList();

        GameUtils.CloseDialog(this.gameObject, 0f);
    }
}
