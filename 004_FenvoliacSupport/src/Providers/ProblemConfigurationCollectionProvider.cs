/*
 * Loads problem configuration collections through the inherited LoadCollection, either without a
 * filter or filtered by an EntityQuery. Both overloads validate the load span before loading.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
	internal class ProblemConfigurationCollectionProvider : Fenvolia.cSupport.Providers.Generated.ProblemConfigurationProviderBase
	{
		#region Methods

		internal Fenvolia.cSupport.Entities.Collections.ProblemConfigurationCollection Get(Fenvolia.cSupport.Entities.LoadSpans.ProblemConfigurationLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			// Passing null as the query is what separates this overload from the filtered one
			// below.
			return (base.LoadCollection(loadSpan, null));
		}
		#endregion
		#region Methods

		internal Fenvolia.cSupport.Entities.Collections.ProblemConfigurationCollection Get(EntityQuery query, Fenvolia.cSupport.Entities.LoadSpans.ProblemConfigurationLoadSpan loadSpan)
		{
			// The query check runs before load span validation, so a call where both arguments are
			// invalid reports the query.
			if (query==null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			return (base.LoadCollection(loadSpan, query));
		}
		#endregion
		private class DataDefinitions:Fenvolia.cSupport.Providers.ProblemConfigurationProvider.DataDefinitions
		{
		}
	}
}
