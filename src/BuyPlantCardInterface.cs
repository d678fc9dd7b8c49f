/*
 * The scene references a plant shop card needs besides BuyCardInterface: its titles, name and info
 * labels, the coloured front and back card sprites and the unlock-level label of a locked card.
 */
using System;
using TMPro;

[Serializable]
public class BuyPlantCardInterface
{
    public TextMeshPro labelTitle;
    public TextMeshPro labelTitle2;
    public TextMeshPro labelName;
    public TextMeshPro labelInfo;
    public tk2dSprite FrontCardSprite;
    public tk2dSprite BackCardSprite;
    public TextMeshPro Unlock_Level;
}
