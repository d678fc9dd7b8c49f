/*
 * Handles the in-garden menu: options, quitting, returning to the main menu and closing; quitting
 * and returning to the main menu both save first.
 */
using UnityEngine;

public class formGardenMenu : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }

    public void GardenOptions()
    {
        GameUtils.ShowDialog(Main.main.formOptions);
    }

    public void GardenQuit()
    {
        // Saves before the quit dialog opens, so progress is already stored if the player
        // confirms.
        Main.main.Save();
        GameUtils.ShowDialog(Main.main.formQuitGame);
    }

    public void GardenMainMenu()
    {
        Main.main.Save();
        Loading.instance.LoadLevel("mainmenu", LoadingStyle.ScreenLoading);
    }

    public void GardenMenuClose()
    {
        GameUtils.CloseDialog(this.gameObject);
    }
}
