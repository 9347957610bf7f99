using Fenvolia.cAsset.Facade.Schema.Hardware;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
    /// <summary>
    /// Wraps the DataProxyService object for the ProcessorCollection object class.
    /// </summary>
    internal class ProcessorCollectionProxyService : DataProxyService
    {
        #region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public ProcessorCollectionProxyService() : base()
		{
            ;
		}
        #endregion

        /// <summary>
        /// Inserts the collection items into the database.
        /// </summary>
        /// <param name="containingTypeIdentifier">The identifier of the type containing this collection.</param>
        /// <param name="collection">The collection containing the data to be persisted.</param>
        public void Insert(int containingTypeIdentifier, ProcessorCollection collection)
        {
            // The service is shared by all processors and disposed even if an insert throws.
            using (ProcessorProxyService service = new ProcessorProxyService())
            {
                foreach (Processor item in collection)
                {
                    // Each result is dropped. An empty collection writes nothing, and a failure
                    // does not stop later processors.
                    service.Insert(containingTypeIdentifier, item);
                }
            }
        }
    }
}
