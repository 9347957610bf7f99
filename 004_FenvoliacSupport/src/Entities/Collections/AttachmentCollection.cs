/*
 * A typed wrapper over the list inherited from CollectionWithEvents, holding
 * DomainObjects.Attachment items. Every member passes its call straight to List.
 */
using System;
using System.Collections.Generic;
using Fenvolia.Collections;

namespace Fenvolia.cSupport.Entities.Collections {
    public class AttachmentCollection : CollectionWithEvents {

        /// <summary>
        /// Returns the index at which List.Add placed the item.
        /// </summary>
        public Int32 Add(DomainObjects.Attachment value) {
            return (List.Add(value));
        }

        public void Remove(DomainObjects.Attachment value) {
            List.Remove(value);
        }

        /// <summary>
        /// Hides the base indexer with a typed one that only gets. The as cast gives null for any
        /// item that is not an Attachment.
        /// </summary>
        public new DomainObjects.Attachment this[int index] {
            get { return List[index] as DomainObjects.Attachment; }
        }

        public void Insert(Int32 index, DomainObjects.Attachment value) {
            List.Insert(index, value);
        }

        public bool Contains(DomainObjects.Attachment value) {
            return (List.Contains(value));
        }
    }
}
