using System.Collections.Generic;

/// <summary>
/// A queue that can be taken from at both ends; the soft update downloads its file list from the
/// front or the back.
/// </summary>
public class Deque<T>
{
    private readonly LinkedList<T> m_Items;

    public Deque(IEnumerable<T> iItems)
    {
        m_Items = new LinkedList<T>(iItems);
    }

    public int Count
    {
        get { return m_Items.Count; }
    }

    public T RemoveFront()
    {
        T tItem = m_Items.First.Value;
        m_Items.RemoveFirst();
        return tItem;
    }

    public T RemoveBack()
    {
        T tItem = m_Items.Last.Value;
        m_Items.RemoveLast();
        return tItem;
    }
}
