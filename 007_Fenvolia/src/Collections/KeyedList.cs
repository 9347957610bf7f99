using System;
using System.Collections;

namespace Fenvolia.Collections
{
    /// <summary>
    /// A dictionary that keeps its entries in the order they were added. Keys, Values and the
    /// enumeration all follow that order, so a caller that must act on the entries in sequence
    /// (parent tables before their children, say) can hand it on as an IDictionary.
    /// </summary>
    /// <remarks>
    /// The entries are DictionaryEntry values in one ArrayList; lookups by key walk the list, which
    /// suits the short lists this is meant for.
    /// </remarks>
    [Serializable()]
    public class KeyedList : IDictionary
    {
        // the entries, in the order they were added
        private ArrayList objs = new ArrayList();

        /// <summary>
        /// Adds an entry at the end. A null key throws ArgumentNullException and a key already
        /// present throws ArgumentException, as for Hashtable.
        /// </summary>
        public void Add(object key, object value)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            if (IndexOfKey(key) >= 0)
            {
                throw new ArgumentException("An entry with the same key already exists.", "key");
            }
            objs.Add(new DictionaryEntry(key, value));
        }

        /// <summary>
        /// Removes every entry.
        /// </summary>
        public void Clear()
        {
            objs.Clear();
        }

        /// <summary>
        /// True when an entry has the given key.
        /// </summary>
        public bool Contains(object key)
        {
            return IndexOfKey(key) >= 0;
        }

        /// <summary>
        /// Enumerates the entries in the order they were added.
        /// </summary>
        public IDictionaryEnumerator GetEnumerator()
        {
            return new KeyedListEnumerator(objs);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new KeyedListEnumerator(objs);
        }

        public bool IsFixedSize
        {
            get { return false; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// The keys, in the order they were added; a copy, so later changes to the list do not show
        /// in it.
        /// </summary>
        public ICollection Keys
        {
            get
            {
                ArrayList keys = new ArrayList(objs.Count);
                foreach (DictionaryEntry entry in objs)
                {
                    keys.Add(entry.Key);
                }
                return keys;
            }
        }

        /// <summary>
        /// Removes the entry with the given key; a key not present is ignored.
        /// </summary>
        public void Remove(object key)
        {
            int index = IndexOfKey(key);
            if (index >= 0)
            {
                objs.RemoveAt(index);
            }
        }

        /// <summary>
        /// The values, in the order their entries were added; a copy.
        /// </summary>
        public ICollection Values
        {
            get
            {
                ArrayList values = new ArrayList(objs.Count);
                foreach (DictionaryEntry entry in objs)
                {
                    values.Add(entry.Value);
                }
                return values;
            }
        }

        /// <summary>
        /// Gets the value of a key, or null when the key is not present. Setting replaces the value
        /// in place, keeping the entry's position, or adds a new entry at the end.
        /// </summary>
        public object this[object key]
        {
            get
            {
                int index = IndexOfKey(key);
                return index >= 0 ? ((DictionaryEntry)objs[index]).Value : null;
            }
            set
            {
                if (key == null)
                {
                    throw new ArgumentNullException("key");
                }
                int index = IndexOfKey(key);
                if (index >= 0)
                {
                    objs[index] = new DictionaryEntry(key, value);
                }
                else
                {
                    objs.Add(new DictionaryEntry(key, value));
                }
            }
        }

        /// <summary>
        /// Copies the entries, as DictionaryEntry values, into an array.
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            objs.CopyTo(array, index);
        }

        public int Count
        {
            get { return objs.Count; }
        }

        public bool IsSynchronized
        {
            get { return objs.IsSynchronized; }
        }

        public object SyncRoot
        {
            get { return objs.SyncRoot; }
        }

        // position of the entry with the given key, or -1
        private int IndexOfKey(object key)
        {
            if (key == null)
            {
                return -1;
            }
            for (int i = 0; i < objs.Count; i++)
            {
                if (((DictionaryEntry)objs[i]).Key.Equals(key))
                {
                    return i;
                }
            }
            return -1;
        }
    } // class KeyedList

} // namespace
