/*
 * Generic wrapper over a non-generic ArrayList that casts items back to T on read, giving typed
 * indexing, enumeration and array copies. An out-of-range index raises a TraceException with
 * device "IO" rather than the ArrayList's own exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalraRex
{
    //typed wrapper around an array list
    public class ItemList<T>
    {
        ArrayList Items;

        public ItemList()
        {
            Items = new ArrayList();
        }

        public ItemList(params T[] array)
            : this()
        {
            Items.AddRange(array);
        }

        public int Add(T data)
        {
            // Returns the index the item was stored at, as ArrayList.Add does.
            return Items.Add(data);
        }

        public void Remove(T item)
        {
            // Only the first entry equal to item is removed. The break right after removal
            // matters, because enumerating on after the ArrayList changes would throw.
            foreach (T entry in Items)
            {
                // A null item throws NullReferenceException here whenever the list is not empty.
                if (item.Equals(entry))
                {
                    Items.Remove(entry);
                    break;
                }
            }
        }

        public T this[int index]
        {
            get
            {
                // The index and type name go into the message. For example, index 5 in a
                // three-item list is rejected here.
                if (index < 0 || index >= Items.Count)
                    throw new TraceException("IO", String.Format("Index: {0} in Itemlist of type {1} is not a valid index.", index, typeof(T).ToString()));
                else
                    return (T)Items[index];
            }
        }

        public void RemoveFirst()
        {
            // Does nothing on an empty list.
            if (Items.Count > 0)
                Items.RemoveAt(0);
        }

        public void Clear()
        {
            Items.Clear();
        }

        public int Count
        {
            get
            {
                return Items.Count;
            }
        }

        public T[] ToArray()
        {
            // ToArray(typeof(T)) builds a T[] directly, so the cast matches the array's real type.
            return (T[])Items.ToArray(typeof(T));
        }

        public IEnumerator<T> GetEnumerator()
        {
            foreach (T entry in Items)
                yield return entry;
        }
    }
}
