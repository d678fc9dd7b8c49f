/*
 * A garden panel or button group that pops in and out. interfaceVisible is the one shown last;
 * Hide forgets it, and UpdateInterfaces, run every garden frame, forgets it once its object is
 * gone or inactive. Show and Hide do nothing when it already is in that state; one turned on
 * directly while hidden comes back at full size.
 */
using DG.Tweening;
using UnityEngine;

public class GardenInterface : MonoBehaviour
{
    public static GardenInterface interfaceVisible;

    private bool shown;
    private Tween scale;

    private void Awake()
    {
        shown = true;
    }

    /// <summary>
    /// Turned on directly while hidden (not through Show): it is shown at full size.
    /// </summary>
    private void OnEnable()
    {
        if (shown)
            return;
        shown = true;
        if (scale != null)
            scale.Kill();
        transform.localScale = Vector3.one;
    }

    public void Show()
    {
        interfaceVisible = this;
        if (shown && gameObject.activeSelf)
            return;
        shown = true;
        if (scale != null)
            scale.Kill();
        gameObject.SetActive(true);
        scale = transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
    }

    /// <summary>
    /// Shrinks away after the delay and then is deactivated.
    /// </summary>
    public void Hide(float delay = 0.5f)
    {
        if (interfaceVisible == this)
            interfaceVisible = null;
        if (!shown)
            return;
        shown = false;
        if (scale != null)
            scale.Kill();
        scale = transform.DOScale(Vector3.zero, 0.3f).SetDelay(delay).OnComplete(() => gameObject.SetActive(false));
    }

    public static void UpdateInterfaces()
    {
        if (interfaceVisible != null && !interfaceVisible.gameObject.activeInHierarchy)
            interfaceVisible = null;
    }
}
