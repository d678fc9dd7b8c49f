/*
 * How Dialogs brings a UGUI dialog in: Fade raises its CanvasGroup's alpha from 0 to 1.
 */
public enum ShowDialogEffect
{
    Fade
}
