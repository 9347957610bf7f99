using Fenvolia.cAsset.Facade.Schema.Hardware;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
    /// <summary>
    /// Wraps the DataProxyService object for the PcmciaControllerCollection object class.
    /// </summary>
    internal class PcmciaControllerCollectionProxyService : DataProxyService
    {
        #region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public PcmciaControllerCollectionProxyService() : base()
		{
            ;
		}
        #endregion

        /// <summary>
        /// Inserts the collection items into the database.
        /// </summary>
        /// <param name="containingTypeIdentifier">The identifier of the type containing this collection.</param>
        /// <param name="collection">The collection containing the data to be persisted.</param>
        public void Insert(int containingTypeIdentifier, PcmciaControllerCollection collection)
        {
            // The service is created once for all items and disposed even if an insert or the
            // enumeration throws.
            using (PcmciaControllerProxyService service = new PcmciaControllerProxyService())
            {
                foreach (PcmciaController item in collection)
                {
                    // Results are discarded, so one failed item does not halt the rest. An empty
                    // collection inserts nothing.
                    service.Insert(containingTypeIdentifier, item);
                }
            }
        }
    }
}
