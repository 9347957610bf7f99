using Fenvolia.cAsset.Facade.Schema.Hardware;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
    /// <summary>
    /// Wraps the DataProxyService object for the PortConnectorCollection object class.
    /// </summary>
    internal class PortConnectorCollectionProxyService : DataProxyService
    {
        #region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public PortConnectorCollectionProxyService() : base()
		{
            ;
		}
        #endregion

        /// <summary>
        /// Inserts the collection items into the database.
        /// </summary>
        /// <param name="containingTypeIdentifier">The identifier of the type containing this collection.</param>
        /// <param name="collection">The collection containing the data to be persisted.</param>
        public void Insert(int containingTypeIdentifier, PortConnectorCollection collection)
        {
            // A single connector service handles every item and is disposed at the end, even on an
            // exception.
            using (PortConnectorProxyService service = new PortConnectorProxyService())
            {
                foreach (PortConnector item in collection)
                {
                    // Returned identifiers are ignored, so a failed connector does not stop the
                    // rest from being inserted.
                    service.Insert(containingTypeIdentifier, item);
                }
            }
        }
    }
}
