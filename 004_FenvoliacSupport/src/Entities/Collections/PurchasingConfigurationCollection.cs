using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the PurchasingConfiguration object.
	/// </summary>
	public class PurchasingConfigurationCollection : EntityList<PurchasingConfiguration, PurchasingConfigurationLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public PurchasingConfigurationCollection()
        {
        }
	}
}
