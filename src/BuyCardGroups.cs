/*
 * One tab of the shop: its cards and their layout in the tab's scroll area. UpdateCards sets the
 * cards in a row, CardWidth apart in list order, and gives the scroll area above the group that
 * length. The group lays its cards out again each time its tab opens.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuyCardGroups : MonoBehaviour
{
    public const float CardWidth = 210f;

    public List<BuyCard> BuyCards = new List<BuyCard>();

    private void OnEnable()
    {
        UpdateCards();
    }

    public void UpdateCards()
    {
        for (var i = 0; i < BuyCards.Count; i++)
        {
            BuyCards[i].transform.localPosition = new Vector3(i * CardWidth, 0f, 0f);
        }
        gameObject.GetComponentInParent<tk2dUIScrollableArea>(true).ContentLength = BuyCards.Count * CardWidth;
    }
}
