/*
 * Public fields of the web-service Category; the Category conversion operator fills every field
 * except Children.
 */
using System;
using Fenvolia.cSupport.WebServices.Entities.Collections;

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
    public abstract class CategoryBase
    {
        /// <summary>
        /// Stays Guid.Empty until a conversion assigns it.
        /// </summary>
        public Guid Guid = Guid.Empty;
        public int Identifier;
        public string Entry;
        public int Level;
        public bool HasChildren;
        public string CallScript;
        public int CustomFieldCollectionIdentifier;
        public bool AvailableToCustomers;
        public int SlaID;
        /// <summary>
        /// Null unless the parent span is loaded and the parent is not new.
        /// </summary>
        public Category Parent;
        public CategoryCollection Children;

    }
}
