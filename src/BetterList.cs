/*
 * A growable array list that exposes its backing buffer directly, where only the first size slots
 * hold live items and Push, Pop, Peek and Last use the end as a stack top. Capacity doubles on
 * demand, with a floor of 32. ToArray trims the buffer to exactly size elements and hands back the
 * list's own storage, not a copy.
 */
using System.Collections.Generic;
using UnityEngine;

public class BetterList<T>
{
    public T[] buffer;

    /// <summary>
    /// Count of live elements; slots at index size and beyond in buffer are stale or default.
    /// </summary>
    public int size = 0;

    public IEnumerator<T> GetEnumerator()
    {
        if (buffer != null) for (int i = 0; i < size; ++i) yield return buffer[i];
    }

    public T this[int i]
    {
        get { return buffer[i]; }
        set { buffer[i] = value; }
    }

    public void Push(T val)
    {
        Add(val);
    }

    public T Pop()
    {
        T val = Last;
        RemoveAt(size - 1);
        return val;
    }

    public T Peek()
    {
        return Last;
    }

    public T Last
    {
        get { return buffer[size - 1]; }
        set { buffer[size - 1] = value; }
    }

    void AllocateMore()
    {
        // Doubles capacity but never goes below 32, so a 40-slot buffer grows to 80 and an 8-slot
        // buffer grows to 32.
        T[] newList = (buffer != null) ? new T[Mathf.Max(buffer.Length << 1, 32)] : new T[32];
        if (buffer != null && size > 0) buffer.CopyTo(newList, 0);
        buffer = newList;
    }

    void Trim()
    {
        // When the list holds items, the buffer is cut down to exactly size. When it is empty, the
        // buffer is dropped, so ToArray on an empty list returns null.
        if (size > 0)
        {
            if (size < buffer.Length)
            {
                T[] newList = new T[size];
                for (int i = 0; i < size; ++i) newList[i] = buffer[i];
                buffer = newList;
            }
        }
        else buffer = null;
    }

    /// <summary>
    /// Clear keeps the buffer and its old contents for reuse; Release also drops the buffer.
    /// </summary>
    public void Clear() { size = 0; }

    public void Release() { size = 0; buffer = null; }

    public void Add(T item)
    {
        if (buffer == null || size == buffer.Length) AllocateMore();
        buffer[size++] = item;
    }

    public void Remove(T item)
    {
        if (buffer != null)
        {
            // Matching uses the type's default equality, and only the first match is removed.
            EqualityComparer<T> comp = EqualityComparer<T>.Default;

            for (int i = 0; i < size; ++i)
            {
                if (comp.Equals(buffer[i], item))
                {
                    --size;
                    buffer[i] = default(T);
                    // Shifts later elements left by one slot, so the remaining items keep their
                    // order.
                    for (int b = i; b < size; ++b) buffer[b] = buffer[b + 1];
                    return;
                }
            }
        }
    }

    public void RemoveAt(int index)
    {
        if (buffer != null && index < size)
        {
            --size;
            buffer[index] = default(T);
            for (int b = index; b < size; ++b) buffer[b] = buffer[b + 1];
        }
    }

    public bool Contains(T item)
    {
        return Contains(item, EqualityComparer<T>.Default);
    }

    public bool Contains(T item, IEqualityComparer<T> comp)
    {
        if (buffer != null)
        {
            for (int i = 0; i < size; ++i)
            {
                if (comp.Equals(buffer[i], item)) return true;
            }
        }
        return false;
    }

    public T[] ToArray() { Trim(); return buffer; }
}
