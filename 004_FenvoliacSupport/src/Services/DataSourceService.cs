/*
 * Static service classes sit between callers and the provider classes for two entity types: saved
 * queries and support-representative goals. Each public operation validates its input through
 * ServiceBase helpers, opens a provider in a using block for the database call, and disposes it
 * before returning. For queries, Get and Fill first load the row through QueryProvider and then
 * pull each related collection (groups, representatives, charts, alerts) from its own collection
 * service, according to the flags in the query's load span. Save checks the dirty state of each
 * field, writes the row, and then writes the dirty access collections. HasPermission decides
 * module access from global configuration and the representative's roles.
 */
using System.Collections.Generic;
using System.Reflection;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// All members are static, and the private constructor keeps the class from being instantiated.
	/// Each call opens and disposes its own QueryProvider, so no connection or state is shared
	/// between calls.
	/// </summary>
	public class QueryService : ServiceBase
	{
		private QueryService()
		{
		}

		#region Query
		/// <summary>
		/// Loads one query by identifier, then fills each related collection whose Load flag is set
		/// in the load span stored on the returned query. Each collection comes from a separate
		/// service call made after the provider is disposed, so a span with all four flags set
		/// costs one provider read plus four more lookups.
		/// </summary>
		public static Query Get(int identifier, QueryLoadSpan loadSpan)
		{
			ServiceBase.ValidateIdentifier(identifier);
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			Query query = null;
			using (QueryProvider provider = new QueryProvider())
			{
				query = provider.Get(identifier, loadSpan);
			}

			// Each collection is assigned between SetLoadingStatus(true) and
			// SetLoadingStatus(false), so the query reports a loading status while its collections
			// are being filled.
			if (query.LoadSpan.GroupsWithAccess.Load)
			{
				query.SetLoadingStatus(true);
				query.GroupsWithAccess = GroupCollectionService.GetGroupsWithAccessForMember(query, query.LoadSpan.GroupsWithAccess);
				query.SetLoadingStatus(false);
			}
            
			if (query.LoadSpan.SupportRepresentativesWithAccess.Load)
			{
				query.SetLoadingStatus(true);
				query.SupportRepresentativesWithAccess = SupportRepresentativeCollectionService.GetSupportRepresentativesWithAccessForMember(query, query.LoadSpan.SupportRepresentativesWithAccess);
				query.SetLoadingStatus(false);
			}

			if (query.LoadSpan.AssociatedCharts.Load)
			{
				query.SetLoadingStatus(true);
				// Charts and alerts have no direct member lookup, so they are fetched with a
				// filter built by GetQueryEntityQuery that matches this query's identifier.
				query.AssociatedCharts = QueryChartCollectionService.Get(QueryService.GetQueryEntityQuery(query), query.LoadSpan.AssociatedCharts);
				query.SetLoadingStatus(false);
			}

			if (query.LoadSpan.AssociatedAlerts.Load)
			{
				query.SetLoadingStatus(true);
				query.AssociatedAlerts = AlertCollectionService.Get(QueryService.GetQueryEntityQuery(query), query.LoadSpan.AssociatedAlerts);
				query.SetLoadingStatus(false);
			}

			return query;
		}

		/// <summary>
		/// Gets the query entity query.
		/// </summary>
		/// <param name="query">The query.</param>
		/// <returns></returns>
		private static EntityQuery GetQueryEntityQuery(Query query)
		{
			// The criterion matches records whose "Query.Identifier" field equals the query's
			// identifier. For example, a query with identifier 42 yields one filter of the form
			// Query.Identifier Is 42, which the chart and alert collection services use to select
			// their rows.
			EntityQuery entityQuery = new EntityQuery();
				entityQuery.SearchFilters.Add(
					new EntityQuery.SearchFilterCriteria("Query.Identifier", EntityQuery.SearchFilterCondition.Is, query.Identifier));
			return entityQuery;
		}

        /// <summary>
        /// Refreshes an existing query object in place, but only when its load span asks for
        /// properties. If LoadProperties is false, the method returns without touching the provider
        /// or any collection.
        /// </summary>
        internal static void Fill(Query query)
        {
            ServiceBase.ValidateEntity(query, "query");

            if (query.LoadSpan.LoadProperties)
            {
                using (QueryProvider queryProvider = new QueryProvider())
                {
                    queryProvider.Fill(query);
                }

                // A collection whose load-span state is Dirty is skipped, so edits the caller has
                // not yet saved are kept rather than replaced with database contents. The same
                // Load-and-not-Dirty test guards each of the four collections below.
                if (query.LoadSpan.GroupsWithAccess.Load && query.LoadSpan.GroupsWithAccess.State != LoadSpanState.Dirty)
                {
                	query.SetLoadingStatus(true);
                    query.GroupsWithAccess = GroupCollectionService.GetGroupsWithAccessForMember(query, query.LoadSpan.GroupsWithAccess);
					query.SetLoadingStatus(false);
                }

                if (query.LoadSpan.SupportRepresentativesWithAccess.Load && query.LoadSpan.SupportRepresentativesWithAccess.State != LoadSpanState.Dirty)
				{
					query.SetLoadingStatus(true);
                    query.SupportRepresentativesWithAccess = SupportRepresentativeCollectionService.GetSupportRepresentativesWithAccessForMember(query, query.LoadSpan.SupportRepresentativesWithAccess);
					query.SetLoadingStatus(false);
                }

				if (query.LoadSpan.AssociatedCharts.Load && query.LoadSpan.AssociatedCharts.State != LoadSpanState.Dirty)
				{
					query.SetLoadingStatus(true);
					query.AssociatedCharts = QueryChartCollectionService.Get(QueryService.GetQueryEntityQuery(query), query.LoadSpan.AssociatedCharts);
					query.SetLoadingStatus(false);
				}

				if (query.LoadSpan.AssociatedAlerts.Load && query.LoadSpan.AssociatedAlerts.State != LoadSpanState.Dirty)
				{
					query.SetLoadingStatus(true);
					query.AssociatedAlerts = AlertCollectionService.Get(QueryService.GetQueryEntityQuery(query), query.LoadSpan.AssociatedAlerts);
					query.SetLoadingStatus(false);
				}
            }
        }

        /// <summary>
        /// Saves with the duplicate check turned on.
        /// </summary>
        public static void Save(Query query)
        {
            Save(query, true);
        }

        /// <summary>
        /// Validates, optionally checks for a duplicate, then inserts or updates the query row and
        /// writes any dirty access collections. Validation runs in a fixed order, and the first
        /// failing field determines which exception is thrown.
        /// </summary>
        public static void Save(Query query, bool checkForDuplicate)
        {
            ServiceBase.ValidateEntity(query, "query", false);

			// A query with no dirty state is left alone: nothing is validated or written, and no
			// load-span status is changed.
			if (!query.LoadSpan.IsDirty)
			{
				return;
			}

            // Query specific validations
			Query duplicateDataSource = null;

            // A new query must have ViewName, BaseViewName, DisplayName, Query and Module all
            // assigned, which means each one's load-span state is Dirty. A new query missing any
            // of them throws ArgumentException before anything is written.
            if (query.IsNew && query.LoadSpan.ViewName.State != LoadSpanState.Dirty)
            {
                throw new System.ArgumentException("The field is required and must be assigned a value.", "query.ViewName");
            }

            // Any assigned string field must be non-null and non-empty: null throws
            // ArgumentNullException and "" throws ArgumentOutOfRangeException. A value of only
            // spaces passes both checks. The same pattern repeats for BaseViewName, DisplayName
            // and Query.
            if (query.LoadSpan.ViewName.State == LoadSpanState.Dirty)
            {
                if (query.ViewName == null)
                {
                    throw new System.ArgumentNullException("query.ViewName", "The parameter cannot be null.");
                }
                if (query.ViewName == string.Empty)
                {
                    throw new System.ArgumentOutOfRangeException("query.ViewName", query.ViewName, "The value is not valid.");
                }
            }

            if (query.IsNew && query.LoadSpan.BaseViewName.State != LoadSpanState.Dirty)
            {
                throw new System.ArgumentException("The field is required and must be assigned a value.", "query.BaseViewName");
            }

            if (query.LoadSpan.BaseViewName.State == LoadSpanState.Dirty)
            {
                if (query.BaseViewName == null)
                {
                    throw new System.ArgumentNullException("query.BaseViewName", "The parameter cannot be null.");
                }
                if (query.BaseViewName == string.Empty)
                {
                    throw new System.ArgumentOutOfRangeException("query.BaseViewName", query.BaseViewName, "The value is not valid.");
                }
            }

            if (query.IsNew && query.LoadSpan.DisplayName.State != LoadSpanState.Dirty)
            {
                throw new System.ArgumentException("The field is required and must be assigned a value.", "query.DisplayName");
            }

            if (query.LoadSpan.DisplayName.State == LoadSpanState.Dirty)
            {
                if (query.DisplayName == null)
                {
                    throw new System.ArgumentNullException("query.DisplayName", "The parameter cannot be null.");
                }
                if (query.DisplayName == string.Empty)
                {
                    throw new System.ArgumentOutOfRangeException("query.DisplayName", query.DisplayName, "The value is not valid.");
                }
            }

            if (query.IsNew && query.LoadSpan.Query.State != LoadSpanState.Dirty)
            {
                throw new System.ArgumentException("The field is required and must be assigned a value.", "query.Query");
            }

            if (query.LoadSpan.Query.State == LoadSpanState.Dirty)
            {
                if (query.Query == null)
                {
                    throw new System.ArgumentNullException("query.Query", "The parameter cannot be null.");
                }
                if (query.Query == string.Empty)
                {
                    throw new System.ArgumentOutOfRangeException("query.Query", query.Query, "The value is not valid.");
                }
            }

            if (query.IsNew && query.LoadSpan.Module.State != LoadSpanState.Dirty)
            {
                throw new System.ArgumentException("The field is required and must be assigned a value.", "Module");
            }

            // ModifiedDate must be assigned on every save, new or existing, so callers updating an
            // existing query must also set ModifiedDate or the save fails here.
            if (query.LoadSpan.ModifiedDate.State != LoadSpanState.Dirty)
            {
                throw new System.ArgumentException("The field is required and must be assigned a value.", "query.ModifiedDate");
            }

            if (query.LoadSpan.ModifiedDate.State == LoadSpanState.Dirty)
            {
                // The two DateTime extremes are rejected, so an unset default(DateTime), which
                // equals MinValue, cannot be stored.
                if (query.ModifiedDate == System.DateTime.MinValue || query.ModifiedDate == System.DateTime.MaxValue)
                {
                    throw new System.ArgumentOutOfRangeException("query.ModifiedDate", query.ModifiedDate, "The value is not valid.");
                }
            }
            
			using (QueryProvider provider = new QueryProvider())
            {
                // Check for an existing duplicate if a save is not a newly 
                // created entity and the flag to check for a dupicate was set true.
                if (checkForDuplicate)
                {
                    // The duplicate lookup uses a load span built with false, and only a null
                    // result matters here. When checkForDuplicate is true the lookup runs for new
                    // and existing queries alike.
                    QueryLoadSpan loadSpan = new QueryLoadSpan(false);
                    duplicateDataSource = provider.GetDuplicateEntity(query, loadSpan);

                    if (duplicateDataSource != null)
                    {
                        // The exception carries the query's DisplayName under the "Name"
                        // parameter. Because it is thrown before Insert or Update, nothing is
                        // written when a duplicate exists.
                        throw new Fenvolia.Exceptions.DuplicateEntryException("Duplicate entry found.")
                        {
                            Parameters = { { "Name", query.DisplayName.ToString() }}
                        };
                    }
                }

                // Save the query based on whether it is new or updated.
                if (query.IsNew)
                {
                    // Insert or Update is chosen from IsNew alone. The row is written inside the
                    // same provider scope as the duplicate check, and the access collections are
                    // saved only after this scope closes.
                    provider.Insert(query);
                }
                else
                {
                    provider.Update(query);
                }
            }

			// Save the groups with access if the collection is dirty.
			if (query.LoadSpan.GroupsWithAccess.State == LoadSpanState.Dirty)
			{
				// The access collections are written after the row, and only when their own state
				// is Dirty. Charts and alerts are never written by this method.
				GroupService.SaveGroupsWithAccessForMember(query);
			}

			// Save the support representatives with access if the collection is dirty.
			if (query.LoadSpan.SupportRepresentativesWithAccess.State == LoadSpanState.Dirty)
			{
				SupportRepresentativeService.SaveSupportRepresentativesWithAccessForMember(query);
			}

			// Load-span statuses are updated only after every write above has succeeded. If any
			// write throws, the statuses are left as they were and the query still reports its
			// changes as unsaved.
			ServiceBase.UpdateDirtyLoadSpanStatuses(query.LoadSpan);
		}


        /// <summary>
        /// The database view named by ViewName is dropped before the query row is deleted. If
        /// DropView throws, the row is kept. If the row delete fails, the view is already gone.
        /// </summary>
        public static void Delete(Query query)
        {
            ServiceBase.ValidateEntity(query, "query");

            // First drop the view from the system.
            QueryBuilderService.DropView(query.ViewName);

            // Next delete the query.
            using (Fenvolia.cSupport.Providers.QueryProvider provider = new Fenvolia.cSupport.Providers.QueryProvider())
            {
                provider.Delete(query);
            }
        }

        /// <summary>
        /// Builds a throwaway Query that holds only the module and delegates to the query-based
        /// overload, which reads nothing else from the query.
        /// </summary>
        public static bool HasPermission(QueryEngineModule module, SupportRepresentative rep)
        {
            Query query = new Query();
            query.Module = module;

            return QueryService.HasPermission(query, rep);
        }

        /// <summary>
        /// Determines if a support reprseentative has permission to perform 
        /// queries, exports, charts, etc. on a particular module's data.
        /// </summary>
        /// <param name="query">The module to query.</param>
        /// <param name="rep">The support representative must have an identifier.</param>
        /// <returns></returns>
        public static bool HasPermission(Query query, SupportRepresentative rep)
        {
            // When permissions are enabled, access needs both the module's configuration switches
            // and a matching role on rep. Otherwise only configuration is checked in the second
            // switch. Any module not listed falls to default and returns true in both switches.
            if (SysConfig.Global.PermissionsEnabled)
            {
                switch ((int)query.Module)
                {
                    case QueryEngineModule.Assets:
                        return !SysConfig.License.IsAssetManagementOnly && rep.Roles.Contains(global::mivaTix.Framework.Web.AccessRoleTypes.Asset_Reader);
                    case QueryEngineModule.Changes:
                        return SysConfig.Global.UseChangeManagement && rep.Roles.Contains(global::mivaTix.Framework.Web.AccessRoleTypes.Change_Reader);
                    case QueryEngineModule.Defects:
                        return SysConfig.Global.UseProblemManagement && rep.Roles.Contains(global::mivaTix.Framework.Web.AccessRoleTypes.Problem_Reader);
                    case QueryEngineModule.PurchaseOrders:
                        // Purchase orders accept either the view-orders or the view-requests role,
                        // while purchase requests need the view-products role. Both also need
                        // assets and purchasing enabled.
                        return SysConfig.Asset.Enabled && SysConfig.Global.UsePurchasing && (rep.Roles.Contains(global::mivaTix.Framework.Web.PermissionRoleTypes.Purchasing_View_Orders) || rep.Roles.Contains(global::mivaTix.Framework.Web.PermissionRoleTypes.Purchasing_View_Requests));
					case QueryEngineModule.PurchaseRequests:
                        return SysConfig.Asset.Enabled && SysConfig.Global.UsePurchasing && rep.Roles.Contains(global::mivaTix.Framework.Web.PermissionRoleTypes.Purchasing_View_Products);
                    case QueryEngineModule.ServiceRequests:
                    case QueryEngineModule.SRDiscussion:
                        return rep.Roles.Contains(global::mivaTix.Framework.Web.AccessRoleTypes.Incident_Reader);
                    case QueryEngineModule.Components:
                        return SysConfig.Asset.Enabled && rep.Roles.Contains(global::mivaTix.Framework.Web.AccessRoleTypes.License_Management_Reader);
                    case QueryEngineModule.Knowledgebase:
                        return !SysConfig.License.IsAssetManagementOnly && rep.Roles.Contains(global::mivaTix.Framework.Web.AccessRoleTypes.FAQ_Reader);
                    case QueryEngineModule.User:
                        return rep.Roles.Contains(global::mivaTix.Framework.Web.AccessRoleTypes.Customer_Reader);
                    case QueryEngineModule.DashboardOrders:
                        return !SysConfig.License.IsAssetManagementOnly && rep.Roles.Contains(global::mivaTix.Framework.Web.AccessRoleTypes.Headline_Reader);
                    case QueryEngineModule.Projects:
                        return !SysConfig.License.IsAssetManagementOnly && rep.Roles.Contains(global::mivaTix.Framework.Web.AccessRoleTypes.Archive_Viewer);
                    case QueryEngineModule.Leases:
                        return !SysConfig.License.IsAssetManagementOnly && SysConfig.Survey.Enabled && rep.Roles.Contains(global::mivaTix.Framework.Web.AccessRoleTypes.Survey_Viewer);
                    case QueryEngineModule.Forms:
                        // Forms check only the license and survey settings, with no role test even
                        // when permissions are enabled.
                        return !SysConfig.License.IsAssetManagementOnly && SysConfig.Survey.Enabled;
                    case QueryEngineModule.CMDBViews:
                        // The pattern cond ? false : true grants access when rep has any one of
                        // these view rights: Incident_View_All on a license that is not
                        // asset-management-only, Asset_View, Change_View_All with change
                        // management on, Problem_View_All with problem management on, or both
                        // purchasing view roles with assets and purchasing on. For example, a rep
                        // holding only Asset_View is granted access.
                        return 
							(SysConfig.License.IsAssetManagementOnly || !rep.Roles.Contains(global::mivaTix.Framework.Web.PermissionRoleTypes.Incident_View_All))
								&& !rep.Roles.Contains(global::mivaTix.Framework.Web.PermissionRoleTypes.Asset_View)
								&& !(SysConfig.Global.UseChangeManagement && rep.Roles.Contains(global::mivaTix.Framework.Web.PermissionRoleTypes.Change_View_All))
								&& !(SysConfig.Global.UseProblemManagement && rep.Roles.Contains(global::mivaTix.Framework.Web.PermissionRoleTypes.Problem_View_All))
								&& !(SysConfig.Asset.Enabled && SysConfig.Global.UsePurchasing && rep.Roles.Contains(global::mivaTix.Framework.Web.PermissionRoleTypes.Purchasing_View_Orders) && rep.Roles.Contains(global::mivaTix.Framework.Web.PermissionRoleTypes.Purchasing_View_Requests))
							? false : true;
					case QueryEngineModule.CMDBClasses:
					case QueryEngineModule.RelationshipTypes:
					case QueryEngineModule.RelationshipRules:
						return SysConfig.Asset.Enabled && rep.Roles.Contains(global::mivaTix.Framework.Web.PermissionRoleTypes.Asset_Scan_View);				
                    case QueryEngineModule.AD_Ldap:
                        // This module needs a Full license and Incident_View_All. Each optional
                        // area that is switched on also demands its view-all role, and an area
                        // that is switched off is skipped through the ": true" branch. With change
                        // management on and problem management off, for example, Change_View_All
                        // is required but Problem_View_All is not.
                        return SysConfig.License.LicenseType == LicenseProvider.LicenseTypes.Full
							&&
							rep.Roles.Contains(global::mivaTix.Framework.Web.PermissionRoleTypes.Incident_View_All)
							&&
							(SysConfig.Global.UseChangeManagement ? rep.Roles.Contains(global::mivaTix.Framework.Web.PermissionRoleTypes.Change_View_All) : true)
							&&
							(SysConfig.Global.UseProblemManagement ? rep.Roles.Contains(global::mivaTix.Framework.Web.PermissionRoleTypes.Problem_View_All) : true)
							&&
							(SysConfig.Asset.Enabled && SysConfig.Global.UsePurchasing ? rep.Roles.Contains(global::mivaTix.Framework.Web.PermissionRoleTypes.Purchasing_View_Orders) && rep.Roles.Contains(global::mivaTix.Framework.Web.PermissionRoleTypes.Purchasing_View_Requests) : true);
					case QueryEngineModule.ServiceContracts:
						return !SysConfig.License.IsAssetManagementOnly 
								&& SysConfig.Global.UseServiceContracts
								&& rep.Roles.Contains(global::mivaTix.Framework.Web.AccessRoleTypes.ServiceContract_Reader);
					case QueryEngineModule.ConfigurationItems:
						return SysConfig.Global.UseCMDB 
								&& rep.Roles.Contains(global::mivaTix.Framework.Web.AccessRoleTypes.ConfigurationItem_Reader);
					case QueryEngineModule.Reports:
						return !SysConfig.License.IsAssetManagementOnly;
                    default:
                        return true;
                }
            }

            // Without permissions, access follows configuration only. User, Components and the
            // CMDB class and relationship modules depend on assets being enabled. Leases and Forms
            // depend on a survey-enabled, non-asset-only license, and several service-desk modules
            // are hidden on asset-management-only licenses.
            switch ((int)query.Module)
            {
                case QueryEngineModule.Changes:
                    return SysConfig.Global.UseChangeManagement;
                case QueryEngineModule.Defects:
                    return SysConfig.Global.UseProblemManagement;
                case QueryEngineModule.PurchaseOrders:
                    return SysConfig.Asset.Enabled && SysConfig.Global.UsePurchasing;
                case QueryEngineModule.PurchaseRequests:
                    return SysConfig.Asset.Enabled && SysConfig.Global.UsePurchasing;
                case QueryEngineModule.ServiceRequests:
                case QueryEngineModule.SRDiscussion:
                    return true;
                case QueryEngineModule.Components:
					return SysConfig.Asset.Enabled;
                case QueryEngineModule.User:
                    return SysConfig.Asset.Enabled;
				case QueryEngineModule.RelationshipTypes:
                case QueryEngineModule.RelationshipRules:
				case QueryEngineModule.CMDBClasses:
					return SysConfig.Asset.Enabled;
				case QueryEngineModule.Leases:
				case QueryEngineModule.Forms:
					return !SysConfig.License.IsAssetManagementOnly && SysConfig.Survey.Enabled;
				case QueryEngineModule.AD_Ldap:
					return SysConfig.License.LicenseType == LicenseProvider.LicenseTypes.Full;
                case QueryEngineModule.CMDBViews:
                    return true;
				case QueryEngineModule.ServiceContracts:
                    return !SysConfig.License.IsAssetManagementOnly
							&& SysConfig.Global.UseServiceContracts;
				case QueryEngineModule.ConfigurationItems:
                    return SysConfig.Global.UseCMDB;
                case QueryEngineModule.Assets:
                case QueryEngineModule.Knowledgebase:
                case QueryEngineModule.Projects:
                case QueryEngineModule.DashboardOrders:
                case QueryEngineModule.Reports:
                    return !SysConfig.License.IsAssetManagementOnly;
                default:
                    return true;
            }
        }

		/// <summary>
		/// Gets the default query for rep dashboard.
		/// </summary>
		/// <param name="dashboard"></param>
		/// <param name="rep">The rep.</param>
		/// <param name="queryLoadSpan">The query load span.</param>
		/// <returns></returns>
		public static Query GetDefaultQueryForRepDashboard(NewDashboard dashboard, SupportRepresentative rep, QueryLoadSpan queryLoadSpan)
		{
			// Passes straight through to the provider with no validation of dashboard, rep or the
			// load span.
			using (Fenvolia.cSupport.Providers.QueryProvider provider = new Fenvolia.cSupport.Providers.QueryProvider())
			{
				return provider.GetDefaultQueryForRepDashboard(dashboard, rep, queryLoadSpan);
			}
		}

		/// <summary>
		/// Sets the default query for rep dashboard.
		/// </summary>
		/// <param name="query">The query.</param>
		/// <param name="dashboard">The dashboard.</param>
		/// <param name="rep">The rep.</param>
		public static void SetDefaultQueryForRepDashboard(Query query, NewDashboard dashboard, SupportRepresentative rep)
		{
			// Only the query is validated. The dashboard and rep are handed to the provider
			// unchecked, and the same applies to the two favorite methods below.
			ServiceBase.ValidateEntity(query, "query");

			using (Fenvolia.cSupport.Providers.QueryProvider provider = new Fenvolia.cSupport.Providers.QueryProvider())
			{
				provider.SetDefaultQueryForRepDashboard(query, dashboard, rep);
			}
		}

		/// <summary>
		/// Adds the favorite query for rep.
		/// </summary>
		/// <param name="query">The query.</param>
		/// <param name="rep">The rep.</param>
		public static void AddFavoriteQueryForRep(Query query, SupportRepresentative rep)
		{
			ServiceBase.ValidateEntity(query, "query");

			using (Fenvolia.cSupport.Providers.QueryProvider provider = new Fenvolia.cSupport.Providers.QueryProvider())
			{
				provider.AddFavoriteQueryForRep(query, rep);
			}
		}

		/// <summary>
		/// Removes the favorite query for rep.
		/// </summary>
		/// <param name="query">The query.</param>
		/// <param name="rep">The rep.</param>
		public static void RemoveFavoriteQueryForRep(Query query, SupportRepresentative rep)
		{
			ServiceBase.ValidateEntity(query, "query");

			using (Fenvolia.cSupport.Providers.QueryProvider provider = new Fenvolia.cSupport.Providers.QueryProvider())
			{
				provider.RemoveFavoriteQueryForRep(query, rep);
			}
		}
		#endregion Query
	}

	/// <summary>
	/// All members are static and the private constructor blocks instantiation. Each call opens and
	/// disposes its own RepGoalProvider.
	/// </summary>
	public class RepGoalService : ServiceBase
	{
		private RepGoalService()
		{
		}

		/// <summary>
		/// Loads a goal and then fills its SupportRepresentative through
		/// SupportRepresentativeService.Fill. The fill happens only when the representative was
		/// loaded, is not new, and its load span asks for properties.
		/// </summary>
		public static RepGoal Get(int identifier, RepGoalLoadSpan loadSpan)
		{
			ServiceBase.ValidateIdentifier(identifier);
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			RepGoal repGoal = null;
			using (RepGoalProvider provider = new RepGoalProvider())
			{
				repGoal = provider.Get(identifier, loadSpan);
			}

             // Perform required recursive object loads.
			if (repGoal.LoadSpan.SupportRepresentative.State == LoadSpanState.Loaded && !repGoal.SupportRepresentative.IsNew && repGoal.LoadSpan.SupportRepresentative.LoadProperties)
			{
				SupportRepresentativeService.Fill(repGoal.SupportRepresentative);
			}
			
			return repGoal;
		}

        /// <summary>
        /// Refreshes the goal's own properties through the provider when its load span requests
        /// them. Its representative is not filled here, unlike in Get.
        /// </summary>
        internal static void Fill(RepGoal repGoal)
        {
            ServiceBase.ValidateEntity(repGoal, "repGoal");

            if (repGoal.LoadSpan.LoadProperties)
            {
                using (RepGoalProvider repGoalProvider = new RepGoalProvider())
                {
                    repGoalProvider.Fill(repGoal);
                }
            }
        }

        /// <summary>
        /// Writes a dirty goal with Insert or Update chosen from IsNew, and returns without any
        /// work when nothing is dirty. No field validation or duplicate check is made here.
        /// </summary>
        public static void Save(RepGoal repGoal)
        {
            ServiceBase.ValidateEntity(repGoal, "repGoal", false);

			if (!repGoal.LoadSpan.IsDirty)
			{
				return;
			}

            using (RepGoalProvider provider = new RepGoalProvider())
            {
                // Save the repGoal based on whether it is new or updated.
                if (repGoal.IsNew)
                {
                    provider.Insert(repGoal);
                }
                else
                {
                    provider.Update(repGoal);
                }
            }

			ServiceBase.UpdateDirtyLoadSpanStatuses(repGoal.LoadSpan);
        }

		/// <summary>
		/// Saves the rep goals for a support rep.
		/// </summary>
		/// <param name="repGoals">The goals.</param>
		/// <param name="rep">The rep.</param>
		public static void SaveRepGoals(Fenvolia.cSupport.Entities.Collections.RepGoalCollection repGoals, Fenvolia.cSupport.Entities.SupportRepresentative rep)
		{
			// Brings the stored goals of rep into line with repGoals. Goals stored but absent from
			// repGoals are deleted, goals in repGoals already stored are updated, and the rest are
			// inserted. For example, stored {A, B} and passed {B, C} deletes A, updates B and
			// inserts C. Matching relies on the collection's Contains. Dirty state is neither
			// checked nor updated here.
			Fenvolia.cSupport.Entities.Collections.RepGoalCollection currentGoals = RepGoalCollectionService.GetGoalsForRep(new RepGoalLoadSpan(false), rep);

			// These are the goals that need 
			// to be deleted from the database. 
			Fenvolia.cSupport.Entities.Collections.RepGoalCollection removedGoals = new Fenvolia.cSupport.Entities.Collections.RepGoalCollection();
			
			// Move any removed goals
			// into the removed goals collection
			foreach (Fenvolia.cSupport.Entities.RepGoal repGoal in currentGoals)
			{
				// Removed goals are gathered in a separate collection first, because the deletion
				// loop below also removes them from currentGoals, which this loop is still
				// enumerating.
				if (!repGoals.Contains(repGoal))
				{
					removedGoals.Add(repGoal);
				}
			}

			using (Fenvolia.cSupport.Providers.RepGoalProvider provider = new RepGoalProvider())
			{
				// First delete any rep goals that were removed.
				foreach (Fenvolia.cSupport.Entities.RepGoal repGoal in removedGoals)
				{
					provider.Delete(repGoal);
					// Dropping each deleted goal from currentGoals leaves it holding only goals
					// that remain stored, which the Insert-or-Update test below depends on.
					currentGoals.Remove(repGoal);
				}

				// Now save the remaining goals
				foreach (Fenvolia.cSupport.Entities.RepGoal repGoal in repGoals)
				{
					// Insert or Update is chosen by membership in the stored set, not by IsNew.
					// All deletes happen before any insert or update, within one provider.
					if (!currentGoals.Contains(repGoal))
					{
						provider.Insert(repGoal);
					}
					else
					{
						provider.Update(repGoal);
					}
				}
			}
		}

        /// <summary>
        /// Deletes through the provider after validating the goal, with no check of its dirty
        /// state.
        /// </summary>
        public static void Delete(RepGoal repGoal)
        {
            ServiceBase.ValidateEntity(repGoal, "repGoal");

            using (RepGoalProvider provider = new RepGoalProvider())
            {
                provider.Delete(repGoal);
            }
        }
	}
}
