/*
 * Lets a tk2d button be switched off: with Enabled false its UI item stops taking clicks and its
 * sprites and texts turn grey; with Enabled true they take their own colours and clicks back.
 * uiItem is the button's tk2dUIItem, found on this object when not set.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class tk2dUIHoverDisabledItem : MonoBehaviour
{
    public tk2dUIItem uiItem;
    public Color DisabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);

    private bool _enabled = true;
    private readonly Dictionary<tk2dBaseSprite, Color> spriteColors = new Dictionary<tk2dBaseSprite, Color>();
    private readonly Dictionary<TextMeshPro, Color> labelColors = new Dictionary<TextMeshPro, Color>();

    public bool Enabled
    {
        get { return _enabled; }
        set
        {
            if (_enabled == value)
                return;
            _enabled = value;
            Apply();
        }
    }

    private void Awake()
    {
        if (uiItem == null)
            uiItem = GetComponent<tk2dUIItem>();
    }

    private void Apply()
    {
        if (uiItem == null)
            uiItem = GetComponent<tk2dUIItem>();
        if (uiItem != null)
            uiItem.enabled = _enabled;

        if (!_enabled)
        {
            // The colours are kept the first time the button greys, so enabling restores them.
            foreach (var s in GetComponentsInChildren<tk2dBaseSprite>(true))
            {
                if (!spriteColors.ContainsKey(s))
                    spriteColors[s] = s.color;
                s.color = Grey(spriteColors[s]);
            }
            foreach (var l in GetComponentsInChildren<TextMeshPro>(true))
            {
                if (!labelColors.ContainsKey(l))
                    labelColors[l] = l.color;
                l.color = Grey(labelColors[l]);
            }
        }
        else
        {
            foreach (var kv in spriteColors)
            {
                if (kv.Key != null)
                    kv.Key.color = kv.Value;
            }
            foreach (var kv in labelColors)
            {
                if (kv.Key != null)
                    kv.Key.color = kv.Value;
            }
            spriteColors.Clear();
            labelColors.Clear();
        }
    }

    private Color Grey(Color c)
    {
        return new Color(c.r * DisabledColor.r, c.g * DisabledColor.g, c.b * DisabledColor.b, c.a * DisabledColor.a);
    }
}
