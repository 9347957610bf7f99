/*
 * Loads collections of service catalog entries, either through a caller's query or through the
 * dependencies table in either direction. Each method validates its arguments and then passes a
 * load span and an optional EntityQuery to the inherited LoadCollection. The two dependency
 * methods build a subquery condition and register its parameter on DataAccessService before
 * loading. They then clear the parameters in a finally block, so the parameters do not carry over
 * to a later command even when loading throws.
 */
using System;
using System.Text;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides services for loading <see cref="ServiceCatalogEntryCollection"/>.
	/// </summary>
	internal class ServiceCatalogEntryCollectionProvider : Generated.ServiceCatalogEntryProviderBase
	{
		/// <summary>
		/// No query is passed, so LoadCollection receives null instead of a filter, and only the
		/// load span is checked.
		/// </summary>
		internal ServiceCatalogEntryCollection Get(ServiceCatalogEntryLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			return LoadCollection(loadSpan, null);
		}

		internal ServiceCatalogEntryCollection Get(EntityQuery query, ServiceCatalogEntryLoadSpan loadSpan)
		{
			// A null query throws here. Loading without a filter goes through the overload above.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			else
			{
				ValidateLoadSpan(loadSpan, "loadSpan");

				return LoadCollection(loadSpan, query);
			}
		}

		internal ServiceCatalogEntryCollection GetDependencies(ServiceCatalogEntry serviceCatalogEntry, ServiceCatalogEntryLoadSpan loadSpan)
		{
			ValidateEntity(serviceCatalogEntry, "serviceCatalogEntry");
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder conditionBuilder = new StringBuilder();

			// The condition selects entries named as dependees in rows whose dependent is the
			// given entry, which are the entries it depends on. GetDependents builds the mirror
			// condition with the two columns swapped.
			conditionBuilder.Append(DataDefinitions.Identifier);
			conditionBuilder.Append(" IN (SELECT ");
			conditionBuilder.Append(DataDefinitions.DependeeIdentifier);
			conditionBuilder.Append(" FROM ");
			conditionBuilder.Append(DataDefinitions.DependenciesTable);
			conditionBuilder.Append(" WHERE ");
			conditionBuilder.Append(DataDefinitions.DependentIdentifier);
			conditionBuilder.Append(" = @dependentIdentifier)");

			EntityQuery collectionQuery = new EntityQuery();
			collectionQuery.CustomWhereCondition = conditionBuilder.ToString();

			try
			{
				// The parameter must be registered before LoadCollection runs the query, because
				// the condition refers to @dependentIdentifier.
				DataAccessService.AddParameter("@dependentIdentifier", Providers.ServiceCatalogEntryProvider.DataDefinitions.DependentIdentifierColumn, serviceCatalogEntry.Identifier);

				return LoadCollection(loadSpan, collectionQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		internal ServiceCatalogEntryCollection GetDependents(ServiceCatalogEntry serviceCatalogEntry, ServiceCatalogEntryLoadSpan loadSpan)
		{
			ValidateEntity(serviceCatalogEntry, "serviceCatalogEntry");
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder conditionBuilder = new StringBuilder();

			conditionBuilder.Append(DataDefinitions.Identifier);
			conditionBuilder.Append(" IN (SELECT ");
			conditionBuilder.Append(DataDefinitions.DependentIdentifier);
			conditionBuilder.Append(" FROM ");
			conditionBuilder.Append(DataDefinitions.DependenciesTable);
			conditionBuilder.Append(" WHERE ");
			conditionBuilder.Append(DataDefinitions.DependeeIdentifier);
			conditionBuilder.Append(" = @dependeeIdentifier)");

			EntityQuery collectionQuery = new EntityQuery();
			collectionQuery.CustomWhereCondition = conditionBuilder.ToString();

			try
			{
				DataAccessService.AddParameter("@dependeeIdentifier", Providers.ServiceCatalogEntryProvider.DataDefinitions.DependeeIdentifierColumn, serviceCatalogEntry.Identifier);

				return LoadCollection(loadSpan, collectionQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Inherits the provider's table and column names, so the short DataDefinitions name used
		/// above resolves to them.
		/// </summary>
		private class DataDefinitions : Providers.ServiceCatalogEntryProvider.DataDefinitions
		{
		}
	}
}
