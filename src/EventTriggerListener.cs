/*
 * Get finds or adds one listener per GameObject, callers set the four delegate fields, and each
 * EventTrigger override calls its delegate only when one is set, so unset events are ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Forwards an object's pointer events to delegates, so a script can listen without its own
/// EventTrigger entries.
/// </summary>
public class EventTriggerListener : EventTrigger
{
    public delegate void PointerDelegate(PointerEventData eventData);

    public PointerDelegate onDown;
    public PointerDelegate onUp;
    public PointerDelegate onDrag;
    public PointerDelegate onClick;

    /// <summary>
    /// Two Get calls on the same object return the same component, so a plain assignment to a
    /// delegate field replaces any handler set earlier.
    /// </summary>
    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    /// <summary>
    /// The null check lets a caller handle only some events.
    /// </summary>
    public override void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null)
        {
            onDown(eventData);
        }
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null)
        {
            onUp(eventData);
        }
    }

    public override void OnDrag(PointerEventData eventData)
    {
        if (onDrag != null)
        {
            onDrag(eventData);
        }
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
        {
            onClick(eventData);
        }
    }
}
