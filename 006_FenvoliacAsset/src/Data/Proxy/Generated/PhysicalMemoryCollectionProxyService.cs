using Fenvolia.cAsset.Facade.Schema.Hardware;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
    /// <summary>
    /// Wraps the DataProxyService object for the PhysicalMemoryCollection object class.
    /// </summary>
    internal class PhysicalMemoryCollectionProxyService : DataProxyService
    {
        #region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public PhysicalMemoryCollectionProxyService() : base()
		{
            ;
		}
        #endregion

        /// <summary>
        /// Inserts the collection items into the database.
        /// </summary>
        /// <param name="containingTypeIdentifier">The identifier of the type containing this collection.</param>
        /// <param name="collection">The collection containing the data to be persisted.</param>
        public void Insert(int containingTypeIdentifier, PhysicalMemoryCollection collection)
        {
            // A single PhysicalMemoryProxyService handles all modules and is disposed at the end,
            // also after an exception.
            using (PhysicalMemoryProxyService service = new PhysicalMemoryProxyService())
            {
                foreach (PhysicalMemory item in collection)
                {
                    // Returned identifiers are ignored, so a module that fails to insert is
                    // skipped silently and the loop continues.
                    service.Insert(containingTypeIdentifier, item);
                }
            }
        }
    }
}
