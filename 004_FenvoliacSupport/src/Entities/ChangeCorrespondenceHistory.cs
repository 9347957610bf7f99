using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Generated;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// Correspondence history entry for a change, exposed to callers through IHistoryContainer.
    /// </summary>
    public class ChangeCorrespondenceHistory : ChangeCorrespondenceHistoryBase, IHistoryContainer
    {
        /// <summary>
        /// Instantiates a new instance of the ChangeCorrespondenceHistory class.
        /// </summary>
        public ChangeCorrespondenceHistory()
            : base(0)
        {
        }

        /// <summary>
        /// Instantiates a new instance of the ChangeCorrespondenceHistory class loading
        /// its values from a data source based on its identifier.
        /// </summary>
        /// <param name="identifier">A unique identifier used to load the
        /// object.</param>
        public ChangeCorrespondenceHistory(int identifier)
            : base(identifier, new ChangeCorrespondenceHistoryLoadSpan(false))
        {
        }

        /// <summary>
        /// Instantiates a new instance of the ChangeCorrespondenceHistory class
        /// and loads its values from a data source.
        /// </summary>
        /// <param name="identifier">A unique identifier used to load the
        /// object.</param>
        /// <param name="changeCorrespondenceHistoryLoadSpan">A load span describing what values should be loaded from the data source and
        /// which ones were already loaded.</param>
        public ChangeCorrespondenceHistory(int identifier, ChangeCorrespondenceHistoryLoadSpan changeCorrespondenceHistoryLoadSpan)
            : base(identifier, changeCorrespondenceHistoryLoadSpan)
        {
        }

		/// <summary>
		/// A fixed value for this entry kind, distinct from the 4 used by
		/// ChangeCustomerWorkHistory.
		/// </summary>
		public int HistoryType
		{
			get { return 32; }
		}
		/// <summary>
		/// Always 0; assignments are accepted and discarded.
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
