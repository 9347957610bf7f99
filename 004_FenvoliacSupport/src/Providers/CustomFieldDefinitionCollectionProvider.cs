/*
 * Looks up custom field definitions that belong to one collection. The numeric collection
 * identifier for Incident or Change is fetched from the GET_CUSTOM_FIELD_COLLECTION_ID stored
 * procedure on first use and cached in static fields that every instance shares. Get then narrows
 * the caller's query to that identifier and, unless asked not to, excludes rows pending deletion.
 * It passes the query to the base class's LoadCollection. Each database call adds parameters to
 * DataAccessService and clears them in a finally block, so no parameter carries over to the next
 * command.
 */
using System;
using System.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Providers
{
	internal class CustomFieldDefinitionCollectionProvider : Fenvolia.cSupport.Providers.Generated.CustomFieldDefinitionProviderBase
	{
		private class DataDefinitions : CustomFieldDefinitionProvider.DataDefinitions
		{ }

		/// <summary>
		/// Null means the identifier has not been fetched yet. Once set, even to 0, the stored
		/// procedure is not called again for that type.
		/// </summary>
		private static int? _incidentCollectionIdentifier;
		private static int? _changeCollectionIdentifier;

		public int IncidentCollectionIdentifier
		{
			get
			{
				if (_incidentCollectionIdentifier == null)
					_incidentCollectionIdentifier = GetCollectionIdentifier(CustomFieldCollectionTypes.Incident);

				return _incidentCollectionIdentifier ?? 0;
			}
		}
		public int ChangeCollectionIdentifier
		{
			get
			{
				if (_changeCollectionIdentifier == null)
					_changeCollectionIdentifier = GetCollectionIdentifier(CustomFieldCollectionTypes.Change);

				return _changeCollectionIdentifier ?? 0;
			}
		}

		/// <summary>
		/// Only Incident and Change resolve here and any other type throws, so the collection-type
		/// overload of Get works for just these two.
		/// </summary>
		internal int ResolveCollectionIdentifier(CustomFieldCollectionTypes collectionType)
		{
			switch ((int)collectionType)
			{
				case CustomFieldCollectionTypes.Incident:
					return this.IncidentCollectionIdentifier;
				case CustomFieldCollectionTypes.Change:
					return this.ChangeCollectionIdentifier;
				default:
					throw new Exception("Collection identifier could no be resolved.");
			}
		}
		/// <summary>
		/// Sends the collection type as a tinyint input, runs the stored procedure and reads its
		/// integer return value. Purchase is sent as the Asset type, so both get the same
		/// identifier. A type outside the listed cases throws before any query runs.
		/// </summary>
		private int GetCollectionIdentifier(CustomFieldCollectionTypes collectionType)
		{
			try
			{
				switch ((int)collectionType)
				{
					case CustomFieldCollectionTypes.Incident:
					case CustomFieldCollectionTypes.BusinessProcess:
					case CustomFieldCollectionTypes.Asset:
					case CustomFieldCollectionTypes.Query:
					case CustomFieldCollectionTypes.Service:
					case CustomFieldCollectionTypes.Change:
					case CustomFieldCollectionTypes.Release:
						DataAccessService.AddParameter("@tinyintCollectionType", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.TinyInt, 4, (int)collectionType);
						break;
					case CustomFieldCollectionTypes.Purchase:
						DataAccessService.AddParameter("@tinyintCollectionType", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.TinyInt, 4, CustomFieldCollectionTypes.Asset);
						break;
					default:
						throw new Exceptions.FenvoliaException("Only Incident, Customer, Problem, Change, Asset, and Purchase have default collection types.");
				}

				var collectionIdentifier = 0;
				DataAccessService.AddParameter("@return", ParameterDirection.ReturnValue, Fenvolia.Data.Access.ParameterType.Int, 4);

				DataAccessService.Execute(CommandType.StoredProcedure, "GET_CUSTOM_FIELD_COLLECTION_ID");

				DataAccessService.GetParameterValue("@return", out collectionIdentifier);

				return collectionIdentifier;
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Checks its arguments before the identifier lookup, which may reach the database on first
		/// use, then delegates to the integer overload.
		/// </summary>
		internal CustomFieldDefinitionCollection Get(CustomFieldCollectionTypes collectionType, EntityQuery query, CustomFieldDefinitionLoadSpan loadSpan, bool includePendingDeletion)
		{
			if (query == null)
				throw new ArgumentNullException("query");

			ValidateLoadSpan(loadSpan, "loadSpan");

			var collectionIdentifier = ResolveCollectionIdentifier(collectionType);

			return Get(collectionIdentifier, query, loadSpan, includePendingDeletion);
		}
		/// <summary>
		/// Appends its filter to query.CustomWhereCondition, so the caller's EntityQuery is changed
		/// in place. For identifier 7, pending deletions excluded and an existing condition "A =
		/// 1", the condition becomes "(A = 1) AND  CUSTOM_FIELD_DEFS.ID_COLLECTION = 7  AND
		/// CUSTOM_FIELD_DEFS.PENDING_DELETION != 1 ".
		/// </summary>
		internal CustomFieldDefinitionCollection Get(int collectionIdentifier, EntityQuery query, CustomFieldDefinitionLoadSpan loadSpan, bool includePendingDeletion)
		{
			if (query == null)
				throw new ArgumentNullException("query");

			ValidateLoadSpan(loadSpan, "loadSpan");

			var where = string.Format(" {0}.{1} = {2} ", "CUSTOM_FIELD_DEFS", "ID_COLLECTION", collectionIdentifier);

			if (includePendingDeletion == false)
				where += string.Format(" AND {0}.{1} != 1 ", "CUSTOM_FIELD_DEFS", "PENDING_DELETION");

			// The parentheses keep an OR in the caller's condition from escaping the collection
			// filter.
			if (query.CustomWhereCondition.Length > 0)
				query.CustomWhereCondition = string.Format("({0}) AND {1}", query.CustomWhereCondition, where);
			else
				query.CustomWhereCondition = where;

			return base.LoadCollection(loadSpan, query);
		}
	}
}
