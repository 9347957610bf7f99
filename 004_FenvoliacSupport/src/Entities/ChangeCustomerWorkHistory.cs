using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Generated;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// Customer-work history entry for a change. It can be built from the web-service and API
    /// entity shapes.
    /// </summary>
    public class ChangeCustomerWorkHistory : ChangeCustomerWorkHistoryBase, IHistoryContainer
    {
        /// <summary>
        /// Instantiates a new instance of the ChangeCustomerWorkHistory class.
        /// </summary>
        public ChangeCustomerWorkHistory()
            : base(0)
        {
        }

        /// <summary>
        /// Instantiates a new instance of the ChangeCustomerWorkHistory class loading
        /// its values from a data source based on its identifier.
        /// </summary>
        /// <param name="identifier">A unique identifier used to load the
        /// object.</param>
        public ChangeCustomerWorkHistory(int identifier)
            : base(identifier, new ChangeCustomerWorkHistoryLoadSpan(false))
        {
        }

        /// <summary>
        /// Instantiates a new instance of the ChangeCustomerWorkHistory class
        /// and loads its values from a data source.
        /// </summary>
        /// <param name="identifier">A unique identifier used to load the
        /// object.</param>
        /// <param name="changeCustomerWorkHistoryLoadSpan">A load span describing what values should be loaded from the data source and
        /// which ones were already loaded.</param>
        public ChangeCustomerWorkHistory(int identifier, ChangeCustomerWorkHistoryLoadSpan changeCustomerWorkHistoryLoadSpan)
            : base(identifier, changeCustomerWorkHistoryLoadSpan)
        {
        }

		/// <summary>
		/// Only CreatedDate and Entry are copied. ChangeNumber, Owner and IsSystemCreated keep
		/// their defaults and stay NotLoaded. A null argument throws when Identifier is read.
		/// </summary>
		public static explicit operator ChangeCustomerWorkHistory(Fenvolia.cSupport.WebServices.Entities.ChangeCustomerWorkHistory webServiceChangeCustomerWorkHistory)
		{
			return new ChangeCustomerWorkHistory(webServiceChangeCustomerWorkHistory.Identifier)
			{
				CreatedDate = webServiceChangeCustomerWorkHistory.CreatedDate,
				Entry = webServiceChangeCustomerWorkHistory.Entry
			};
		}

		public static explicit operator ChangeCustomerWorkHistory(Fenvolia.cSupport.Api.Entities.ChangeCustomerWorkHistory apiChangeCustomerWorkHistory)
		{
			// This copies CreatedDate, Entry and ChangeNumber. Because the fresh span has them
			// NotLoaded, each assignment marks the field Dirty even when the value matches
			// storage.
			ChangeCustomerWorkHistory cCustWorkHist = new ChangeCustomerWorkHistory(apiChangeCustomerWorkHistory.Identifier);
			cCustWorkHist.CreatedDate = apiChangeCustomerWorkHistory.CreatedDate;
			cCustWorkHist.Entry = apiChangeCustomerWorkHistory.Entry;
			cCustWorkHist.ChangeNumber = apiChangeCustomerWorkHistory.ChangeNumber;

			// An owner is linked only for an identifier of 1 or more. Null or 0 stores null, which
			// also marks Owner Dirty and reads back as an empty placeholder.
			if (apiChangeCustomerWorkHistory.Owner != null && apiChangeCustomerWorkHistory.Owner.Identifier > 0)
			{
				// The new representative is bound to this entry's Owner sub-span and made
				// read-only by the Owner setter.
				cCustWorkHist.Owner = new SupportRepresentative(apiChangeCustomerWorkHistory.Owner.Identifier);
			}
			else
				cCustWorkHist.Owner = null;

			return cCustWorkHist;
		}

		/// <summary>
		/// A fixed value for this entry kind, distinct from the 32 used by
		/// ChangeCorrespondenceHistory.
		/// </summary>
		public int HistoryType
		{
			get { return 4; }
		}
		/// <summary>
		/// Always 0; the setter ignores what it is given.
		/// </summary>
		public int TimeWorked
		{
			get { return 0; }
			set { }
		}
		internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }
    }
}
