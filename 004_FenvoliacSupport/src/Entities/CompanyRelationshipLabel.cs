using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// This class is the entity for the CompanyRelationshipLabel object.
	/// </summary>
	public class CompanyRelationshipLabel : Fenvolia.cSupport.Entities.Generated.CompanyRelationshipLabelBase
	{
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public CompanyRelationshipLabel() : base()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="identifier">The identifier to use in this record.</param>
        public CompanyRelationshipLabel(Int32 identifier) : 
			base(identifier, new LoadSpans.CompanyRelationshipLabelLoadSpan(false))
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="identifier">The identifier to use in this record.</param>
		/// <param name="companyRelationshipLabelLoadSpan">The loadSpan for this record to use.</param>
		public CompanyRelationshipLabel(Int32 identifier, LoadSpans.CompanyRelationshipLabelLoadSpan companyRelationshipLabelLoadSpan) : 
		    base(identifier, companyRelationshipLabelLoadSpan)
		{
		}

        #endregion
		/// <summary>
		/// Sets this object and all it's sub-items to read-only.
		/// </summary>
		internal override void SetReadOnly()
		{
			// Adds nothing to the base, as this entity has no sub-items of its own to make
			// read-only.
			base.SetReadOnly();
		}

        /// <summary>
        /// This reads through the Label property. On a saved instance whose label is not yet
        /// loaded, any ToString call, including from logging, can trigger a service fill.
        /// </summary>
        public override string ToString()
        {
            return Label;
        }
	}
}
