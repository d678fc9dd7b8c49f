/*
 * Keeps two static registries of save components, one for bought items and one for scenario items,
 * picked by SaveType when the object is enabled; any other SaveType throws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CSpriteSave : MonoBehaviour
{
    public static List<CSpriteSave> BoughtItems = new List<CSpriteSave>();
    public static List<CSpriteSave> ScenarioItems = new List<CSpriteSave>();

    public CSpriteSaveType SaveType;

    public void OnEnable()
    {
        switch (SaveType)
        {
            case CSpriteSaveType.ScenarioItem:
                ScenarioItems.Add(this);
                break;
            case CSpriteSaveType.BoughtItem:
                BoughtItems.Add(this);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    public void OnDisable()
    {
        // Removing from both lists means disabling never needs the SaveType; removing an entry
        // that is absent does nothing.
        BoughtItems.Remove(this);
        ScenarioItems.Remove(this);
    }
}
