/*
 * Loads ServiceContractConfiguration collections through the inherited LoadCollection, either with
 * a query from the caller or with none, and both overloads validate the load span before loading.
 */
namespace Fenvolia.cSupport.Providers
{
	#region ServiceContractConfigurationCollectionProvider class
	///	<summary>
	/// This class provides CSharp based access to the ServiceContractConfiguration collection entity.
	///	</summary>
	internal class ServiceContractConfigurationCollectionProvider : Generated.ServiceContractConfigurationProviderBase
	{
		#region DataDefinitions class
		private new class DataDefinitions : ServiceContractConfigurationProvider.DataDefinitions
		{
		}
		#endregion

		#region Get methods

		internal Entities.Collections.ServiceContractConfigurationCollection Get(Entities.LoadSpans.ServiceContractConfigurationLoadSpan loadSpan)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");
			// A null query is passed on to LoadCollection here, while the other overload rejects a
			// null query.
			EntityQuery query = null;
			return this.LoadCollection(loadSpan, query);
		}

		internal Entities.Collections.ServiceContractConfigurationCollection Get(EntityQuery query, Entities.LoadSpans.ServiceContractConfigurationLoadSpan loadSpan)
		{
			// The query is checked before the load span, so a call with both arguments invalid
			// reports the query.
			if (query == null)
				throw new System.ArgumentNullException("query");

			this.ValidateLoadSpan(loadSpan, "loadSpan");
			return this.LoadCollection(loadSpan, query);
		}

		#endregion
	}
	#endregion
}
