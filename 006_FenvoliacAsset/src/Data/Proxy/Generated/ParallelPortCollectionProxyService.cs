using Fenvolia.cAsset.Facade.Schema.Hardware;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
    /// <summary>
    /// Wraps the DataProxyService object for the ParallelPortCollection object class.
    /// </summary>
    internal class ParallelPortCollectionProxyService : DataProxyService
    {
        #region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public ParallelPortCollectionProxyService() : base()
		{
            ;
		}
        #endregion

        /// <summary>
        /// Inserts the collection items into the database.
        /// </summary>
        /// <param name="containingTypeIdentifier">The identifier of the type containing this collection.</param>
        /// <param name="collection">The collection containing the data to be persisted.</param>
        public void Insert(int containingTypeIdentifier, ParallelPortCollection collection)
        {
            // One item service handles every element and is disposed when the loop ends or throws.
            using (ParallelPortProxyService service = new ParallelPortProxyService())
            {
                foreach (ParallelPort item in collection)
                {
                    // Each item's result is ignored, so a failed insert neither stops the loop nor
                    // reaches the caller. The containing identifier is passed as the asset
                    // identifier.
                    service.Insert(containingTypeIdentifier, item);
                }
            }
        }
    }
}
