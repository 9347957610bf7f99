using Fenvolia.cAsset.Facade.Schema.Hardware;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
    /// <summary>
    /// Wraps the DataProxyService object for the PointingDeviceCollection object class.
    /// </summary>
    internal class PointingDeviceCollectionProxyService : DataProxyService
    {
        #region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public PointingDeviceCollectionProxyService() : base()
		{
            ;
		}
        #endregion

        /// <summary>
        /// Inserts the collection items into the database.
        /// </summary>
        /// <param name="containingTypeIdentifier">The identifier of the type containing this collection.</param>
        /// <param name="collection">The collection containing the data to be persisted.</param>
        public void Insert(int containingTypeIdentifier, PointingDeviceCollection collection)
        {
            // One shared item service is used for all devices and disposed once the loop finishes
            // or throws.
            using (PointingDeviceProxyService service = new PointingDeviceProxyService())
            {
                foreach (PointingDevice item in collection)
                {
                    // Each result is dropped, so failures are neither counted nor reported, and
                    // later devices are still inserted.
                    service.Insert(containingTypeIdentifier, item);
                }
            }
        }
    }
}
