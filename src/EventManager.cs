/*
 * Provides a global publish-subscribe hub. Listeners register per GameEvent, and SendEvent calls
 * them in registration order. Payloads travel through the shared eventData object rather than as
 * arguments.
 */
using UnityEngine;
using System.Collections.Generic;
public class EventManager : Singleton<EventManager>
{
    public delegate void EventDelegate();

    internal GlobalEventData eventData;

    private Dictionary<int, List<EventDelegate>> dict = new Dictionary<int, List<EventDelegate>>();

    private void Awake()
    {
        // Pre-creates lists for event ids 0 to 12; RegisterListener adds lists for other ids on
        // demand.
        int count = 13;
        for (int i = 0; i < count; i++)
        {
            dict[i] = new List<EventDelegate>(4);
        }
        eventData = new GlobalEventData();
    }

    public void RegisterListener(GameEvent e, EventDelegate doing)
    {
        List<EventDelegate> list;
        if (!dict.TryGetValue((int)e, out list))
        {
            dict[(int)e] = list = new List<EventDelegate>();
        }
        // Delegate equality makes a second registration of the same method on the same object a
        // logged no-op.
        if (list.Contains(doing))
        {
            Debug.LogError("Already registered!");
            return;
        }
        list.Add(doing);
    }

    public void SendEvent(GameEvent e)
    {
        List<EventDelegate> delegates;
        if (dict.TryGetValue((int)e, out delegates))
        {
            // The count is captured first, so listeners added during dispatch are not called in
            // this round.
            for (int i = 0, iMax = delegates.Count; i < iMax; ++i)
            {
                delegates[i]();
            }
        }
    }
}
