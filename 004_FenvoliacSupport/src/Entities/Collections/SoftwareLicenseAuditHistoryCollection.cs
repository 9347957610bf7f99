using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the SoftwareLicenseAuditHistory object.
	/// </summary>
	public class SoftwareLicenseAuditHistoryCollection : EntityList<SoftwareLicenseAuditHistory, SoftwareLicenseAuditHistoryLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public SoftwareLicenseAuditHistoryCollection()
        {
        }
	}
}
