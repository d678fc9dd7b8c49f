/*
 * The level editor scene's controller (static instance). Running is true only while the editor
 * runs, so outside it boards come from the built-in levels. Saving, the objectives' sprites and
 * taking a loaded board's tokens come with the editor issue (9).
 */
using System;
using UnityEngine;

public class BoardEditor : MonoBehaviour {
    public static BoardEditor instance;
    public static bool Running = false;

    public void SaveOk() {
        throw new NotImplementedException();
    }

    public void UpdateBoardObjectives() {
        throw new NotImplementedException();
    }

    public void LoadAvailableTokens() {
        throw new NotImplementedException();
    }
}
