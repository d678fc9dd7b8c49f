/*
 * Opens and closes the UGUI dialogs (Dialog components under Main's Canvas). Modals lists the open
 * ones, newest last; RateControl waits for it to be empty before asking for a rating.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Dialogs
{
    public static List<Dialog> Modals = new List<Dialog>();

    public static void ShowDialog(Dialog dialog, float delay = 0f, ShowDialogEffect effect = ShowDialogEffect.Fade, Action onComplete = null)
    {
        if (dialog == null)
            return;
        Modals.Remove(dialog);
        Modals.Add(dialog);
        dialog.Show(delay, effect, onComplete);
    }

    public static void CloseDialog(Dialog dialog)
    {
        if (dialog == null)
            return;
        Modals.Remove(dialog);
        dialog.Close();
    }

    public static void CloseDialog(GameObject dialog)
    {
        if (dialog == null)
            return;
        CloseDialog(dialog.GetComponent<Dialog>());
    }
}
