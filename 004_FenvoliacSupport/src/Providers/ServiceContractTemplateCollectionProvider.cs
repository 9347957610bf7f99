/*
 * Loads collections of ServiceContractTemplate entities through the base provider's
 * LoadCollection, either unfiltered or narrowed by an EntityQuery. Both overloads pass the load
 * span to ValidateLoadSpan before any load.
 */
namespace Fenvolia.cSupport.Providers
{
	using System;

	using Fenvolia.Data.Access;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	
	internal class ServiceContractTemplateCollectionProvider : Fenvolia.cSupport.Providers.Generated.ServiceContractTemplateProviderBase
	{
		internal ServiceContractTemplateCollection Get(ServiceContractTemplateLoadSpan loadSpan)
		{
			ValidateLoadSpan( loadSpan, "loadSpan" );

			// A null query is what makes this overload load without a filter.
			return base.LoadCollection( loadSpan, null );
		}

		internal ServiceContractTemplateCollection Get(EntityQuery query, ServiceContractTemplateLoadSpan loadSpan)
		{
			// The query is checked before the load span, so a call where both are bad reports the
			// null query first.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}

			ValidateLoadSpan( loadSpan, "loadSpan" );

			return base.LoadCollection( loadSpan, query );
		}

		#region Resources
		private class DataDefinitions : ServiceContractTemplateProvider.DataDefinitions
		{
			public DataDefinitions() : base()
			{

			}
		}
		#endregion
	}
}
