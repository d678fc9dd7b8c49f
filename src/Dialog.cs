/*
 * A UGUI dialog under Main's Canvas, shown and hidden by fading its CanvasGroup. Show activates it
 * and fades it in after a delay; Close fades it out and deactivates it. Dialogs keeps the list of
 * the open ones.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class Dialog : MonoBehaviour
{
    public float FadeInTime = 0.5f;
    public float FadeOutTime = 0.3f;

    public CanvasGroup Group
    {
        get
        {
            var group = GetComponent<CanvasGroup>();
            if (group == null)
                group = gameObject.AddComponent<CanvasGroup>();
            return group;
        }
    }

    public void Show(float delay, ShowDialogEffect effect, Action onComplete)
    {
        var group = Group;
        group.DOKill();
        gameObject.SetActive(true);
        // Drawn over the other children of the Canvas.
        if (transform.parent != null)
            transform.SetSiblingIndex(transform.parent.childCount - 1);

        switch (effect)
        {
            case ShowDialogEffect.Fade:
                group.alpha = 0f;
                group.DOFade(1f, FadeInTime).SetDelay(delay).OnComplete(() =>
                {
                    if (onComplete != null)
                        onComplete();
                });
                break;
        }
    }

    public void Close()
    {
        var group = Group;
        group.DOKill();
        group.DOFade(0f, FadeOutTime).OnComplete(() => { gameObject.SetActive(false); });
    }
}
