/*
 * Button handlers for the level dialogs: each button's name is its level number, which is parsed
 * either to load that level or to set it as the level to save, and the topmost modal dialog is
 * closed.
 */
using UnityEngine;

public class ButtonSaveLoad : MonoBehaviour
{
    public void LoadLevel(tk2dUIItem sender)
    {
        BoardSaveLoad.Load(int.Parse(sender.name));

        if (GameUtils.ModalDialogs.Count > 0)
            GameUtils.CloseDialog(GameUtils.ModalDialogs[GameUtils.ModalDialogs.Count - 1], 0);
    }

    public void SaveOk(tk2dUIItem _button)
    {
        if (GameUtils.ModalDialogs.Count > 0)
            GameUtils.CloseDialog(GameUtils.ModalDialogs[GameUtils.ModalDialogs.Count - 1], 0);

        if (_button)
            Board.board.Info.Level = int.Parse(_button.name);

        BoardEditor.instance.SaveOk();
    }
}
