/*
 * Builds filtered, sorted queries over the ASSET_TYPES table and passes each one, with a load
 * span, to the inherited LoadCollection to fetch collections of asset types. Each method validates
 * the load span first. It then writes a raw SQL fragment into the query's CustomWhereCondition.
 * The filters select types not flagged pending deletion, types referenced by PRODUCTS, and types
 * whose products appear in VENDOR_PRODUCTS.
 */
using System;
using System.DirectoryServices;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	internal class  AssetTypeCollectionProvider : AssetTypeProviderBase
	{
		#region Public Methods ************************************

		internal AssetTypeCollection Get(AssetTypeLoadSpan loadSpan, bool includePendingDeletion)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");
			EntityQuery query = null;

			// When pending-deletion rows are wanted, the query stays null and is passed on as
			// null; otherwise the ORDER BY is carried inside the where fragment itself, because no
			// SortExpression is set here.
			if ( !includePendingDeletion )
			{
				query = new EntityQuery();
				query.CustomWhereCondition = string.Format(" {0}.{1} != 1 ORDER BY {0}.{2}",
					"ASSET_TYPES",
					"PENDING_DELETION",
					"TYPE");
			}

			return this.LoadCollection(loadSpan, query);
		}

				
		internal AssetTypeCollection Get(EntityQuery query, AssetTypeLoadSpan loadSpan, bool includePendingDeletion)
		{
			if ( query == null )
			{
				throw new ArgumentNullException("query");
			}

			this.ValidateLoadSpan(loadSpan, "loadSpan");

			if ( !includePendingDeletion )
			{
				string appendClause =
					string.Format(" {0}.{1} != 1 ",
					"ASSET_TYPES",
					"PENDING_DELETION");

				// The caller's condition is wrapped in parentheses before the AND, so an OR inside
				// it cannot bypass the pending-deletion test; e.g. "A OR B" becomes "(A OR B) AND
				// ASSET_TYPES.PENDING_DELETION != 1 ". The caller's query object is changed in
				// place.
				if ( query.CustomWhereCondition.Length > 0 )
				{
					query.CustomWhereCondition = 
						string.Format("({0}) AND {1}",
						query.CustomWhereCondition,
						appendClause);
				}
				else
				{
					query.CustomWhereCondition = appendClause;
				}
			}

            return this.LoadCollection(loadSpan, query);
        }

		internal AssetTypeCollection GetAssetTypesWithVendorProducts(AssetTypeLoadSpan loadSpan, bool availableToEUD)
		{
			/*
			 * SELECT *
			 * FROM ASSET_TYPES 
			 * WHERE ID IN 
			 *		(SELECT ID_ASSET_TYPE FROM PRODUCTS WHERE ID IN (SELECT ID_PRODUCT FROM VENDOR_PRODUCTS) [AND AVAILABLE_TO_EUD = 1])
			 */
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();
			string orClause = string.Empty;

			// With availableToEUD true, the PRODUCTS subquery also requires AVAILABLE_TO_EUD = 1,
			// so a type must have at least one such product listed in VENDOR_PRODUCTS.
			if (availableToEUD)
			{
				orClause = string.Format(" AND {0} = 1", "AVAILABLE_TO_EUD");
			}

			query.CustomWhereCondition =
				string.Format(" {0} IN (SELECT {1} FROM {2} WHERE {3} IN (SELECT {4} FROM {5}){6})",
				"ID",
				"ID_ASSET_TYPE",
				"PRODUCTS",
				"ID",
				"ID_PRODUCT",
				"VENDOR_PRODUCTS",
				orClause);
			query.SortExpression = "Type";

			return this.LoadCollection(loadSpan, query);
		}

		internal AssetTypeCollection GetAssetTypesWithProducts(AssetTypeLoadSpan loadSpan)
		{
			/*
			 * SELECT * 
			 * FROM 
			 *	ASSET_TYPES 
			 * WHERE ID IN 
			 *	(SELECT ID_ASSET_TYPE 
			 *	 FROM PRODUCTS)
			 */
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();
			// Like the vendor-product filter, this does not test PENDING_DELETION, so flagged
			// types whose ID appears in PRODUCTS are returned too.
			query.CustomWhereCondition =
				string.Format(" {0} IN (SELECT {1} FROM {2})",
				"ID",
				"ID_ASSET_TYPE",
				"PRODUCTS");
			query.SortExpression = "Type";

			return this.LoadCollection(loadSpan, query);
		}
		#endregion

		private class DataDefinitions : AssetTypeProvider.DataDefinitions
		{
		}
	}
}
