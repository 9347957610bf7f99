/*
 * A typed list of InventoryScanStub values built on the List inside CollectionWithEvents, with
 * each member passing straight through to it.
 */
using System;
using System.Collections.Generic;

namespace Fenvolia.cAsset.Data.Proxy
{
    public class InventoryScanStubCollection : Fenvolia.Collections.CollectionWithEvents
    {
        public int Add(InventoryScanStub value)
        {
            // Returns the index at which the stub was placed.
            return (List.Add(value));
        }

        public void Remove(InventoryScanStub value)
        {
            List.Remove(value);
        }

        public void Insert(int index, InventoryScanStub value)
        {
            List.Insert(index, value);
        }

        public bool Contains(InventoryScanStub value)
        {
            return (List.Contains(value));
        }

        public InventoryScanStub this[int index]
        {
            // The as cast returns null for an item that isn't an InventoryScanStub.
            get { return List[index] as InventoryScanStub; }
        }
    }
}
