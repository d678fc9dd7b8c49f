// Stand-in for EasyTouch: there is no touch screen here, so the host raises the gestures
// (EasyTouch.RaiseSimpleTap(gesture) and the like), which reach the game through the static events
// it subscribes to and, when the scene's EasyTouch component broadcasts messages, through a message
// of the same name ("On_PinchIn"...) sent to its receiverObject. Own code.
using System;
using UnityEngine;

/// One gesture as the handlers read it.
public class Gesture
{
    public int touchCount = 1;
    public Vector2 startPosition;
    public Vector2 position;
    public Vector2 deltaPosition;
    public float deltaPinch;
    /// The object under the touch (the host picks it).
    public GameObject pickObject;
}

public class EasyTouch : MonoBehaviour
{
    /// Whether gestures are also sent as messages to receiverObject.
    public bool useBroadcastMessage;
    public GameObject receiverObject;

    private static EasyTouch instance;
    private static LayerMask pickableLayers = ~0;

    public static event Action<Gesture> On_SimpleTap;
    public static event Action<Gesture> On_TouchUp;
    public static event Action<Gesture> On_DragStart;
    public static event Action<Gesture> On_Drag;
    public static event Action<Gesture> On_DragEnd;
    public static event Action<Gesture> On_Drag2Fingers;
    public static event Action<Gesture> On_PinchIn;
    public static event Action<Gesture> On_PinchOut;

    static EasyTouch()
    {
        Engine.OnReset += () =>
        {
            instance = null;
            pickableLayers = ~0;
            On_SimpleTap = null;
            On_TouchUp = null;
            On_DragStart = null;
            On_Drag = null;
            On_DragEnd = null;
            On_Drag2Fingers = null;
            On_PinchIn = null;
            On_PinchOut = null;
        };
    }

    private void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        if (instance == this) instance = null;
    }

    /// The layers whose objects touches can pick.
    public static void SetPickableLayer(LayerMask mask)
    {
        pickableLayers = mask;
    }

    // Host hooks: each raises its event, then the message of the same name.

    public static void RaiseSimpleTap(Gesture gesture) { Raise(On_SimpleTap, "On_SimpleTap", gesture); }

    public static void RaiseTouchUp(Gesture gesture) { Raise(On_TouchUp, "On_TouchUp", gesture); }

    public static void RaiseDragStart(Gesture gesture) { Raise(On_DragStart, "On_DragStart", gesture); }

    public static void RaiseDrag(Gesture gesture) { Raise(On_Drag, "On_Drag", gesture); }

    public static void RaiseDragEnd(Gesture gesture) { Raise(On_DragEnd, "On_DragEnd", gesture); }

    public static void RaisePinchIn(Gesture gesture) { Raise(On_PinchIn, "On_PinchIn", gesture); }

    public static void RaisePinchOut(Gesture gesture) { Raise(On_PinchOut, "On_PinchOut", gesture); }

    /// An exception in a handler is reported as the engine reports script exceptions.
    private static void Raise(Action<Gesture> handlers, string message, Gesture gesture)
    {
        try
        {
            if (handlers != null) handlers(gesture);
        }
        catch (Exception e)
        {
            Engine.ReportException(e);
        }
        if (instance != null && instance.useBroadcastMessage && instance.receiverObject != null)
            instance.receiverObject.SendMessage(message, gesture, SendMessageOptions.DontRequireReceiver);
    }
}
