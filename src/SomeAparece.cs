/*
 * Moves an object away by OffSet and back by its negation. Visible lets each move run only from
 * the opposite state, so repeated calls do not make the object drift.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class SomeAparece : MonoBehaviour
{

    public Vector2 OffSet;
    public bool Visible = true;


    public void Some()
    {
        if (Visible)
        {
            transform.DOLocalMove(new Vector3(OffSet.x, OffSet.y, 0), 0.5f).SetEase(Ease.InSine).SetRelative();
        }
        Visible = false;
    }

    public void Aparece()
    {
        if (!Visible)
        {
            transform.DOLocalMove(new Vector3(OffSet.x * -1, OffSet.y * -1, 0), 0.5f).SetEase(Ease.OutSine).SetRelative();
        }
        Visible = true;

    }
}
