/*
 * Keeps name/value pairs in a list so their order is kept, while letting callers look them up by
 * name as in a dictionary. Every lookup scans the list and compares names with ordinal string
 * equality, and the first match wins. The Hashtable constructor and the Hashtable property convert
 * between the two forms and keep only the first pair for each name. Add skips the duplicate check,
 * so a name can appear twice; when it does, the indexer, Exists and Remove only ever see the first
 * pair with that name.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Fenvolia.Desktop.ComponentPages
{
    [Serializable]
    public class OrderedTable : List<NameValuePair>
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the component.
        /// </summary>
        public OrderedTable() { }

        /// <summary>
        /// Order follows the Hashtable's enumeration, not the order the keys were added. Keys pass
        /// through Convert.ToString, so two keys with the same text (for example 1 and "1") become
        /// one entry, and the one enumerated first is kept.
        /// </summary>
        public OrderedTable(Hashtable table)
        {
            var i = table.GetEnumerator();
            while (i.MoveNext())
            {
                AddIfNotExisting(Convert.ToString(i.Key), i.Value);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns the strongly typed .NET Hashtable
        /// </summary>
        public Hashtable Hashtable
        {
            // Builds a new Hashtable on each read, so changing the result never changes the list.
            // The ContainsKey check stops duplicate names left by Add from making Hashtable.Add
            // throw. A pair with a null Name still throws ArgumentNullException.
            get
            {
                var returnTable = new Hashtable();
                foreach (var item in this)
                {
                    if (!returnTable.ContainsKey(item.Name))
                    {
                        returnTable.Add(item.Name, item.Value);
                    }
                }
                return returnTable;
            }
        }
        #endregion

        #region Utility Methods
        /// <summary>
        /// Adds a NameValuePair to the internally generated List.  This method do not check whether the name is really
        /// unique. Check to see if the Key exists in the list before calling.
        /// </summary>
        /// <param name="key">Name of the setting.</param>
        /// <param name="value">Value object</param>
        public void Add(string key, object value)
        {
            // Appends at the end even when the name is already present.
            base.Add(new NameValuePair(key, value));
        }

        /// <summary>
        /// Adds a NameValuePair to the internally generated List.
        /// </summary>
        /// <param name="key">Name of the setting.</param>
        /// <param name="value">Value object</param>
        public void AddIfNotExisting(string key, object value)
        {
            //No need to throw an error if already there.
            //Make sure the key doesn't allready exist
            if (!Exists(key))
            {
                base.Add(new NameValuePair(key, value));
            }
        }

        /// <summary>
        /// Does a linear search with Find and is true if any pair has this exact name, even when
        /// that pair's Value is null.
        /// </summary>
        public bool Exists(string key)
        {
            var i = Find(
                delegate(NameValuePair nvp)
                {
                    return nvp.Name == key;
                }
            );

            if (i == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gets a value by its key.
        /// </summary>
        /// <returns>A value object.</returns>
        public object this[string key]
        {
            // Returns null both for a missing name and for a stored null value, so call Exists to
            // tell the two apart.
            get
            {
                object result = null;
                var i = Find(
                        delegate(NameValuePair nvp)
                        {
                            return nvp.Name == key;
                        }
                    );
                if (i != null)
                {
                    result = i.Value;
                }
                return result;
            }

            // Updates the first matching pair in place, so it keeps its position; a new name is
            // added at the end.
            set
            {
                var i = Find(
                    delegate(NameValuePair nvp)
                    {
                        return nvp.Name == key;
                    }
                );
                if (i != null)
                {
                    i.Value = value;
                }
                else
                {
                    base.Add(new NameValuePair(key, value));
                }
            }

        }

        /// <summary>
        /// Removes a NameValuePair from the internally generated List.
        /// </summary>
        /// <param name="key">The key to search for.</param>
        public void Remove(string key)
        {
            // Removes only the first pair with this name. The break must stay: changing the list
            // while foreach runs would make the next MoveNext throw InvalidOperationException.
            foreach (NameValuePair nvp in this)
            {
                if (nvp.Name == key)
                {
                    base.Remove(nvp);
                    break;
                }
            }
        }
        #endregion
    }
}
