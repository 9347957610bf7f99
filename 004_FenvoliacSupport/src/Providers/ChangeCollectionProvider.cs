using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Fenvolia.Data.Access;
using mivaTix.Framework;
using mivaTix.Framework.Web;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Utilities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.cSupport.Workflow;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	///		Data access object used for data access for the <see cref="Fenvolia.cSupport.Entities.Change"/> collection.
	/// </summary>
	internal class ChangeCollectionProvider : ChangeProviderBase
	{
		#region Methods

		/// <summary>
		///		Gets all the modules.
		/// </summary>
		/// <param name="loadSpan">
		///		A <see cref="ChangeLoadSpan"/> that represents how much of the 
		///		object graph should be loaded.
		///	</param>
		/// <returns>
		///		A <see cref="ChangeCollection"/> of all the modules.
		///	</returns>
		internal ChangeCollection Get(
			ChangeLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			// A null query loads every change.
			return this.LoadCollection(loadSpan, null);
		}

		/// <summary>
		///		Gets all the modules that match the <paramref name="query"/>.
		/// </summary>
		/// <param name="query">
		///		The <see cref="EntityQuery"/> to use to filter the collection.
		/// </param>
		/// <param name="loadSpan">
		///		A <see cref="ChangeLoadSpan"/> that represents how much of the 
		///		object graph should be loaded.
		///	</param>
		/// <returns>
		///		A <see cref="ChangeCollection"/> of all the modules.
		///	</returns>
		internal ChangeCollection Get(
			EntityQuery query,
			ChangeLoadSpan loadSpan)
		{
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");

			return this.LoadCollection(loadSpan, query);
		}

		/// <summary>
		///		Gets all the modules that match the <paramref name="query"/>.
		/// </summary>
		/// <param name="query">
		///		The <see cref="EntityQuery"/> to use to filter the collection.
		/// </param>
		/// <param name="loadSpan">
		///		A <see cref="ChangeLoadSpan"/> that represents how much of the 
		///		object graph should be loaded.
		///	</param>
		///	<param name="commandTimeout">
		///		The number of seconds to wait before a query command is terminated. Use -1 to specify a timeout corresponding to 
		///		the default setting on the database server.
		///	</param>
		/// <returns>
		///		A <see cref="ChangeCollection"/> of all the modules.
		///	</returns>
		internal ChangeCollection Get(
			EntityQuery query,
			ChangeLoadSpan loadSpan,
			int commandTimeout)
		{
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");

			return this.LoadCollection(loadSpan, query, commandTimeout);
		}

		/// <summary>
		///		Gets changes by type.
		/// </summary>
		/// <param name="loadSpan">
		///		A <see cref="ChangeLoadSpan"/> that represents how much of the 
		///		object graph should be loaded.
		///	</param>
		///	<param name="changeStatusTypes">
		///		A <see cref="ChangeStatusTypes"/> object that represents the requested change types.
		///	</param>
		/// <returns>
		///		A <see cref="ChangeCollection"/> of all the modules.
		///	</returns>
		internal ChangeCollection Get(
			ChangeLoadSpan loadSpan,
			ChangeStatusTypes changeStatusTypes)
		{
			// A null entity gives the status filter alone.
			return this.Get(loadSpan, changeStatusTypes, null);
		}

		/// <summary>
		///		Gets changes by user selected filter
		/// </summary>
		/// <param name="loadSpan">
		///		A <see cref="ChangeLoadSpan"/> that represents how much of the 
		///		object graph should be loaded.
		///	</param>
		///	<param name="changeStatusTypes">
		///		A <see cref="ChangeStatusTypes"/> object that represents the requested change types.
		///	</param>
		///	<param name="entity">
		///		A <see cref="EntityBase"/> object that we will use to filter on.
		///	</param>
		/// <returns>
		///		A <see cref="ChangeCollection"/> of all the modules.
		///	</returns>
		internal ChangeCollection Get(
			ChangeLoadSpan loadSpan,
			ChangeStatusTypes changeStatusTypes,
			EntityBase entity)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			// None is rejected because no type condition would be written, leaving the status
			// subquery with an empty WHERE.
			if (changeStatusTypes == ChangeStatusTypes.None)
			{
				throw new ArgumentException("A ChangeStatusTypes other than None must be specified.", "changeStatusTypes");
			}

			// Build up the where clause.
			StringBuilder whereClause = new StringBuilder();
			whereClause.Append("ID_STATUS");
			whereClause.Append(" IN (SELECT ");
			whereClause.Append("ID");
			whereClause.Append(" FROM ");
			whereClause.Append("CHANGE_STATUSES");
			whereClause.Append(" WHERE ");

			// The four calls run innermost first: Abandoned, then Closed, InProgress and Open.
			// Each call passes on whether a condition has already been written, so the next match
			// is prefixed with OR. With Open and Closed requested, the subquery ends "WHERE
			// CHANGE_STATUSES.TYPE = (Closed value) OR CHANGE_STATUSES.TYPE = (Open value))".
			this.AppendTypeWhereClause(whereClause, changeStatusTypes, ChangeStatusTypes.Open, this.AppendTypeWhereClause(whereClause, changeStatusTypes, ChangeStatusTypes.InProgress, this.AppendTypeWhereClause(whereClause, changeStatusTypes, ChangeStatusTypes.Closed, this.AppendTypeWhereClause(whereClause, changeStatusTypes, ChangeStatusTypes.Abandoned, false))));
			whereClause.Append(")");

			if (entity is Category)
			{
				// The entity identifier is formatted straight into the text. A null entity or any
				// other entity type adds no further filter.
				whereClause.AppendFormat(" AND {0} = {1}", "ID_CATEGORY", entity.Identifier.ToString());
			}
			else if (entity is Company)
			{
				// A company matches through its customers: changes whose customer row carries that
				// ID_COMPANY.
				whereClause.AppendFormat(" AND {0} IN (SELECT {1} FROM {2} WHERE {3} = {4})",
					"ID_CUSTOMER", "ID",
					"CUSTOMERS", "ID_COMPANY",
					entity.Identifier.ToString());
			}
			else if (entity is Customer)
			{
				whereClause.AppendFormat(" AND {0} = {1}", "ID_CUSTOMER", entity.Identifier.ToString());
			}
			else if (entity is ChangeTemplate)
			{
				whereClause.AppendFormat(" AND {0} = {1}", "ID_TEMPLATE", entity.Identifier.ToString());
			}

			EntityQuery entityQuery = new EntityQuery();
			entityQuery.CustomWhereCondition = whereClause.ToString();

			// load up all the changes for this customer
			return this.LoadCollection(loadSpan, entityQuery);
		}

		/// <summary>
		///		Gets changes by type.
		/// </summary>
		/// <param name="loadSpan">
		///		A <see cref="ChangeLoadSpan"/> that represents how much of the 
		///		object graph should be loaded.
		///	</param>
		///	<param name="changeStatusTypes">
		///		A <see cref="ChangeStatusTypes"/> object that represents the requested change types.
		///	</param>
		/// <returns>
		///		A <see cref="ChangeCollection"/> of all the modules.
		///	</returns>
		internal ChangeCollection Get(
			EntityQuery entityQuery,
			ChangeLoadSpan loadSpan,
			ChangeStatusTypes changeStatusTypes)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			if (changeStatusTypes == ChangeStatusTypes.None)
			{
				throw new ArgumentException("A ChangeStatusTypes other than None must be specified.", "changeStatusTypes");
			}

			// Build up the where clause.
			StringBuilder whereClause = new StringBuilder();

			// make sure we specify the change status ID column, since it also exists in the change_workflows table
			whereClause.AppendFormat(string.Format("{0}.{1}", "CHANGES", "ID_STATUS"));

			// make sure it's in our list of acceptable statuses
			whereClause.Append(" IN (SELECT ");
			whereClause.Append("ID");
			whereClause.Append(" FROM ");
			whereClause.Append("CHANGE_STATUSES");
			whereClause.Append(" WHERE ");

			this.AppendTypeWhereClause(whereClause, changeStatusTypes, ChangeStatusTypes.Open, this.AppendTypeWhereClause(whereClause, changeStatusTypes, ChangeStatusTypes.InProgress, this.AppendTypeWhereClause(whereClause, changeStatusTypes, ChangeStatusTypes.Closed, this.AppendTypeWhereClause(whereClause, changeStatusTypes, ChangeStatusTypes.Abandoned, false))));
			whereClause.Append(")");

			// Any custom condition already set on entityQuery is replaced; its other settings are
			// left as they are.
			entityQuery.CustomWhereCondition = whereClause.ToString();

			// load up all the changes for this customer
			return this.LoadCollection(loadSpan, entityQuery);
		}

		/// <summary>
		///		Gets all the modules that match the <paramref name="changeStatusTypes"/> and are in the 
		///		list of <paramref name="idList"/>.
		/// </summary>
		/// <param name="loadSpan">
		///		A <see cref="ChangeLoadSpan"/> that represents how much of the 
		///		object graph should be loaded.
		///	</param>
		///	<param name="changeStatusTypes">
		///		A <see cref="ChangeStatusTypes"/> object that represents the requested change types.
		///	</param>
		///	<param name="idList">
		///		The comma separated list of identifiers to use in the query.  ie 1,2,3,5
		///	</param>
		/// <returns>
		///		A <see cref="ChangeCollection"/> of all the modules.
		///	</returns>
		internal ChangeCollection GetByIds(
			ChangeLoadSpan loadSpan,
			ChangeStatusTypes changeStatusTypes,
			string idList)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			if (changeStatusTypes == ChangeStatusTypes.None)
			{
				throw new ArgumentException("An ChangeStatusTypes other than None must be specified.", "changeStatusTypes");
			}

			// Build up the where clause.
			StringBuilder whereClause = new StringBuilder();
			whereClause.Append("ID_STATUS");
			whereClause.Append(" IN (SELECT ");
			whereClause.Append("ID");
			whereClause.Append(" FROM ");
			whereClause.Append("CHANGE_STATUSES");
			whereClause.Append(" WHERE ");

			this.AppendTypeWhereClause(whereClause, changeStatusTypes, ChangeStatusTypes.Open, this.AppendTypeWhereClause(whereClause, changeStatusTypes, ChangeStatusTypes.InProgress, this.AppendTypeWhereClause(whereClause, changeStatusTypes, ChangeStatusTypes.Closed, this.AppendTypeWhereClause(whereClause, changeStatusTypes, ChangeStatusTypes.Abandoned, false))));
			whereClause.Append(")");
			// idList is reduced by ToSafeIdList first, so "1,2,abc" gives ID IN (1,2).
			whereClause.AppendFormat(" AND {0} IN ({1})", "ID", ToSafeIdList(idList));
			EntityQuery entityQuery = new EntityQuery();
			entityQuery.CustomWhereCondition = whereClause.ToString();

			// load up all the changes for this customer
			return this.LoadCollection(loadSpan, entityQuery);
		}

		/// <summary>
		///		Gets all the change that match.
		/// </summary>
		/// <param name="identifiers">
		///		The identifier to use to get the object from the data store.
		/// </param>
		///	<param name="loadSpan">
		///		A <see cref="ChangeLoadSpan"/> that represents how much of the 
		///		object graph should be loaded.
		///	</param>
		/// <returns>
		///		A <see cref="ChangeCollection"/> that contains the matching change.
		///	</returns>
		internal ChangeCollection Get(int[] identifiers, ChangeLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder whereClause = new StringBuilder();
			whereClause.Append("ID");
			whereClause.Append(" IN (");

			// Each identifier is followed by a comma, and the last comma is removed after the
			// loop. For example, {3, 7} gives ID IN (3,7).
			foreach (int identifier in identifiers)
			{
				whereClause.Append(identifier.ToString());
				whereClause.Append(",");
			}

			// Remove the trailing comma.
			if (identifiers.Length > 0)
				whereClause.Remove(whereClause.Length - 1, 1);
			else
				whereClause.Append("NULL");
			whereClause.Append(")");
			EntityQuery entityQuery = new EntityQuery();
			entityQuery.CustomWhereCondition = whereClause.ToString();

			return this.LoadCollection(loadSpan, entityQuery);
		}

		/// <summary>
		///		Gets all the change that are marked as scheduled based on filter parameters.
		/// </summary>
		/// <param name="loadSpan">
		///		A <see cref="ChangeLoadSpan"/> that represents how much of the 
		///		object graph should be loaded.
		///	</param>
		///	<param name="changeStatusTypes">
		///		A <see cref="ChangeStatusTypes"/> object that represents the requested change types.
		///	</param>
		/// <param name="field">
		///		The scheduled field type requested.
		///	</param>
		///	<param name="searchText">
		///		The value to search on.
		///	</param>
		///	<param name="start">
		///		The start date for search criteria. DateTime.MinValue for no search criteria.
		///	</param>
		///	<param name="end">
		///		The end date for search criteria. DateTime.MinValue for no end date criteria.
		///	</param>
		///	<param name="condition">
		///		The type of results requested. Before a date, after a date or between 2 dates.
		///	</param>
		/// <returns>
		///		A <see cref="ChangeCollection"/> that contains the matching change.
		///	</returns>
		internal ChangeCollection GetScheduledChanges(ChangeLoadSpan loadSpan, ChangeStatusTypes changeStatusTypes,
			string field, string searchText, DateTime start, DateTime end, ScheduledChangeCondition condition)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			if (changeStatusTypes == ChangeStatusTypes.None)
			{
				throw new ArgumentException("An ChangeStatusTypes other than None must be specified.", "changeStatusTypes");
			}

			// Build up the where clause.
			StringBuilder whereClause = new StringBuilder();
			EntityQuery entityQuery = new EntityQuery();

			// We must have an implementation date.
			whereClause.Append("DT_SCHEDULE_IMPLEMENTATION");
			// The implementation-date test applies to every branch below, field search included.
			whereClause.Append(" IS NOT NULL AND ");
			whereClause.Append("ID_STATUS");
			whereClause.Append(" IN (SELECT ");
			whereClause.Append("ID");
			whereClause.Append(" FROM ");
			whereClause.Append("CHANGE_STATUSES");
			whereClause.Append(" WHERE ");

			this.AppendTypeWhereClause(whereClause, changeStatusTypes, ChangeStatusTypes.Open, this.AppendTypeWhereClause(whereClause, changeStatusTypes, ChangeStatusTypes.InProgress, this.AppendTypeWhereClause(whereClause, changeStatusTypes, ChangeStatusTypes.Closed, this.AppendTypeWhereClause(whereClause, changeStatusTypes, ChangeStatusTypes.Abandoned, false))));
			whereClause.Append(")");

			// Field search and date search exclude each other. Once both field and searchText are
			// given, start, end and condition are ignored.
			if (!string.IsNullOrEmpty(field) && !string.IsNullOrEmpty(searchText))
			{
				if (field == "Assignee")
				{
					whereClause.AppendFormat(" AND {0}", "ID_ASSIGNEE");
					// For Assignee, searchText is read as a comma-separated list of rep
					// identifiers and reduced to integers before it is placed in the IN list.
					whereClause.AppendFormat(" IN ({0})", ToSafeIdList(searchText));
				}
				else
				{
					whereClause.AppendFormat(" AND {0}", DataDefinitionsBase.ResolvePropertyName(field, "CHANGES"));
					whereClause.AppendFormat(" LIKE '%{0}%'", searchText.Replace("'", "''"));
				}
			}
			// otherwise, search by date criteria, and only show changes with implementation dates
			else if (start != DateTime.MinValue)
			{
				whereClause.AppendFormat(" AND {0}", "DT_SCHEDULE_IMPLEMENTATION");

				// Between is honoured only when end is set. Otherwise start alone is compared,
				// using < for Before and > for any other condition, which includes Between without
				// an end date.
				if (end != DateTime.MinValue && condition == ScheduledChangeCondition.Between)
				{
					// Only the date part of each value is written, and SQL BETWEEN includes both
					// end points.
					whereClause.AppendFormat(" BETWEEN '{0}' AND '{1}'", start.ToShortDateString(), end.ToShortDateString());
				}
				else
				{
					whereClause.AppendFormat(" {0} '{1}'", condition == ScheduledChangeCondition.Before ? "<" : ">", start.ToShortDateString());
				}
			}

			whereClause.AppendFormat(" ORDER BY {0} ASC", "DT_SCHEDULE_IMPLEMENTATION");

			entityQuery.CustomWhereCondition = whereClause.ToString();

			return this.LoadCollection(loadSpan, entityQuery);
		}

		/// <summary>
		///		Gets all the change that requires action by the specified category, and match the <see cref="ChangeStatusTypes"/>.
		/// </summary>
		/// <param name="category">
		///		The category to use to get the object from the data store.
		/// </param>
		///	<param name="loadSpan">
		///		A <see cref="ChangeLoadSpan"/> that represents how much of the 
		///		object graph should be loaded.
		///	</param>
		///	<param name="types">
		///		A <see cref="ChangeStatusTypes"/> object that represents the requested change types.
		///	</param>
		/// <returns>
		///		A <see cref="ChangeCollection"/> that contains the matching change.
		///	</returns>
		internal ChangeCollection GetByCategory(Category category,
			ChangeLoadSpan loadSpan, ChangeStatusTypes types)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			ValidateEntity(category, "category");

			EntityQuery query = new EntityQuery();
			StringBuilder whereClause = new StringBuilder();

			try
			{
				// Joining CHANGE_STATUSES lets the type conditions use CHANGE_STATUSES.TYPE
				// directly, instead of the ID_STATUS subquery used by the other methods.
				query.Joins.Add(string.Format(" INNER JOIN {2} ON {0}.{1} = {2}.{3}",
					"CHANGES", "ID_STATUS",
					"CHANGE_STATUSES", "ID"));
				// This first value holds only the category part; it is combined with the type
				// conditions further down.
				query.CustomWhereCondition = string.Format("{0}.{1} = @categoryId",
					"CHANGES", "ID_CATEGORY");

				this.AppendTypeWhereClause(whereClause, types, ChangeStatusTypes.Open,
					this.AppendTypeWhereClause(whereClause, types, ChangeStatusTypes.InProgress,
					this.AppendTypeWhereClause(whereClause, types, ChangeStatusTypes.Closed,
					this.AppendTypeWhereClause(whereClause, types, ChangeStatusTypes.Abandoned, false))));
				// The type conditions are wrapped in parentheses because AND binds tighter than
				// OR. Without them, "category AND Open OR Closed" would return closed changes of
				// every category.
				query.CustomWhereCondition = string.Format("{0} AND ({1})",
					query.CustomWhereCondition, whereClause);

				// The category identifier is bound as @categoryId. The parameter is held by
				// DataAccessService, not by the query.
				DataAccessService.AddParameter("@categoryId", DataDefinitionsBase.CategoryIdentifierColumn, category.Identifier);

				return this.LoadCollection(loadSpan, query);
			}
			finally
			{
				// Parameters stay in DataAccessService between calls, so they are cleared in
				// finally even when loading throws. Left in place, they would go out with the next
				// command.
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		///		Gets all the changes directly associated to the asset.
		/// </summary>
		/// <param name="asset">
		///		The <see cref="Asset"/> to use to get the changes.
		/// </param>
		///	<param name="loadSpan">
		///		A <see cref="ChangeLoadSpan"/> that represents how much of the 
		///		object graph should be loaded.
		///	</param>
		///	<param name="changeStatusTypes">
		///		A <see cref="ChangeStatusTypes"/> object that represents the requested change types.
		///	</param>
		///	<param name="roles">
		///		The <see cref="AuthorizationRoles"/> for the current context representative. 
		///	</param>
		///	<param name="rep">
		///		The current context <see cref="SupportRepresentative"/> object.
		///	</param>
		/// <returns>
		///		A <see cref="ChangeCollection"/> that contains the matching change.
		///	</returns>
		internal ChangeCollection GetChangesForAsset(Asset asset,
			ChangeLoadSpan loadSpan, ChangeStatusTypes changeStatusTypes,
			AuthorizationRoles roles, SupportRepresentative rep)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();
			StringBuilder whereClause = new StringBuilder();

			whereClause.Append("ID_STATUS");
			whereClause.Append(" IN (SELECT ");
			whereClause.Append("ID");
			whereClause.Append(" FROM ");
			whereClause.Append("CHANGE_STATUSES");
			whereClause.Append(" WHERE ");
			this.AppendTypeWhereClause(whereClause, changeStatusTypes, ChangeStatusTypes.Open, this.AppendTypeWhereClause(whereClause, changeStatusTypes, ChangeStatusTypes.InProgress, this.AppendTypeWhereClause(whereClause, changeStatusTypes, ChangeStatusTypes.Closed, this.AppendTypeWhereClause(whereClause, changeStatusTypes, ChangeStatusTypes.Abandoned, false))));
			whereClause.Append(") ");

			query.Joins.Add(string.Format(" INNER JOIN {0} ON {0}.{1} = {2}.{3}",
				"CHANGE_ASSETS", "ID_CHANGE",
				"CHANGES", "ID"));
			whereClause.AppendFormat(" AND {0}.{1} = @id_asset",
				"CHANGE_ASSETS",
				"ID_ASSET");

			// The view-permission group opens with " AND (", so it relies on the status and asset
			// conditions written above it.
			FilterResultsByViewPermissions(roles, rep, whereClause);

			query.CustomWhereCondition = whereClause.ToString();
			try
			{
				DataAccessService.AddParameter("@id_asset", AssetProvider.DataDefinitions.ChangeAssetRelationshipAssetIdentifierColumn, asset.Identifier);
				return this.LoadCollection(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		///		Gets all the changes directly associated to the ConfigurationItem.
		/// </summary>
		/// <param name="configurationItem">
		///		The <see cref="ConfigurationItem"/> to use to get the changes.
		/// </param>
		///	<param name="loadSpan">
		///		A <see cref="ChangeLoadSpan"/> that represents how much of the 
		///		object graph should be loaded.
		///	</param>
		///	<param name="changeStatusTypes">
		///		A <see cref="ChangeStatusTypes"/> object that represents the requested change types.
		///	</param>
		///	<param name="roles">
		///		The <see cref="AuthorizationRoles"/> for the current context representative. 
		///	</param>
		///	<param name="rep">
		///		The current context <see cref="SupportRepresentative"/> object.
		///	</param>
		/// <returns>
		///		A <see cref="ChangeCollection"/> that contains the matching change.
		///	</returns>
		internal ChangeCollection GetChangesForConfigurationItems(ConfigurationItem configurationItem,
			ChangeLoadSpan loadSpan, ChangeStatusTypes changeStatusTypes,
			AuthorizationRoles roles, SupportRepresentative rep)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();
			StringBuilder whereClause = new StringBuilder();

			whereClause.Append("ID_STATUS");
			whereClause.Append(" IN (SELECT ");
			whereClause.Append("ID");
			whereClause.Append(" FROM ");
			whereClause.Append("CHANGE_STATUSES");
			whereClause.Append(" WHERE ");
			this.AppendTypeWhereClause(whereClause, changeStatusTypes, ChangeStatusTypes.Open, this.AppendTypeWhereClause(whereClause, changeStatusTypes, ChangeStatusTypes.InProgress, this.AppendTypeWhereClause(whereClause, changeStatusTypes, ChangeStatusTypes.Closed, this.AppendTypeWhereClause(whereClause, changeStatusTypes, ChangeStatusTypes.Abandoned, false))));
			whereClause.Append(") ");

			query.Joins.Add(string.Format(" INNER JOIN {0} ON {0}.{1} = {2}.{3}",
				"CHANGE_ASSOCIATED_CONFIGURATION_ITEMS", "ID_CHANGE",
				"CHANGES", "ID"));
			whereClause.AppendFormat(" AND {0}.{1} = @id_configurationItem",
				"CHANGE_ASSOCIATED_CONFIGURATION_ITEMS",
				"ID_CONFIGURATION_ITEM");

			// The view-permission group opens with " AND (", so it relies on the status and
			// configuration item conditions written above it.
			FilterResultsByViewPermissions(roles, rep, whereClause);

			query.CustomWhereCondition = whereClause.ToString();
			try
			{
				DataAccessService.AddParameter("@id_configurationItem", ConfigurationItemProvider.DataDefinitions.ConfigurationItemIdentifierColumn, configurationItem.Identifier);
				return this.LoadCollection(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		///		Gets all the change that match the specified EUD identifier and <paramref name="query"/>.
		/// </summary>
		/// <param name="eudIdentifier">
		///		The <see cref="Configuration.EmployeeUserDefined"/> identifier that the EUDs status list is to be derived from.
		/// </param>
		/// <param name="query">
		///		The <see cref="EntityQuery"/> to use to filter the collection. Must be specified.
		/// </param>
		/// <param name="loadSpan">
		///		A <see cref="ChangeLoadSpan"/> that represents how much of the 
		///		object graph should be loaded. Must be specified. Use the "Light" static property instance
		///		for paged results.
		///	</param>
		/// <returns>
		///		An <see cref="ChangeCollection"/> of change.
		///	</returns>
		internal ChangeCollection GetChangesForEud(int eudIdentifier, EntityQuery query, ChangeLoadSpan loadSpan)
		{
			// 0 is rejected before any SQL is built.
			if (eudIdentifier == 0)
			{
				throw new ArgumentException("eudIdentifier must be greater than zero.");
			}
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");

			// Any custom condition already on query is replaced. The status list comes from the
			// EUD_CHANGE_STATUSES_TO_DISPLAY rows for this EUD, so only the statuses configured
			// for it are returned.
			query.CustomWhereCondition = string.Format("{0}.{1} IN (SELECT {2} FROM {3} WHERE {4} = {5})",
				"CHANGES", "ID_STATUS",
				DataDefinitions.EudStatusesIdStatus, DataDefinitions.EudStatusesTable,
				DataDefinitions.EudStatusIdConfigEud, eudIdentifier);

			return this.LoadCollection(loadSpan, query);
		}

		/// <summary>
		///		Gets the count for all the change that match the specified EUD identifier and <paramref name="query"/>.
		/// </summary>
		/// <param name="eudIdentifier">
		///		The <see cref="Configuration.EmployeeUserDefined"/> identifier that the EUDs status list is to be derived from.
		/// </param>
		/// <param name="query">
		///		The <see cref="EntityQuery"/> to use to filter the count. Must be specified.
		/// </param>
		/// <returns>
		///		An <see cref="Int32"/> representing the number of changes for the EUD.
		/// </returns>
		internal int GetChangesForEudCount(int eudIdentifier, EntityQuery query)
		{
			if (eudIdentifier == 0)
			{
				throw new ArgumentException("eudIdentifier must be greater than zero.");
			}
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}

			// This is the same status filter as in GetChangesForEud, so the count agrees with the
			// list built from the same query.
			query.CustomWhereCondition = string.Format("{0}.{1} IN (SELECT {2} FROM {3} WHERE {4} = {5})",
				"CHANGES", "ID_STATUS",
				DataDefinitions.EudStatusesIdStatus, DataDefinitions.EudStatusesTable,
				DataDefinitions.EudStatusIdConfigEud, eudIdentifier);

			StringBuilder sql = new StringBuilder();
			// The count is built from the query's own joins and resolved where clause, so property
			// filters on query also narrow the count.
			sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", "CHANGES", "ID");
			sql.Append(query.GetJoinStatement(DataDefinitions.AddJoinsForPropertyName));
			sql.Append(query.GetResolvedWhereClause(DataDefinitions.ResolvePropertyName));

			try
			{
				// COUNT yields an int in SQL Server, so the boxed scalar unboxes directly to int.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, sql.ToString());
			}
			finally
			{
				// This also clears any parameters the caller added for the query's own conditions,
				// whether or not the count succeeded.
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		///		Gets the number of child change that are not abandoned for the parent change. A root change is not considered a child. 
		/// </summary>
		/// <param name="change">
		///		The <see cref="Change"/> to use to get the child count.
		/// </param>
		/// <returns>
		///		An <see cref="Int32"/> representing the number of children for the change. A root change is not counted in the total.
		///		If this value is greater than 0, this change is assumed to be a parent change.
		///	</returns>
		internal int GetBaseChangeChildCount(Change change)
		{
			StringBuilder sql = new StringBuilder();
			sql.AppendFormat("Select COUNT(*) FROM {0}", "CHANGES");
			sql.AppendFormat(" INNER JOIN {0} ON {1}.{2} = {0}.{3}", "CHANGE_SCHEDULE_RELATIONSHIPS", "CHANGES", "ID", "ID_CHILD");
			sql.AppendFormat(" INNER JOIN {0} ON {1}.{2} = {0}.{3}", "CHANGE_STATUSES", "CHANGES", "ID_STATUS", "ID");
			// One @id_change parameter fills both comparisons: rows where this change is the
			// parent, except the row where it is listed as its own child.
			sql.AppendFormat(" WHERE {0}.{1} != @id_change AND {0}.{2} = @id_change AND {3}.{4} != @status_type",
				"CHANGE_SCHEDULE_RELATIONSHIPS",
				"ID_CHILD",
				"ID_PARENT",
				"CHANGE_STATUSES",
				"TYPE");
			
			try
			{
				// The parameter takes its type from the child identifier column; both ID_CHILD and
				// ID_PARENT are compared with change identifiers.
				DataAccessService.AddParameter("@id_change", ChangeScheduleRelationshipProviderBase.DataDefinitionsBase.ChildIdentifierColumn, change.Identifier);
				DataAccessService.AddParameter("@status_type", ChangeStatusProviderBase.DataDefinitionsBase.TypeColumn, ChangeStatusTypes.Abandoned);
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, sql.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		///		Gets the change children that are not abandoned for the parent change. A root change is not considered a child. 
		/// </summary>
		/// <param name="change">
		///		The <see cref="Change"/> to use to get the children.
		/// </param>
		///	<param name="loadSpan">
		///		A <see cref="ChangeLoadSpan"/> that represents how much of the 
		///		object graph should be loaded.
		///	</param>
		/// <returns>
		///		A <see cref="ChangeCollection"/> that represents the child change for the specified parent change.
		///	</returns>
		internal ChangeCollection GetBaseChangeChildren(Change change, ChangeLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();
			query.Joins.Add(string.Format(" INNER JOIN {0} ON {1}.{2} = {0}.{3}",
				"CHANGE_SCHEDULE_RELATIONSHIPS", "CHANGES", "ID", "ID_CHILD"));
			query.Joins.Add(string.Format(" INNER JOIN {0} ON {1}.{2} = {0}.{3}",
				"CHANGE_STATUSES", "CHANGES", "ID_STATUS", "ID"));
			// These are the same joins and conditions as in GetBaseChangeChildCount, so the list
			// and the count agree.
			query.CustomWhereCondition = string.Format("{0}.{1} != @id_change AND {0}.{2} = @id_change AND {3}.{4} != @status_type",
				"CHANGE_SCHEDULE_RELATIONSHIPS",
				"ID_CHILD",
				"ID_PARENT",
				"CHANGE_STATUSES",
				"TYPE");
			
			try
			{
				DataAccessService.AddParameter("@id_change", ChangeScheduleRelationshipProviderBase.DataDefinitionsBase.ChildIdentifierColumn, change.Identifier);
				DataAccessService.AddParameter("@status_type", ChangeStatusProviderBase.DataDefinitionsBase.TypeColumn, ChangeStatusTypes.Abandoned);
				return this.LoadCollection(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		///		Gets the change by customer that require approval from a designated customer contact.
		/// </summary>
		/// <param name="loadSpan">
		///		A <see cref="ChangeLoadSpan"/> that represents how much of the 
		///		object graph should be loaded.
		///	</param>
		///	<param name="query">
		///		The <see cref="EntityQuery"/> to use to filter the collection.
		/// </param>
		///	<param name="customerId">
		///		The identifier for the <see cref="Customer"/> to use to get the changes.
		/// </param>
		/// <returns>
		///		A <see cref="ChangeCollection"/> that represents the change for the specified customer.
		///	</returns>
		internal ChangeCollection GetChangesRequiringCustomerApproval(ChangeLoadSpan loadSpan, EntityQuery query, int customerId)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			// This changes the caller's query: the join is appended to its Joins, and its custom
			// condition is replaced rather than extended.
			query.Joins.Add(string.Format("INNER JOIN {0} ON {0}.{1} = {2}.{3}",
				"CHANGE_CURRENT_CUSTOMER_APPROVERS",
				"ID_CHANGE",
				"CHANGES", "ID"));

			// A change counts here only while its approval workflow GUID is set and a
			// current-approver row links it to this customer.
			query.CustomWhereCondition = string.Format("{0}.{1} IS NOT NULL AND {2}.{3} = @customer",
				"CHANGES", "APPROVAL_WORKFLOW_GUID",
				"CHANGE_CURRENT_CUSTOMER_APPROVERS",
				"ID_CUSTOMER");
			try
			{
				// Size 4 is the byte width of an Int32.
				DataAccessService.AddParameter("customer", ParameterDirection.Input, ParameterType.Int32, 4, customerId);
				return this.LoadCollection(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		///		Gets the change that require approval from a designated rep.
		/// </summary>
		/// <param name="repId">
		///		The identifier for the <see cref="SupportRepresentative"/> to use to get the changes.
		/// </param>
		///	<param name="query">
		///		The <see cref="EntityQuery"/> to use to filter the collection.
		/// </param>
		///	<param name="loadSpan">
		///		A <see cref="ChangeLoadSpan"/> that represents how much of the 
		///		object graph should be loaded.
		///	</param>
		/// <returns>
		///		A <see cref="ChangeCollection"/> that represents the change awaiting approval from the
		///		specified rep.
		///	</returns>
		internal ChangeCollection GetChangesPendingRepsApproval(int repId, EntityQuery query, ChangeLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			// This changes the caller's query: the join is appended to its Joins, and its custom
			// condition is replaced.
			query.Joins.Add(string.Format("INNER JOIN {0} ON {0}.{1} = {2}.{3}",
				"CHANGE_CURRENT_REP_APPROVERS",
				"ID_CHANGE",
				"CHANGES", "ID"));

			// A change counts only while its approval workflow GUID is set and a current-approver
			// row names this rep.
			query.CustomWhereCondition = string.Format("{0}.{1} IS NOT NULL AND {2}.{3} = @repId",
				"CHANGES", "APPROVAL_WORKFLOW_GUID",
				"CHANGE_CURRENT_REP_APPROVERS",
				"ID_REP");
			try
			{
				DataAccessService.AddParameter("@repId", ParameterDirection.Input, ParameterType.Int32, 4, repId);
				return this.LoadCollection(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}

		}

		/// <summary>
		///		Gets the number of change that require approval from a designated rep.
		/// </summary>
		/// <param name="repId">
		///		The identifier for the <see cref="SupportRepresentative"/> to use to get the count.
		/// </param>
		///	<param name="query">
		///		The <see cref="EntityQuery"/> to use to filter the count.
		/// </param>
		/// <returns>
		///		A <see cref="Int32"/> value representing the number of changes awaiting approval from the
		///		specified rep.
		///	</returns>
		internal int GetChangesPendingRepsApprovalCount(int repId, EntityQuery query)
		{
			// These are the same join and condition as in GetChangesPendingRepsApproval, so the
			// count matches that list for the same query.
			query.Joins.Add(string.Format("INNER JOIN {0} ON {0}.{1} = {2}.{3}",
				"CHANGE_CURRENT_REP_APPROVERS",
				"ID_CHANGE",
				"CHANGES", "ID"));

			query.CustomWhereCondition = string.Format("{0}.{1} IS NOT NULL AND {2}.{3} = @repId",
				"CHANGES", "APPROVAL_WORKFLOW_GUID",
				"CHANGE_CURRENT_REP_APPROVERS",
				"ID_REP");

			StringBuilder sql = new StringBuilder();
			sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0} ", "CHANGES",
				"ID");

			if (query != null)
			{
				sql.Append(query.GetJoinStatement(DataDefinitions.AddJoinsForPropertyName));
				sql.Append(query.GetResolvedWhereClause(DataDefinitions.ResolvePropertyName));
			}

			try
			{
				DataAccessService.AddParameter("@repId", ParameterDirection.Input, ParameterType.Int32, 4, repId);
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, sql.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		///		Gets the associated change for a <see cref="Problem"/>.
		/// </summary>
		/// <param name="problem">
		///		The <see cref="Problem"/> to use to get the associated change.
		/// </param>
		///	<param name="loadSpan">
		///		A <see cref="ChangeLoadSpan"/> that represents how much of the 
		///		object graph should be loaded.
		///	</param>
		/// <returns>
		///		A <see cref="ChangeCollection"/> that represents the associated change for
		///		a specified problem.
		///	</returns>
		internal ChangeCollection GetProblemAssociatedChanges(Problem problem, ChangeLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();
			query.Joins.Add(string.Format(" INNER JOIN {0} ON {1}.{2} = {0}.{3}",
				"CHANGE_ASSOCIATED_PROBLEMS", "CHANGES", "ID", "ID_CHANGE"));
			// Only changes with a direct row in CHANGE_ASSOCIATED_PROBLEMS for this problem are
			// returned.
			query.CustomWhereCondition = string.Format("{0}.{1} = @id_problem",
				"CHANGE_ASSOCIATED_PROBLEMS",
				"ID_PROBLEM");
			try
			{
				DataAccessService.AddParameter("@id_problem", ChangeProvider.DataDefinitions.ChangeAssociatedProblemsProblemIdentifierColumn, problem.Identifier);
				return this.LoadCollection(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		///		Gets the associated change for a <see cref="Incident"/>.
		/// </summary>
		/// <param name="incident">
		///		The <see cref="Incident"/> to use to get the associated change.
		/// </param>
		///	<param name="loadSpan">
		///		A <see cref="ChangeLoadSpan"/> that represents how much of the 
		///		object graph should be loaded.
		///	</param>
		/// <returns>
		///		A <see cref="ChangeCollection"/> that represents the associated change for
		///		a specified incident.
		///	</returns>
		internal ChangeCollection GetIncidentAssociatedChanges(Incident incident, ChangeLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();
			query.Joins.Add(string.Format(" INNER JOIN {0} ON {1}.{2} = {0}.{3}",
				"CHANGE_ASSOCIATED_INCIDENTS", "CHANGES", "ID", "ID_CHANGE"));
			// Only changes with a direct row in CHANGE_ASSOCIATED_INCIDENTS for this incident are
			// returned.
			query.CustomWhereCondition = string.Format("{0}.{1} = @id_incident",
				"CHANGE_ASSOCIATED_INCIDENTS",
				"ID_INCIDENT");
			try
			{
				DataAccessService.AddParameter("@id_incident", IncidentProvider.DataDefinitions.ChangeAssociatedIncidentsIncidentIdentifierColumn, incident.Identifier);
				return this.LoadCollection(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		///		Gets the associated change for a <see cref="Purchase"/>.
		/// </summary>
		/// <param name="purchase">
		///		The <see cref="Purchase"/> to use to get the associated change.
		/// </param>
		///	<param name="loadSpan">
		///		A <see cref="ChangeLoadSpan"/> that represents how much of the 
		///		object graph should be loaded.
		///	</param>
		/// <returns>
		///		A <see cref="ChangeCollection"/> that represents the associated change for
		///		a specified purchase.
		///	</returns>
		internal ChangeCollection GetPurchaseAssociatedChanges(Purchase purchase, ChangeLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();
			query.Joins.Add(string.Format(" INNER JOIN {0} ON {1}.{2} = {0}.{3}",
				"PURCHASE_ASSOCIATED_CHANGES", "CHANGES", "ID", "ID_CHANGE"));
			// @id_change here carries the purchase identifier and is compared with ID_PURCHASE.
			query.CustomWhereCondition = string.Format("{0}.{1} = @id_change",
				"PURCHASE_ASSOCIATED_CHANGES",
				"ID_PURCHASE");
			try
			{
				DataAccessService.AddParameter("@id_change", PurchaseProvider.DataDefinitions.PurchaseAssociatedChangesPurchaseIdentifierColumn, purchase.Identifier);
				return this.LoadCollection(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		///		Gets the change associated change for a <see cref="Change"/>.
		/// </summary>
		/// <param name="change">
		///		The <see cref="Change"/> to use to get the associated change.
		/// </param>
		///	<param name="loadSpan">
		///		A <see cref="ChangeLoadSpan"/> that represents how much of the 
		///		object graph should be loaded.
		///	</param>
		/// <returns>
		///		A <see cref="ChangeCollection"/> that represents the associated change for
		///		a specified change.
		///	</returns>
		internal ChangeCollection GetChangeAssociatedChanges(Change change, ChangeLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();
			query.Joins.Add(string.Format(" INNER JOIN {0} ON {1}.{2} = {0}.{3}",
				"CHANGE_ASSOCIATED_CHANGES", "CHANGES", "ID", "ID_SECOND_CHANGE"));
			// Links are followed one way only. This change must be in ID_FIRST_CHANGE and the
			// related change in ID_SECOND_CHANGE; links stored the other way round are not
			// returned.
			query.CustomWhereCondition = string.Format("{0}.{1} = @id_change AND {0}.{2} IS NOT NULL",
				"CHANGE_ASSOCIATED_CHANGES",
				"ID_FIRST_CHANGE",
				"ID_SECOND_CHANGE");
			try
			{
				DataAccessService.AddParameter("@id_change", ChangeProvider.DataDefinitions.ChangeAssociatedChangesFirstChangeIdentifierColumn, change.Identifier);
				return this.LoadCollection(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		///		Appends the specified type to the where clause.
		/// </summary>
		///	<param name="whereClause">
		///		The where clause.
		///	</param>
		/// <param name="types">
		///		The change types.
		/// </param>
		///	<param name="type">
		///		The change type to check and append if necessary.
		///	</param>
		///	<param name="appendOrStatement">
		///		Flag indicating whether to append an OR statement prior to the where clause.
		///	</param>
		/// <returns>
		///		True if an OR statement is needed before the next condition.
		/// </returns>
		private bool AppendTypeWhereClause(StringBuilder whereClause, ChangeStatusTypes types, ChangeStatusTypes type, bool appendOrStatement)
		{
			// Each call tests only its own flag, because types may combine several
			// ChangeStatusTypes flags.
			if ((types & type) > 0)
			{
				if (appendOrStatement)
				{
					whereClause.Append(" OR ");
				}
				whereClause.AppendFormat("{0}.{1} = {2}", "CHANGE_STATUSES", "TYPE", (int)type);
				return true;
			}
			else
			{
				// Returning the incoming flag unchanged keeps an earlier match in force, so a
				// skipped type never drops the OR that a later type needs.
				return appendOrStatement;
			}
		}

		/// <summary>
		///		Keeps only the integer identifiers of a comma separated list.
		/// </summary>
		/// <param name="idList">
		///		The comma separated list of identifiers.
		/// </param>
		/// <returns>
		///		A comma separated list that holds only integers.
		/// </returns>
		private static string ToSafeIdList(string idList)
		{
			List<string> identifiers = new List<string>();
			if (!string.IsNullOrEmpty(idList))
			{
				foreach (string part in idList.Split(','))
				{
					int identifier;
					// Parts that do not parse as Int32 are dropped, and the rest are rewritten
					// from the parsed value, so only integers reach the SQL. " 1, x,3 ,," gives
					// "1,3", "007" becomes "7", and "-4" is kept.
					if (int.TryParse(part.Trim(), out identifier))
					{
						identifiers.Add(identifier.ToString());
					}
				}
			}
			// Null, empty or all-invalid input yields NULL, so "IN (NULL)" matches no row.
			if (identifiers.Count == 0)
			{
				identifiers.Add("NULL");
			}
			return string.Join(",", identifiers.ToArray());
		}

		/// <summary>
		///		Gets unrelated change based on the specified parameters.
		/// </summary>
		///	<param name="change">
		///		The change to use to filter the results.
		///	</param>
		/// <param name="category">
		///		The list of statuses to use to filter results.
		/// </param>
		///	<param name="types">
		///		The change status types for the criteria.
		///	</param>
		///	<param name="loadSpan">
		///		A <see cref="ChangeLoadSpan"/> that represents how much of the 
		///		object graph should be loaded.
		///	</param>
		///	<param name="roles">
		///		The <see cref="AuthorizationRoles"/> for the current context representative. 
		///	</param>
		///	<param name="rep">
		///		The current context <see cref="SupportRepresentative"/> object.
		///	</param>
		/// <returns>
		///		A <see cref="ChangeCollection"/> that represents the change results.
		///	</returns>
		internal ChangeCollection GetUnrelatedChanges(Change change, Category category, ChangeStatusTypes types, ChangeLoadSpan loadSpan,
			AuthorizationRoles roles, SupportRepresentative rep)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			ValidateEntity(change, "change", false);
			ValidateEntity(category, "category", false);

			if (types == ChangeStatusTypes.None)
			{
				throw new ArgumentException("An ChangeStatusTypes other than None must be specified.", "types");
			}

			StringBuilder whereClause = new StringBuilder();

			whereClause.Append("ID_STATUS");
			whereClause.Append(" IN (SELECT ");
			whereClause.Append("ID");
			whereClause.Append(" FROM ");
			whereClause.Append("CHANGE_STATUSES");
			whereClause.Append(" WHERE ");

			// Only Open, InProgress and Closed are tested here, so Abandoned changes are never
			// returned, even when types includes Abandoned.
			this.AppendTypeWhereClause(whereClause, types, ChangeStatusTypes.Open, this.AppendTypeWhereClause(whereClause, types, ChangeStatusTypes.InProgress, this.AppendTypeWhereClause(whereClause, types, ChangeStatusTypes.Closed, false)));
			whereClause.Append(") ");

			whereClause.Append(" AND ");
			whereClause.Append("ID");
			whereClause.Append(" != ");
			// The change itself is excluded from its own list.
			whereClause.Append(change.Identifier.ToString());

			// A category that has not been saved yet adds no category filter, so changes of all
			// categories are searched.
			if (!category.IsNew)
			{
				whereClause.Append(" AND ");
				this.AppendCategoryClause(whereClause, category);
			}

			// A change is kept when it has no workflow. It is also kept when its ID is the
			// ChangeId of the first WorkflowItem in a CHANGE_WORKFLOWS row whose XML has no
			// element with ChangeId equal to this change. value and exist are SQL Server xml
			// methods; exist yields 0 when the path matches nothing.
			whereClause.Append(" AND ( ");
			whereClause.Append("ID_WORKFLOW");
			whereClause.Append(" IS NULL OR ");
			whereClause.Append("ID");
			whereClause.Append(" IN ( SELECT ");
			whereClause.Append("WORKFLOW");
			whereClause.Append(".value('(//WorkflowItems/WorkflowItem/@ChangeId)[1]','int') FROM ");
			whereClause.Append("CHANGE_WORKFLOWS");
			whereClause.Append(" WHERE ");
			whereClause.Append("WORKFLOW");
			whereClause.Append(".exist('//*[@ChangeId=\"");
			whereClause.Append(change.Identifier.ToString());
			whereClause.Append("\"]') = 0)) ");

			// filter results
			this.FilterResults(roles, rep, whereClause);

			EntityQuery query = new EntityQuery();
			query.CustomWhereCondition = whereClause.ToString();

			return this.LoadCollection(loadSpan, query);
		}

		/// <summary>
		///		Filters results based on the specified rep and roles.
		/// </summary>
		///	<param name="roles">
		///		The <see cref="AuthorizationRoles"/> for the current rep.
		///	</param>
		///	<param name="rep">
		///		The current context <see cref="SupportRepresentative"/> object.
		///	</param>
		///	<param name="whereClause">
		///		The where clause to append to.
		///	</param>
		internal void FilterResults(AuthorizationRoles roles, SupportRepresentative rep, StringBuilder whereClause)
		{
			// Holders of Change_AssignedToAny get no restriction, and nothing is appended.
			if (!roles.Contains(PermissionRoleTypes.Change_View_All))
			{
				// noOrNecessary turns true once the opening parenthesis is written. Each later
				// role is then joined with OR, and a single closing parenthesis ends the group.
				bool noOrNecessary = false;
				if (roles.Contains(PermissionRoleTypes.Change_View_My_Assigned))
				{
					if (noOrNecessary)
					{
						whereClause.Append(" OR ");
					}
					else
					{
						// " AND" is prefixed only when the clause already holds text, so this
						// filter can also start an empty clause. For rep 5 with AssignedToSelf and
						// CreatedBySelf, an empty clause becomes " (ID_ASSIGNEE = 5 OR ID_AUTHOR =
						// 5)". A non-empty clause gets " AND (ID_ASSIGNEE = 5 OR ID_AUTHOR = 5)"
						// appended.
						whereClause.AppendFormat("{0} (", string.IsNullOrEmpty(whereClause.ToString()) ? string.Empty : " AND");
						noOrNecessary = true;
					}
					whereClause.Append("ID_ASSIGNEE");
					whereClause.Append(" = ");
					whereClause.Append(rep.Identifier);
				}

				if (roles.Contains(PermissionRoleTypes.Change_View_My_Authored))
				{
					if (noOrNecessary)
					{
						whereClause.Append(" OR ");
					}
					else
					{
						whereClause.AppendFormat("{0} (", string.IsNullOrEmpty(whereClause.ToString()) ? string.Empty : " AND");
						noOrNecessary = true;
					}
					whereClause.Append("ID_AUTHOR");
					whereClause.Append(" = ");
					whereClause.Append(rep.Identifier);
				}

				if (roles.Contains(PermissionRoleTypes.Change_View_My_Groups))
				{
					if (noOrNecessary)
					{
						whereClause.Append(" OR ");
					}
					else
					{
						whereClause.AppendFormat("{0} (", string.IsNullOrEmpty(whereClause.ToString()) ? string.Empty : " AND");
						noOrNecessary = true;
					}
					// Matches changes whose group is one the rep belongs to, through REP_GROUPS.
					whereClause.Append("ID_GROUP");
					whereClause.Append(" IN ( SELECT ");
					whereClause.Append("ID");
					whereClause.Append(" FROM ");
					whereClause.Append("REP_GROUPS");
					whereClause.Append(" WHERE ");
					whereClause.Append(GroupProvider.DataDefinitions.MemberIdentifierColumn);
					whereClause.Append(" = ");
					whereClause.Append(rep.Identifier);
					whereClause.Append(")");
				}

				if (roles.Contains(PermissionRoleTypes.Change_View_My_Location))
				{
					if (noOrNecessary)
					{
						whereClause.Append(" OR ");
					}
					else
					{
						whereClause.AppendFormat("{0} (", string.IsNullOrEmpty(whereClause.ToString()) ? string.Empty : " AND");
						noOrNecessary = true;
					}
					whereClause.Append("ID_ASSIGNEE");
					whereClause.Append(" IN ( SELECT ");
					whereClause.Append("ID");
					whereClause.Append(" FROM ");
					whereClause.Append("REPS");
					whereClause.Append(" WHERE ");
					whereClause.Append("ID_LOCATION");
					whereClause.Append(" = ");
					// Office means the rep's location: changes assigned to any rep whose
					// ID_LOCATION equals rep.Location.
					whereClause.Append(rep.Location.Identifier);
					whereClause.Append(")");
				}

				if (noOrNecessary)
				{
					whereClause.Append(")");
				}
			}
		}

		/// <summary>
		///		Filters results based on the specified rep and roles.
		/// </summary>
		///	<param name="roles">
		///		The <see cref="AuthorizationRoles"/> for the current rep.
		///	</param>
		///	<param name="rep">
		///		The current context <see cref="SupportRepresentative"/> object.
		///	</param>
		///	<param name="whereClause">
		///		The where clause to append to.
		///	</param>
		private void FilterResultsByViewPermissions(AuthorizationRoles roles, SupportRepresentative rep, StringBuilder whereClause)
		{
			// This has the same shape as FilterResults, but it is driven by the view roles. It
			// always opens with " AND (", so the clause must already hold a condition.
			if (!roles.Contains(PermissionRoleTypes.Change_View_All))
			{
				bool noOrNecessary = false;
				if (roles.Contains(PermissionRoleTypes.Change_View_My_Assigned))
				{
					if (noOrNecessary)
					{
						whereClause.Append(" OR ");
					}
					else
					{
						whereClause.Append(" AND (");
						noOrNecessary = true;
					}
					whereClause.Append("ID_ASSIGNEE");
					whereClause.Append(" = ");
					whereClause.Append(rep.Identifier);
				}

				if (roles.Contains(PermissionRoleTypes.Change_View_My_Authored))
				{
					if (noOrNecessary)
					{
						whereClause.Append(" OR ");
					}
					else
					{
						whereClause.Append(" AND (");
						noOrNecessary = true;
					}
					whereClause.Append("ID_AUTHOR");
					whereClause.Append(" = ");
					whereClause.Append(rep.Identifier);
				}

				if (roles.Contains(PermissionRoleTypes.Change_View_My_Groups))
				{
					if (noOrNecessary)
					{
						whereClause.Append(" OR ");
					}
					else
					{
						whereClause.Append(" AND (");
						noOrNecessary = true;
					}
					whereClause.Append("ID_GROUP");
					whereClause.Append(" IN ( SELECT ");
					whereClause.Append("ID");
					whereClause.Append(" FROM ");
					whereClause.Append("REP_GROUPS");
					whereClause.Append(" WHERE ");
					whereClause.Append(GroupProvider.DataDefinitions.MemberIdentifierColumn);
					whereClause.Append(" = ");
					whereClause.Append(rep.Identifier);
					whereClause.Append(")");
				}

				if (roles.Contains(PermissionRoleTypes.Change_View_My_Location))
				{
					if (noOrNecessary)
					{
						whereClause.Append(" OR ");
					}
					else
					{
						whereClause.Append(" AND (");
						noOrNecessary = true;
					}
					whereClause.Append("ID_ASSIGNEE");
					whereClause.Append(" IN ( SELECT ");
					whereClause.Append("ID");
					whereClause.Append(" FROM ");
					whereClause.Append("REPS");
					whereClause.Append(" WHERE ");
					whereClause.Append("ID_LOCATION");
					whereClause.Append(" = ");
					whereClause.Append(rep.Location.Identifier);
					whereClause.Append(")");
				}

				if (noOrNecessary)
				{
					whereClause.Append(")");
				}
			}
		}

		/// <summary>
		///		Appends the necessary where clause to get change for multiple categories.
		/// </summary>
		/// <param name="whereClause">
		///		The where clause to append to.
		/// </param>
		/// <param name="category">
		///		The <see cref="Category"/> to get changes for.
		/// </param>
		private void AppendCategoryClause(StringBuilder whereClause, Category category)
		{
			whereClause.Append("ID_CATEGORY");
			whereClause.Append(" = ");
			// Only this single category is matched.
			whereClause.Append(category.Identifier);
		}

		/// <summary>
		///		Gets all the change that is pending approval.
		///	</summary>
		/// <param name="changeLoadSpan">
		///		A <see cref="ChangeLoadSpan"/> that represents how much of the 
		///		object graph should be loaded.
		///	</param>
		/// <returns>
		///		A <see cref="ChangeCollection"/> of all change pending approval.
		///	</returns>
		internal ChangeCollection GetChangesPendingApproval(ChangeLoadSpan changeLoadSpan)
		{
			ValidateLoadSpan(changeLoadSpan, "loadSpan");

			EntityQuery entityQuery = new EntityQuery();
			// A non-null approval workflow GUID marks a change as pending approval; the approver
			// queries use the same test.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} IS NOT NULL", "CHANGES", "APPROVAL_WORKFLOW_GUID");

			return this.LoadCollection(changeLoadSpan, entityQuery);
		}

		/// <summary>
		///		Gets a collection of change not associated with the passed in entity.
		///	</summary>
		/// <param name="entity">
		///		The specific <see cref="EntityBase"/> associated object.
		///	</param>
		/// <param name="changeLoadSpan">
		///		A <see cref="ChangeLoadSpan"/> that represents how much of the 
		///		object graph should be loaded.
		///	</param>
		///	<param name="changeRoles">
		///		The <see cref="AuthorizationRoles"/> for the current rep.
		///	</param>
		///	<param name="rep">
		///		The <see cref="SupportRepresentative"/> executing the search.
		///	</param>
		/// <returns>
		///		A <see cref="ChangeCollection"/> of change.
		///	</returns>
		internal ChangeCollection GetUnassociatedChanges(EntityBase entity, ChangeLoadSpan changeLoadSpan, AuthorizationRoles changeRoles, SupportRepresentative rep)
		{
			ValidateLoadSpan(changeLoadSpan, "loadSpan");

			StringBuilder whereClause = new StringBuilder();

			if (entity is Problem)
			{
				whereClause.Append("ID");
				whereClause.Append(" NOT IN (SELECT  ");
				whereClause.Append("ID_CHANGE");
				whereClause.Append(" FROM ");
				whereClause.Append("CHANGE_ASSOCIATED_PROBLEMS");
				whereClause.Append(" WHERE ");
				whereClause.Append("ID_PROBLEM");
				whereClause.Append(" = ");
				whereClause.Append(entity.Identifier.ToString());
			}
			else if (entity is Incident)
			{
				whereClause.Append("ID");
				whereClause.Append(" NOT IN (SELECT  ");
				whereClause.Append("ID_CHANGE");
				whereClause.Append(" FROM ");
				whereClause.Append("CHANGE_ASSOCIATED_INCIDENTS");
				whereClause.Append(" WHERE ");
				whereClause.Append("ID_INCIDENT");
				whereClause.Append(" = ");
				// Only links to this incident are excluded, so changes tied to other incidents are
				// still offered.
				whereClause.Append(entity.Identifier.ToString());
			}
			else if (entity is Purchase)
			{
				whereClause.Append("ID");
				whereClause.Append(" NOT IN (SELECT  ");
				whereClause.Append("ID_CHANGE");
				whereClause.Append(" FROM ");
				whereClause.Append("PURCHASE_ASSOCIATED_CHANGES");
				whereClause.Append(" WHERE ");
				whereClause.Append("ID_PURCHASE");
				whereClause.Append(" = ");
				// Only links to this purchase are excluded, so changes tied to other purchases are
				// still offered.
				whereClause.Append(entity.Identifier.ToString());
			}

			// exclude change that are already associated
			whereClause.Append(") ");

			// filter results
			this.FilterResults(changeRoles, rep, whereClause);

			EntityQuery query = new EntityQuery();
			query.CustomWhereCondition = whereClause.ToString();

			return this.LoadCollection(changeLoadSpan, query);
		}

		/// <summary>
		///		Gets all the change that are of a specified status and
		///		support level matching the provided id list.
		/// </summary>
		///	<param name="changeLoadSpan">
		///		A <see cref="ChangeLoadSpan"/> that represents how much of the 
		///		object graph should be loaded (Must be either S5_Hierarchy or S1_ChangeHistory)
		///	</param>
		/// <param name="types">
		///		The <see cref="ChangeStatusTypes"/> to use to filter.
		/// </param>
		///	<param name="changeRoles">
		///		The <see cref="AuthorizationRoles"/> for the current rep.
		///	</param>
		///	<param name="rep">
		///		The <see cref="SupportRepresentative"/> executing the search.
		///	</param>
		///	<param name="customerLookupKey">
		///		The <see cref="CustomerLookupKey"/> to use to determine how to filter the results.
		///	</param>
		///	<param name="strKey">
		///		The key to use to filter the results.
		///	</param>
		/// <returns>
		///		A <see cref="ChangeCollection"/> of change.
		///	</returns>
		internal ChangeCollection GetChangesForLookup(ChangeLoadSpan changeLoadSpan, ChangeStatusTypes types, AuthorizationRoles changeRoles, SupportRepresentative rep, CustomerLookupKey customerLookupKey, string strKey)
		{
			ValidateLoadSpan(changeLoadSpan, "loadSpan");

			StringBuilder whereClause = new StringBuilder();
			EntityQuery changeEntityQuery = new EntityQuery();

			whereClause.Append("ID_STATUS");
			whereClause.Append(" IN (SELECT ");
			whereClause.Append("ID");
			whereClause.Append(" FROM ");
			whereClause.Append("CHANGE_STATUSES");
			whereClause.Append(" WHERE ");
			// Abandoned is not among the tested types, as in GetUnrelatedChanges.
			this.AppendTypeWhereClause(whereClause, types, ChangeStatusTypes.Open, this.AppendTypeWhereClause(whereClause, types, ChangeStatusTypes.InProgress, this.AppendTypeWhereClause(whereClause, types, ChangeStatusTypes.Closed, false)));
			whereClause.Append(") ");

			// Both the permission group and the customer filter are joined with AND, so their
			// order does not change the result.
			this.FilterResults(changeRoles, rep, whereClause);

			// The customer join is added only for the company, location and department keys.
			// BY_CUSTOMER filters on the change's own ID_CUSTOMER.
			string customerJoinStatement = string.Format(" INNER JOIN {0} ON {0}.{1} = {2}.{3}",
				"CUSTOMERS", "ID",
				"CHANGES", "ID_CUSTOMER");

			switch (customerLookupKey)
			{
				case CustomerLookupKey.BY_CUSTOMER:
					whereClause.Append(" AND ");
					whereClause.Append("ID_CUSTOMER");
					whereClause.Append(" = ");
					int customerIdentifier;
					// A key that does not parse leaves customerIdentifier at 0, so the filter
					// becomes ID_CUSTOMER = 0.
					int.TryParse(strKey, out customerIdentifier);
					whereClause.Append(customerIdentifier);
					break;
				case CustomerLookupKey.BY_COMPANY:
					changeEntityQuery.Joins.Add(customerJoinStatement);
					whereClause.Append(" AND ");
					whereClause.Append("ID_CUSTOMER");
					whereClause.Append(" IN ( SELECT ");
					whereClause.Append("ID");
					whereClause.Append(" FROM ");
					whereClause.Append("CUSTOMERS");
					whereClause.Append(" WHERE ");
					whereClause.Append("ID_COMPANY");
					whereClause.Append(" = @key )");
					DataAccessService.AddParameter("@key", CustomerProviderBase.DataDefinitionsBase.CompanyIdentifierColumn, Int32.Parse(strKey));
					break;
				case CustomerLookupKey.BY_LOCATION:
					changeEntityQuery.Joins.Add(customerJoinStatement);
					whereClause.Append(" AND ");
					whereClause.Append("ID_CUSTOMER");
					whereClause.Append(" IN ( SELECT ");
					whereClause.Append("ID");
					whereClause.Append(" FROM ");
					whereClause.Append("CUSTOMERS");
					whereClause.Append(" WHERE ");
					whereClause.Append("LOCATION");
					whereClause.Append(" = @key )");
					// Location and department are compared as text through @key; company uses the
					// parsed integer.
					DataAccessService.AddParameter("@key", CustomerProviderBase.DataDefinitionsBase.LocationColumn, strKey);
					break;
				case CustomerLookupKey.BY_DEPARTMENT:
					changeEntityQuery.Joins.Add(customerJoinStatement);
					whereClause.Append(" AND ");
					whereClause.Append("ID_CUSTOMER");
					whereClause.Append(" IN ( SELECT ");
					whereClause.Append("ID");
					whereClause.Append(" FROM ");
					whereClause.Append("CUSTOMERS");
					whereClause.Append(" WHERE ");
					whereClause.Append("DEPT");
					whereClause.Append(" = @key )");
					DataAccessService.AddParameter("@key", CustomerProviderBase.DataDefinitionsBase.DepartmentColumn, strKey);
					break;
				default:
					// Any other key adds no customer filter, leaving only the status and
					// permission conditions.
					break;
			}

			changeEntityQuery.CustomWhereCondition = whereClause.ToString();

			try
			{
				// load up all the change for this customer
				return this.LoadCollection(changeLoadSpan, changeEntityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		#endregion

		#region DataDefinitions

		/// <summary>
		/// new hides ChangeProvider.DataDefinitions inside this class. DataDefinitions here refers
		/// to this subclass, which still reaches inherited members such as ResolvePropertyName and
		/// AddJoinsForPropertyName.
		/// </summary>
		private new class DataDefinitions : ChangeProvider.DataDefinitions
		{
			/// <summary>
			/// This table lists, per EUD, the change statuses to show. GetChangesForEud and
			/// GetChangesForEudCount read it.
			/// </summary>
			public const string EudStatusesTable = "EUD_CHANGE_STATUSES_TO_DISPLAY";
			public const string EudStatusesId = "ID";
			public const string EudStatusesIdStatus = "ID_STATUS";
			public const string EudStatusIdConfigEud = "ID_CONFIG_EUD";

			public static readonly ColumnInfo EudStatusesIdColumn = new ColumnInfo(DataDefinitions.EudStatusesId, ParameterType.Int32);
			public static readonly ColumnInfo EudStatusesIdStatusColumn = new ColumnInfo(DataDefinitions.EudStatusesIdStatus, ParameterType.Int32);
			public static readonly ColumnInfo EudStatusIdConfigEudColumn = new ColumnInfo(DataDefinitions.EudStatusIdConfigEud, ParameterType.Int32);

		}
		#endregion
	}
}
