/*
 * Handles the quit dialog: QuitGame exits the application and CloseQuitGame dismisses the dialog.
 */
using UnityEngine;

public class formQuitGame : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void CloseQuitGame()
    {
        GameUtils.CloseDialog(this.gameObject);
    }
}
