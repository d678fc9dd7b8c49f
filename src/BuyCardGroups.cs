/*
 * One tab of the shop: its cards and their layout in the tab's scroll area. The layout comes with
 * the shop issue (6).
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BuyCardGroups : MonoBehaviour {
    public List<BuyCard> BuyCards = new List<BuyCard>();

    public void UpdateCards() {
        throw new NotImplementedException();
    }
}
