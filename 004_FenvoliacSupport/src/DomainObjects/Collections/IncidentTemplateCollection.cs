using System;
using Fenvolia.Collections;

namespace Fenvolia.cSupport.DomainObjects.Collections {
    /// <summary>
    /// A collection of <see cref="IncidentTemplate"/> objects.
    /// </summary>
    public class IncidentTemplateCollection : CollectionWithEvents {

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the IncidentTemplateCollection class.
        /// </summary>
        public IncidentTemplateCollection() {
        }  // constructor

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds an incident template to the collection.
        /// </summary>
        public Int32 Add(IncidentTemplate value) {
            // Returns the index at which the template was added.
            return base.List.Add(value);
        }  // Add

        /// <summary>
        /// Removes an incident template from the collection.
        /// </summary>
        public void Remove(IncidentTemplate value) {
            base.List.Remove(value);
        }  // Remove

        /// <summary>
        /// Inserts an incident template at the given index.
        /// </summary>
        public void Insert(Int32 index, IncidentTemplate value) {
            base.List.Insert(index, value);
        }  // Insert

        /// <summary>
        /// Determines whether the collection holds the incident template.
        /// </summary>
        public Boolean Contains(IncidentTemplate value) {
            return base.List.Contains(value);
        }  // Contains

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the incident template at the given index.
        /// </summary>
        public IncidentTemplate this[Int32 index] {
            // The indexer is read-only, so an entry is replaced through Remove and Insert. Because
            // of "as", an element of another type reads as null instead of throwing.
            get { return base.List[index] as IncidentTemplate; }
        }  // indexer

        #endregion
    }
}
