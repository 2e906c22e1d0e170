// Small working replacement for NGUI's EventDelegate, written from its callers: lists of callbacks,
// one-shot ones dropped once they have run.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    private Callback callback;
    private bool oneShot;

    public static void Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        foreach (EventDelegate item in list)
        {
            if (item.callback == callback)
            {
                return;
            }
        }
        list.Add(new EventDelegate { callback = callback, oneShot = oneShot });
    }

    public static void Remove(List<EventDelegate> list, Callback callback)
    {
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (list[i].callback == callback)
            {
                list.RemoveAt(i);
            }
        }
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate item in list.ToArray())
        {
            if (item.oneShot)
            {
                list.Remove(item);
            }
            item.callback();
        }
    }
}
