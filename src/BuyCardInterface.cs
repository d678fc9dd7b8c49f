/*
 * Holds the scene references one shop card needs: front and back faces, each with its own price,
 * currency icon and owned count, plus the XP labels, a glow sprite and a tutorial arrow.
 */
using System;
using TMPro;
using UnityEngine;

/// <summary>
/// Marked serializable so Unity can store and edit these references on the BuyCard that holds them.
/// </summary>
[Serializable]
public class BuyCardInterface
{
    public GameObject BackCard;
    public GameObject FrontCard;
    public GameObject GlowSprite;
    public tk2dSprite spriteItem;
    public tk2dSprite spriteItemBackCard;
    public TextMeshPro labelPrice;
    public TextMeshPro labelNotEnough;
    public TextMeshPro labelXP;
    public TextMeshPro labelXPFront;
    public tk2dSprite spriteCurrency;
    public TextMeshPro labelPriceBackCard;
    public tk2dSprite spriteCurrencyBackCard;
    public TextMeshPro labelYouHave;
    public TextMeshPro labelYouHaveBackCard;
    public ArrowTutorial ArrowTutorial;
}
