/*
 * Loads collections of configuration item work history entities, either unfiltered or filtered by
 * a query, after checking the arguments. Both overloads hand off to the base class's
 * LoadCollection, and the single-argument form passes null in place of a query.
 */
using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	#region Business layer

	/// <summary>
	/// <see cref="ConfigurationItemWorkHistory"/> collection provider.
	/// </summary>
	internal class ConfigurationItemWorkHistoryCollectionProvider :
		Fenvolia.cSupport.Providers.Generated.ConfigurationItemWorkHistoryProviderBase
	{
		internal ConfigurationItemWorkHistoryCollection Get(
			ConfigurationItemWorkHistoryLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			return LoadCollection(loadSpan, null);
		}

		internal ConfigurationItemWorkHistoryCollection Get(
			EntityQuery query, ConfigurationItemWorkHistoryLoadSpan loadSpan)
		{
			// The query is checked before the load span, so a call where both are null reports the
			// query argument.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");

			return LoadCollection(loadSpan, query);
		}

		private class DataDefinitions :
			ConfigurationItemWorkHistoryProvider.DataDefinitions
		{}
	}

	#endregion
}
