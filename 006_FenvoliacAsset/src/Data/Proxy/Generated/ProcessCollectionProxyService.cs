using Fenvolia.cAsset.Facade.Schema.Software;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
    /// <summary>
    /// Wraps the DataProxyService object for the ProcessCollection object class.
    /// </summary>
    internal class ProcessCollectionProxyService : DataProxyService
    {
        #region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public ProcessCollectionProxyService() : base()
		{
            ;
		}
        #endregion

        /// <summary>
        /// Inserts the collection items into the database.
        /// </summary>
        /// <param name="containingTypeIdentifier">The identifier of the type containing this collection.</param>
        /// <param name="collection">The collection containing the data to be persisted.</param>
        public void Insert(int containingTypeIdentifier, ProcessCollection collection)
        {
            // One ProcessProxyService is reused for all processes and disposed when the loop ends
            // or throws.
            using (ProcessProxyService service = new ProcessProxyService())
            {
                foreach (Process item in collection)
                {
                    // Per-item results are discarded, so a process that fails to insert is skipped
                    // without notice.
                    service.Insert(containingTypeIdentifier, item);
                }
            }
        }
    }
}
