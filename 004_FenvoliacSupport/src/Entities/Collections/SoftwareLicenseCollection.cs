using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the SoftwareLicense object.
	/// </summary>
	public class SoftwareLicenseCollection : EntityList<SoftwareLicense, SoftwareLicenseLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public SoftwareLicenseCollection()
        {
        }
	}
}
