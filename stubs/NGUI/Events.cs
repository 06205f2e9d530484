// Stand-in for the NGUI UI kit: input and callbacks (UICamera, UIEventListener, UIButton, EventDelegate).
// UICamera's static Tap, Press and Drag are the stand-in's entries through which the host delivers input.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    // A prefab's button names its target and method, which survive Instantiate; code passes a callback.
    public MonoBehaviour target;
    public string methodName;
    Callback mCallback;

    public EventDelegate(Callback call) { mCallback = call; }
    public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

    public bool Execute()
    {
        if (mCallback != null) mCallback();
        else if (target) Engine.CallMethod(target, methodName, null);
        else return false;
        return true;
    }

    // Adds the callback unless the list already holds it; returns the list's entry for it.
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        foreach (EventDelegate del in list)
            if (del != null && del.mCallback == callback) return del;
        EventDelegate ed = new EventDelegate(callback);
        list.Add(ed);
        return ed;
    }

    // Runs a copy of the list, so that callbacks may change the list.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate del in new List<EventDelegate>(list))
            if (del != null) del.Execute();
    }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public bool isEnabled = true;

    void OnClick()
    {
        if (enabled && isEnabled) EventDelegate.Execute(onClick);
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;

    void OnClick() { if (onClick != null) onClick(gameObject); }
    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 pos;
    }

    public static MouseOrTouch currentTouch = new MouseOrTouch();
    // The camera of the UICamera that delivers the touch.
    public static Camera currentCamera;

    // The object held down by Press(go, true) or a Drag, and how far the touch has moved since.
    static GameObject mHeld;
    static Vector2 mDragOffset;
    static bool mDragged;

    // A tap: OnPress(true), OnPress(false), OnClick, as NGUI delivers a touch that goes down and up.
    public static bool Tap(GameObject go)
    {
        if (!CanSend(go)) return false;
        if (mHeld == go) mHeld = null;
        Send(go, "OnPress", true, Vector2.zero);
        Send(go, "OnPress", false, Vector2.zero);
        Send(go, "OnClick", null, Vector2.zero);
        return true;
    }

    // Letting go of the held object clicks it, as NGUI does, unless the touch was dragged.
    public static bool Press(GameObject go, bool pressed)
    {
        if (!CanSend(go)) return false;
        bool click = !pressed && mHeld == go && !mDragged;
        if (pressed) { mHeld = go; mDragOffset = Vector2.zero; mDragged = false; }
        else if (mHeld == go) mHeld = null;
        Send(go, "OnPress", pressed, Vector2.zero);
        if (click) Send(go, "OnClick", null, Vector2.zero);
        return true;
    }

    // Moves the touch by delta, counted from the object's position over the whole hold; the first
    // drag of a hold presses the object first.
    public static bool Drag(GameObject go, Vector2 delta)
    {
        if (!CanSend(go)) return false;
        if (mHeld != go)
        {
            mHeld = go;
            mDragOffset = Vector2.zero;
            Send(go, "OnPress", true, Vector2.zero);
        }
        mDragged = true;
        mDragOffset += delta;
        Send(go, "OnDrag", delta, mDragOffset);
        return true;
    }

    // NGUI delivers no input without an enabled UICamera on an active object.
    static bool CanSend(GameObject go)
    {
        if (go == null || !go.activeInHierarchy) return false;
        foreach (Object o in FindObjectsOfType(typeof(UICamera)))
            if (((UICamera)o).enabled) { currentCamera = ((UICamera)o).camera; return true; }
        return false;
    }

    static void Send(GameObject go, string message, object arg, Vector2 offset)
    {
        // The touch is in screen pixels, as NGUI gives it: where the UI camera sees the object.
        Vector3 p = currentCamera.WorldToScreenPoint(go.transform.position);
        currentTouch.pos = new Vector2(p.x, p.y) + offset;
        go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
    }
}
