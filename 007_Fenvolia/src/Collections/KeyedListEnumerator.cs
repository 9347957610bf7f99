using System;
using System.Collections;

namespace Fenvolia.Collections
{
    /// <summary>
    /// This enumerator is returned as the object enumerator 
    /// when you enumerate the elements of the list.
    /// This enumerator does not have a public constructor.
    /// </summary>
    public class KeyedListEnumerator : IDictionaryEnumerator
    {
        /// <summary>
        /// This is the caller's list itself, so changes made to it during enumeration are seen
        /// here.
        /// </summary>
        ArrayList objs;
        // what is the current position? 
        int index = -1;
    
        // internal constructor                                     
        internal KeyedListEnumerator(ArrayList list)
        {
            objs = list;
        } 
    
        /// <summary>
        /// MoveNext will progress the enumeration to the next position.
        /// If it can move to next a record, this function returns 
        /// true otherwise false.
        /// </summary>
        public bool MoveNext()
        {
            // Repeated calls past the end keep incrementing the index, but they still return false
            // and Current still throws.
            index++;
            if (index >= objs.Count)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    
        /// <summary>
        /// Reset will reset the position of the enumerator to the 
        /// beginning of the enumeration.
        /// </summary>
        public void Reset()
        {
            index=-1;
        }

        /// <summary>
        /// Current returns the Value object which is an element of the enumeration.
        /// Implemented exactly like IEnumerator's Current property.
        /// The Key property returns the enumeration key.
        /// </summary>
        public object Current
        {
            get
            {
                // check boundary conditions
                if ((index < 0) || (index >= objs.Count))
                {
                    // This is thrown before the first MoveNext and after the enumeration has
                    // ended.
                    throw new InvalidOperationException();
                }
                else
                {
                    return objs[index];
                }
            }
        }

        /// <summary>
        /// Returns the current key and value pair from the enumeration.
        /// </summary>
        public DictionaryEntry Entry
        {
            get
            {
                // Every list element must be a DictionaryEntry; any other element throws
                // InvalidCastException here and in Key and Value.
                return (DictionaryEntry)Current;
            }
        }
        
        /// <summary>
        /// Gets the enumeration key for the current enumeration position.
        /// </summary>
        public object Key
        {
            get
            {
                return Entry.Key;
            }
        }

        /// <summary>
        /// Gets the value for the current enumeration position.
        /// </summary>
        public object Value
        {
            get
            {
                return Entry.Value;
            }
        }
        
    } // class KeyedListEnumerator

} // namespace
