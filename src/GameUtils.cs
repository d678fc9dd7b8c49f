/*
 * Shared helpers. The tk2d dialogs: ModalDialogs lists the open ones, newest last. ShowDialog adds
 * a dialog at once and, after its delay, activates it and scales it in; a dialog carrying
 * UISaveOriginalPosition is first put back where it started, and one brought to the front moves
 * nearer the camera than the dialogs already open. CloseDialog takes a dialog out of the list,
 * raises OnClose and scales it away before deactivating it. Also vector, list and string helpers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine;

public static class GameUtils
{
    /// <summary>
    /// Open dialogs, oldest first; the newest is ModalDialogs[Count - 1].
    /// </summary>
    public static List<GameObject> ModalDialogs = new List<GameObject>();

    /// <summary>
    /// Raised each time a dialog is closed through CloseDialog.
    /// </summary>
    public static event Action OnClose;

    /// <summary>
    /// Distance on z that a dialog brought to the front keeps from the nearest dialog open.
    /// </summary>
    private const float FrontStep = 10f;

    public static void ShowDialog(GameObject dialog, float delay = 0f, float duration = 0.5f, bool bringToFront = true)
    {
        if (dialog == null)
            return;

        ModalDialogs.Remove(dialog);

        var saved = dialog.GetComponent<UISaveOriginalPosition>();
        if (saved != null)
            saved.BackToOriginalPosition();

        if (bringToFront && ModalDialogs.Count > 0)
        {
            var nearest = float.MaxValue;
            foreach (var open in ModalDialogs)
            {
                if (open != null && open.transform.position.z < nearest)
                    nearest = open.transform.position.z;
            }
            if (nearest != float.MaxValue && dialog.transform.position.z >= nearest)
            {
                var p = dialog.transform.position;
                dialog.transform.position = new Vector3(p.x, p.y, nearest - FrontStep);
            }
        }

        ModalDialogs.Add(dialog);

        if (delay > 0f && Main.main != null)
            Main.main.StartCoroutine(ShowAfter(dialog, delay, duration));
        else
            Appear(dialog, duration);
    }

    private static IEnumerator ShowAfter(GameObject dialog, float delay, float duration)
    {
        yield return new WaitForSeconds(delay);
        // A dialog closed while it waited stays closed.
        if (dialog != null && ModalDialogs.Contains(dialog))
            Appear(dialog, duration);
    }

    private static void Appear(GameObject dialog, float duration)
    {
        dialog.transform.DOKill();
        // Turned on before it shrinks, so what it lays out as it turns on is parented at full size.
        dialog.SetActive(true);
        dialog.transform.localScale = Vector3.zero;
        dialog.transform.DOScale(Vector3.one, duration).SetEase(Ease.OutBack);
        MasterAudio.PlaySound("sfx_menu_in");
    }

    public static void CloseDialog(GameObject dialog, float delay = 0f)
    {
        if (dialog == null)
            return;

        ModalDialogs.Remove(dialog);

        dialog.transform.DOKill();
        if (dialog.activeSelf)
        {
            dialog.transform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).SetDelay(delay).OnComplete(() =>
            {
                dialog.SetActive(false);
                dialog.transform.localScale = Vector3.one;
            });
            MasterAudio.PlaySound("sfx_menu_out");
        }

        if (OnClose != null)
            OnClose();
    }

    /// <summary>
    /// Closes every open dialog, newest first.
    /// </summary>
    public static void HideAllDialogs()
    {
        for (var i = ModalDialogs.Count - 1; i >= 0; i--)
        {
            if (i < ModalDialogs.Count)
                CloseDialog(ModalDialogs[i], 0f);
        }
    }

    /// <summary>
    /// Before a scene change: drops dialogs already destroyed with their scene and closes the rest
    /// at once, without their tween.
    /// </summary>
    public static void CheckAndCloseModals()
    {
        var open = ModalDialogs.ToList();
        ModalDialogs.Clear();
        foreach (var dialog in open)
        {
            if (dialog == null)
                continue;
            dialog.transform.DOKill();
            dialog.transform.localScale = Vector3.one;
            dialog.SetActive(false);
            if (OnClose != null)
                OnClose();
        }
    }

    public static Vector3 Translate(Vector3 position, float x, float y, float z)
    {
        return new Vector3(position.x + x, position.y + y, position.z + z);
    }

    /// <summary>
    /// Shuffles in place with Unity's Random, so Random.InitState makes it repeatable.
    /// </summary>
    public static void Shuffle<T>(List<T> list)
    {
        for (var i = list.Count - 1; i > 0; i--)
        {
            var j = UnityEngine.Random.Range(0, i + 1);
            var tmp = list[i];
            list[i] = list[j];
            list[j] = tmp;
        }
    }

    /// <summary>
    /// Stable sort in place by the key, ascending (for a bool key, false first).
    /// </summary>
    public static void Sort<T, TKey>(List<T> list, Func<T, TKey> key)
    {
        var sorted = list.OrderBy(key).ToList();
        list.Clear();
        list.AddRange(sorted);
    }

    /// <summary>
    /// True when the text equals one of the values: "a".In("a", "b").
    /// </summary>
    public static bool In(this string text, params string[] values)
    {
        foreach (var value in values)
        {
            if (text == value)
                return true;
        }
        return false;
    }
}
