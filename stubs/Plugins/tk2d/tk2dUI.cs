// Stand-in for 2D Toolkit (tk2d) UI: clickable items with their events and wired messages
// (the host clicks through tk2dUIItem.SimulateClick), hover items, toggle buttons and toggle
// groups, scrollbars, scrollable areas and progress bars. Own code written from how the game
// calls them.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
    /// Where the wired messages go (the Unity inspector's wiring), each with this item as argument.
    public GameObject sendMessageTarget;
    public string SendMessageOnDownMethodName = "";
    public string SendMessageOnUpMethodName = "";
    public string SendMessageOnClickMethodName = "";
    public string SendMessageOnReleaseMethodName = "";

    public event Action OnDown;
    public event Action OnUp;
    public event Action OnClick;
    public event Action OnRelease;
    public event Action<tk2dUIItem> OnDownUIItem;
    public event Action<tk2dUIItem> OnUpUIItem;
    public event Action<tk2dUIItem> OnClickUIItem;
    public event Action<tk2dUIItem> OnReleaseUIItem;

    [field: NonSerialized] public bool IsPressed { get; private set; }

    /// Host hook: a press and release over the item. Does nothing (false) when the item is disabled,
    /// its object inactive, or its collider (if it has one) disabled, as a touch would miss it.
    /// Otherwise raises OnDown, OnDownUIItem, OnUp, OnUpUIItem, OnClick, OnClickUIItem, OnRelease,
    /// OnReleaseUIItem, each pair followed by its wired message, and returns true. An exception in a
    /// handler stops the rest and is reported as the engine reports script exceptions.
    public bool SimulateClick()
    {
        if (!CanBeTouched()) return false;
        try
        {
            IsPressed = true;
            Raise(OnDown, OnDownUIItem, SendMessageOnDownMethodName);
            IsPressed = false;
            Raise(OnUp, OnUpUIItem, SendMessageOnUpMethodName);
            Raise(OnClick, OnClickUIItem, SendMessageOnClickMethodName);
            Raise(OnRelease, OnReleaseUIItem, SendMessageOnReleaseMethodName);
        }
        catch (Exception e)
        {
            IsPressed = false;
            Engine.ReportException(e);
        }
        return true;
    }

    private bool CanBeTouched()
    {
        if (this == null || !enabled || !gameObject.activeInHierarchy) return false;
        var collider = GetComponent<Collider>();
        return collider == null || collider.enabled;
    }

    private void Raise(Action plain, Action<tk2dUIItem> withItem, string message)
    {
        if (plain != null) plain();
        if (withItem != null) withItem(this);
        if (sendMessageTarget != null && !string.IsNullOrEmpty(message))
            sendMessageTarget.SendMessage(message, this);
    }
}

/// The object shown while the item is not hovered (nothing hovers here, so it is only held).
public class tk2dUIHoverItem : MonoBehaviour
{
    public GameObject outStateGO;
}

/// A control driven by a tk2dUIItem (its own when none is assigned).
public class tk2dUIBaseItemControl : MonoBehaviour
{
    public tk2dUIItem uiItem;
    public GameObject sendMessageTarget;

    protected tk2dUIItem Item
    {
        get
        {
            if (uiItem == null) uiItem = GetComponent<tk2dUIItem>();
            return uiItem;
        }
    }

    protected void DoSendMessage(string methodName, object argument)
    {
        if (sendMessageTarget != null && !string.IsNullOrEmpty(methodName))
            sendMessageTarget.SendMessage(methodName, argument);
    }
}

/// Flips IsOn on each click of its item (a button in a toggle group is not turned off by a click).
/// A change of IsOn, by click or by code, shows onStateGO or offStateGO, raises OnToggle and sends
/// SendMessageOnToggleMethodName.
public class tk2dUIToggleButton : tk2dUIBaseItemControl
{
    public GameObject offStateGO;
    public GameObject onStateGO;
    public string SendMessageOnToggleMethodName = "";
    [SerializeField] private bool isOn;

    public event Action<tk2dUIToggleButton> OnToggle;

    [NonSerialized] private tk2dUIItem subscribed;

    /// Set by the group that holds the button.
    public bool IsInToggleGroup { get; set; }

    public bool IsOn
    {
        get { return isOn; }
        set
        {
            if (isOn == value) return;
            isOn = value;
            SetState();
            if (OnToggle != null) OnToggle(this);
            DoSendMessage(SendMessageOnToggleMethodName, this);
        }
    }

    protected virtual void OnEnable()
    {
        var item = Item;
        if (item != null && subscribed != item)
        {
            item.OnClick += ButtonClick;
            subscribed = item;
        }
        SetState();
    }

    protected virtual void OnDisable()
    {
        if (subscribed != null) subscribed.OnClick -= ButtonClick;
        subscribed = null;
    }

    private void ButtonClick()
    {
        if (IsInToggleGroup && isOn) return;
        IsOn = !isOn;
    }

    private void SetState()
    {
        if (onStateGO != null) onStateGO.SetActive(isOn);
        if (offStateGO != null) offStateGO.SetActive(!isOn);
    }
}

/// A check box; behaves as a toggle button.
public class tk2dUIToggleControl : tk2dUIToggleButton
{
}

/// Keeps one of its toggle buttons on: turning one on (click or code) turns the others off.
/// SelectedIndex -1 turns them all off. A change raises OnChange and sends SendMessageOnChangeMethodName.
public class tk2dUIToggleButtonGroup : MonoBehaviour
{
    [SerializeField] private tk2dUIToggleButton[] toggleBtns = new tk2dUIToggleButton[0];
    [SerializeField] private int selectedIndex = -1;
    public GameObject sendMessageTarget;
    public string SendMessageOnChangeMethodName = "";

    public event Action<tk2dUIToggleButtonGroup> OnChange;

    [NonSerialized] private bool updating;
    [NonSerialized] private bool hooked;

    public tk2dUIToggleButton SelectedToggleButton
    {
        get { return selectedIndex >= 0 && selectedIndex < toggleBtns.Length ? toggleBtns[selectedIndex] : null; }
    }

    public int SelectedIndex
    {
        get { return selectedIndex; }
        set
        {
            if (value < -1 || value >= toggleBtns.Length) value = -1;
            if (value == selectedIndex)
            {
                ApplyStates();
                return;
            }
            selectedIndex = value;
            ApplyStates();
            if (OnChange != null) OnChange(this);
            if (sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnChangeMethodName))
                sendMessageTarget.SendMessage(SendMessageOnChangeMethodName, this);
        }
    }

    /// Replaces the buttons (the host or code filling a list at run time).
    public void AddNewToggleButtons(tk2dUIToggleButton[] newToggleBtns)
    {
        Unhook();
        toggleBtns = newToggleBtns ?? new tk2dUIToggleButton[0];
        Hook();
        if (selectedIndex >= toggleBtns.Length) selectedIndex = -1;
        ApplyStates();
    }

    private void Awake()
    {
        Hook();
        ApplyStates();
    }

    private void OnDestroy()
    {
        Unhook();
    }

    private void Hook()
    {
        if (hooked) return;
        hooked = true;
        foreach (var button in toggleBtns)
        {
            if (button == null) continue;
            button.IsInToggleGroup = true;
            button.OnToggle += ButtonToggled;
        }
    }

    private void Unhook()
    {
        if (!hooked) return;
        hooked = false;
        foreach (var button in toggleBtns)
            if (button != null) button.OnToggle -= ButtonToggled;
    }

    private void ButtonToggled(tk2dUIToggleButton button)
    {
        if (updating || !button.IsOn) return;
        SelectedIndex = Array.IndexOf(toggleBtns, button);
    }

    private void ApplyStates()
    {
        updating = true;
        try
        {
            for (int i = 0; i < toggleBtns.Length; i++)
                if (toggleBtns[i] != null) toggleBtns[i].IsOn = i == selectedIndex;
        }
        finally
        {
            updating = false;
        }
    }
}

/// A 0..1 slider; a change of Value raises OnScroll and sends SendMessageOnScrollMethodName.
public class tk2dUIScrollbar : MonoBehaviour
{
    [SerializeField] private float value;
    public GameObject sendMessageTarget;
    public string SendMessageOnScrollMethodName = "";

    public event Action<tk2dUIScrollbar> OnScroll;

    public float Value
    {
        get { return value; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == this.value) return;
            this.value = v;
            if (OnScroll != null) OnScroll(this);
            if (sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnScrollMethodName))
                sendMessageTarget.SendMessage(SendMessageOnScrollMethodName, this);
        }
    }
}

/// A window over contentContainer: Value 0..1 moves the content along the scroll axis through
/// the part of ContentLength that does not fit in VisibleAreaLength.
public class tk2dUIScrollableArea : MonoBehaviour
{
    public enum Axes { XAxis, YAxis }

    public Axes scrollAxes = Axes.YAxis;
    public GameObject contentContainer;
    public float swipeCurrVelocity;
    [SerializeField] private float contentLength;
    [SerializeField] private float visibleAreaLength;
    [SerializeField] private float value;

    public float ContentLength
    {
        get { return contentLength; }
        set
        {
            contentLength = value;
            PlaceContent();
        }
    }

    public float VisibleAreaLength
    {
        get { return visibleAreaLength; }
        set
        {
            visibleAreaLength = value;
            PlaceContent();
        }
    }

    private void PlaceContent()
    {
        if (contentContainer == null) return;
        float offset = value * Mathf.Max(0f, contentLength - visibleAreaLength);
        Vector3 p = contentContainer.transform.localPosition;
        contentContainer.transform.localPosition = scrollAxes == Axes.YAxis
            ? new Vector3(p.x, offset, p.z)
            : new Vector3(-offset, p.y, p.z);
    }
}

/// A 0..1 bar; shows its value through the clipped sprite's width when it has one.
public class tk2dUIProgressBar : MonoBehaviour
{
    public tk2dClippedSprite clippedSpriteBar;
    [SerializeField] private float percent;

    public float Value
    {
        get { return percent; }
        set
        {
            percent = Mathf.Clamp01(value);
            if (clippedSpriteBar != null) clippedSpriteBar.ClipRect = new Rect(0f, 0f, percent, 1f);
        }
    }
}

namespace tk2dUIComponents
{
    internal static class NamespaceMarker { }
}
