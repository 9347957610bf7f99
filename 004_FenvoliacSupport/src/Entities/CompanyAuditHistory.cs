using System;

using Fenvolia.cSupport.Entities.Generated;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// This object represents the properties and methods of a CompanyAuditHistory.
	/// </summary>
	[Serializable()]
	public class CompanyAuditHistory : CompanyAuditHistoryBase, IHistoryContainer
	{
		/// <summary>
		/// This creates a new, empty instance of the CompanyAuditHistory object.
		/// </summary>
		public CompanyAuditHistory() : base(0) {}

		/// <summary>
		/// This fetches a CompanyAuditHistory object from the database based on its unique identifier.
		/// </summary>
		/// <param name="identifier">The primary key of the CompanyAuditHistory table.</param>
		public CompanyAuditHistory(int identifier) : base(identifier, new Fenvolia.cSupport.Entities.LoadSpans.CompanyAuditHistoryLoadSpan(false)) {}

		/// <summary>
		/// This fetches a CompanyAuditHistory object from the database based on its unique identifier.
		/// </summary>
		/// <param name="identifier">The primary key of the CompanyAuditHistory table.</param>
		/// <param name="companyAuditHistoryLoadSpan">The LoadSpan data structure which specifies relationships to fetch with this object.</param>
		public CompanyAuditHistory(int identifier, Fenvolia.cSupport.Entities.LoadSpans.CompanyAuditHistoryLoadSpan companyAuditHistoryLoadSpan) : base(identifier, companyAuditHistoryLoadSpan) {}

        /// <summary>
        /// This method is used internally by web services.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }

        public override string ToString()
        {
            // Reading Entry may trigger a lazy load. The result is never null, because the field
            // starts empty and the setter turns null into empty.
            return this.Entry;
        }

        #region IHistoryContainer Members

        public int HistoryType
        {
            // Every company audit entry reports the Audit history type.
            get { return (int)Fenvolia.cSupport.Enums.HistoryTypes.AuditHistory; }
        }


        /// <summary>
        /// Audit entries record no work time. The value is always 0 and assignments are ignored.
        /// </summary>
        public int TimeWorked
        {
            get { return 0; }
            set { }
        }



        #endregion
    }
}
