/*
 * Lets the current player pick untimed, timed or easy mode. Changes apply at once; Ok saves them
 * and closes, and Cancel restores the mode held when the dialog opened.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class formGameMode : MonoBehaviour
{
    public tk2dUIToggleButtonGroup GameModeGroup;
    private GameMode oldGameMode;
	// Use this for initialization
	void Awake () 
    {
	
	}

	void FixedUpdate () 
	{
		// Cancel is off while a player is being created, so in that flow only Ok closes the
		// dialog, and Ok clears the flag.
		btCancel.Enabled = !CreatingPlayer;
	}

    public void OnEnable()
    {
        // Stored so that Cancel can restore it.
        oldGameMode = Main.main.player.GameMode;
        // The selection is the enum cast to int, which GameModeChange maps back: 0 untimed, 1
        // timed, 2 PieceOfCake.
        GameModeGroup.SelectedIndex = (int)Main.main.player.GameMode;
    }

    public bool CreatingPlayer = false;

    public tk2dUIHoverDisabledItem btCancel;

    public void GameModeChange()
    {
        if (Main.main.player != null)
        {
            if (GameModeGroup.SelectedIndex == 0)
                Main.main.player.GameMode = GameMode.gmUntimed;
            if (GameModeGroup.SelectedIndex == 1)
                Main.main.player.GameMode = GameMode.gmTimed;
			if (GameModeGroup.SelectedIndex == 2)
				Main.main.player.GameMode = GameMode.gmPieceOfCake;
        }
    }

    public void Ok()
    {
		CreatingPlayer = false;

        Main.main.Save();

		GameUtils.CloseDialog(this.gameObject, 0f);
	}

    public void Cancel()
    {
        Main.main.player.GameMode = oldGameMode;
		GameUtils.CloseDialog(this.gameObject, 0f);
	}
}
