/*
 * Loads collections of dynamic asset scans through the base class's LoadCollection, after adding
 * filters to an EntityQuery supplied by the caller. Get can leave out rows flagged
 * PendingDeletion. GetAttached joins the scan relation table and keeps only scans tied to an
 * incident number, to a set of asset GUIDs, or to either. Both methods change the query object
 * they are given, so reusing one query carries over its earlier filters and joins.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	internal class DynamicScanCollectionProvider : DynamicScanProviderBase
	{
		internal DynamicScanCollection Get(EntityQuery query, DynamicScanLoadSpan loadSpan, bool includePendingDeletion)
		{
			if (query == null)
				throw new ArgumentNullException("query");

			if (!includePendingDeletion)
				query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("PendingDeletion", EntityQuery.SearchFilterCondition.IsNot, 1));

			ValidateLoadSpan(loadSpan, "loadSpan");

			return LoadCollection(loadSpan, query);
		}

		internal DynamicScanCollection GetAttached(DynamicScanLoadSpan loadSpan, string incidentNumber, List<Guid> assetGuids, EntityQuery query)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			// The caller must give an incident number or at least one asset GUID, and may give
			// both.
			if (string.IsNullOrEmpty(incidentNumber))
			{
				if (assetGuids == null || assetGuids.Count == 0)
					throw new ArgumentException("Arguments did not contain a valid incident number or asset guid.");
			}

			query.Joins.Add(string.Format(" INNER JOIN {0} ON {0}.{1} = {2}.{3}",
											DataDefinitions.RelationTable,
											DataDefinitions.RelationScanIdentifier,
											"DYNAMIC_ASSET_SCANS",
											"ID"));
			StringBuilder queryBuilder = new StringBuilder();
			if (!string.IsNullOrEmpty(incidentNumber))
			{
				// Single quotes are doubled before the incident number is placed inside the SQL
				// string literal.
				queryBuilder.AppendFormat("{0}.{1} = '{2}'", DataDefinitions.RelationTable, DataDefinitions.RelationIncidentNumber, incidentNumber.Replace("'", "''"));
			}
			if (assetGuids != null && assetGuids.Count > 0)
			{
				// When both are given they are joined with OR, so scans matching either the
				// incident or any listed asset are returned.
				if (queryBuilder.Length > 0)
				{
					queryBuilder.Append(" OR ");
				}
				// Each GUID uses the default Guid.ToString format and the list is joined with
				// "','", so two GUIDs produce IN ('g1','g2').
				queryBuilder.AppendFormat("{0}.{1} IN ('{2}')", DataDefinitions.RelationTable, DataDefinitions.RelatedAssetGuid,
							string.Join("','", assetGuids.ConvertAll<string>(ConvertFromGuidToString).ToArray()));
			}
			// This overwrites any custom where condition the query already had.
			query.CustomWhereCondition = queryBuilder.ToString();
			return LoadCollection(loadSpan, query);
		}

		private static string ConvertFromGuidToString(Guid guid)
		{
			return guid.ToString();
		}
	
		#region DataDefinitions

		private class DataDefinitions : DataDefinitionsBase
		{
			public const string RelationTable = "DYNAMIC_ASSET_SCAN_RELATIONS";

			public const string RelationScanIdentifier = "ID_SCAN";

			public const string RelationIncidentNumber = "INCIDENT_NUMBER";

			public const string RelatedAssetGuid = "ASSET_GUID";
		}

		#endregion
	}
}
