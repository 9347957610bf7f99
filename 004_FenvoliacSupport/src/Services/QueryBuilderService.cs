/*
 * Static facade that forwards query-builder requests to a QueryBuilderProvider: lists of queryable
 * entities, required fields, captions, custom fields and columns of a view, saving and dropping
 * views, and a preview of the SQL for a Query. Every call opens its own provider and disposes it
 * when the call ends, so no state is kept between calls. The constructor is private, so only the
 * static members are used. RequiredFeatureEnabled is separate from the provider: it turns a
 * numeric string into a RequiredFeatures value and answers from the matching SysConfig setting or
 * license check.
 */
using System;
using System.Data;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Provides services methods for the get the SQL from an incident query.
	/// </summary>
	public class QueryBuilderService : ServiceBase
    {
        #region Constructors

        /// <summary>
        /// Instantiates a new instance of the QueryBuilderService class.
        /// </summary>
        private QueryBuilderService()
        {
        }

        #endregion

        #region Service Methods

		// Query builder - DropDown list of the registered queryable entities
		public static DataTable GetQueryableEntities( bool isAdmin )
		{
			// A new provider is created for this call and released by the using block, even when
			// the provider throws; providers are never shared between calls.
			using( QueryBuilderProvider provider = new QueryBuilderProvider() )
				return provider.GetQueryableEntities( isAdmin );
		}

		// Query builder - Get Required Fields for query view.
		public static DataTable GetRequiredFieldsForView( string viewName )
		{
			// viewName is passed on as given; nothing here checks it for null or empty.
			using( QueryBuilderProvider provider = new QueryBuilderProvider() )
				return provider.GetRequiredFieldsForView( viewName );
		}

		// Query builder - Gets Column Real Name and Captions.
		public static DataTable GetCaptionsForView( string viewName )
		{
			// The returned DataTable comes straight from the provider, with no reshaping in this
			// layer.
			using( QueryBuilderProvider provider = new QueryBuilderProvider() )
				return provider.GetCaptionsForView( viewName );
		}

		// Query builder - Get Custom Fields.
		public static DataTable GetCustomFields( string viewName )
		{
			using( QueryBuilderProvider provider = new QueryBuilderProvider() )
				return provider.GetCustomFields( viewName );
		}

		// Query builder - Create View Administration.
		public static void SaveView( Query query )
		{
			// SaveView returns nothing, so any failure reaches the caller only as an exception,
			// after the provider has been disposed.
			using( QueryBuilderProvider provider = new QueryBuilderProvider() )
				provider.SaveView( query );
		}

		// Query builder - Get SQL Statement .
		public static string GetPreviewSqlStatement( Query query )
		{
			// Only the SQL text is returned; the query is handed over as is.
			using( QueryBuilderProvider provider = new QueryBuilderProvider() )
				return provider.GetPreviewSqlStatement( query );
		}

		// Query builder - Load Fields Tree.
		public static DataTable GetColumnsForCustomViewBuilder( string viewName )
		{
			using( QueryBuilderProvider provider = new QueryBuilderProvider() )
				return provider.GetColumnsForCustomViewBuilder( viewName );
		}

		/// <summary>
		/// Drops the view with the specified viewName.
		/// Throws an exception if the view doesn't exist.
		/// </summary>
		/// <param name="viewName">Name of the view to drop.</param>
		public static void DropView( string viewName )
		{
			// The provider is disposed before an exception from DropView, such as for a view that
			// does not exist, reaches the caller.
			using( QueryBuilderProvider provider = new QueryBuilderProvider() )
				provider.DropView( viewName );
		}

        /// <summary>
        /// Determines whether a required-feature setting is enabled in the system.
        /// </summary>
        /// <param name="requiredFeature">Required-feature setting to look up.</param>
        /// <returns>True/false whether or not the required feature is enabled in the system.</returns>
        public static bool RequiredFeatureEnabled( string requiredFeature )
        {
            // A null or empty setting means no feature is required, so the check passes.
            if( String.IsNullOrEmpty( requiredFeature ) ) return true;
            try
            {
                // int.Parse throws on text that is not an integer, such as "abc", and the catch
                // below turns that into false. The cast itself never fails: an integer with no
                // matching enum member falls through to the default case, which also returns
                // false.
                QueryDefinition.RequiredFeatures features = ( QueryDefinition.RequiredFeatures )int.Parse( requiredFeature );
                switch( features )
                {
                    case QueryDefinition.RequiredFeatures.None:
                        // None demands nothing and is always enabled.
                        return true;
                    case QueryDefinition.RequiredFeatures.StandardLicense:
                        // StandardLicense needs only a license that is not limited to asset
                        // management.
                        return !SysConfig.License.IsAssetManagementOnly;
                    case QueryDefinition.RequiredFeatures.ServiceDeskLicense:
                        // ServiceDeskLicense is met only by the Full license type, not by any
                        // other type.
                        return SysConfig.License.LicenseType == LicenseProvider.LicenseTypes.Full;
                    case QueryDefinition.RequiredFeatures.CMDB:
                        return SysConfig.Global.UseCMDB;
                    case QueryDefinition.RequiredFeatures.ApprovalCycles:
                        // ApprovalCycles, EUD and Acknowledgment each combine two checks: they are
                        // false under an asset-management-only license even when their own setting
                        // is on.
                        return !SysConfig.License.IsAssetManagementOnly && SysConfig.Incident.Approvals.Enabled;
                    case QueryDefinition.RequiredFeatures.Assets:
                        // The remaining cases each return one SysConfig flag as it stands, with no
                        // license check.
                        return SysConfig.Asset.Enabled;
                    case QueryDefinition.RequiredFeatures.Change:
                        return SysConfig.Global.UseChangeManagement;
                    case QueryDefinition.RequiredFeatures.Purchasing:
                        return SysConfig.Global.UsePurchasing;
                    case QueryDefinition.RequiredFeatures.OthersToNotify:
                        return SysConfig.Global.OthersToNotifyEnabled;
                    case QueryDefinition.RequiredFeatures.EUD:
                        return !SysConfig.License.IsAssetManagementOnly && SysConfig.Global.EUDEnabled;
                    case QueryDefinition.RequiredFeatures.ServiceCatalog:
                        return SysConfig.Global.UseServiceCatalogs;
                    case QueryDefinition.RequiredFeatures.Acknowledgment:
                        return !SysConfig.License.IsAssetManagementOnly && SysConfig.Incident.Features.AcknowledgementEnabled;
                    case QueryDefinition.RequiredFeatures.Categories:
                        return SysConfig.Incident.Categories.Enabled;
                    case QueryDefinition.RequiredFeatures.ServiceContract:
                        return SysConfig.Global.UseServiceContracts;
                    case QueryDefinition.RequiredFeatures.ChangeCustomNumber:
                        return SysConfig.Change.CustomNumberEnabled;
                    case QueryDefinition.RequiredFeatures.IncidentShortDescription:
                        return SysConfig.Incident.Features.ShortDescriptionEnabled;
                    case QueryDefinition.RequiredFeatures.IncidentFollowupDate:
                        return SysConfig.Incident.Followup.Enabled;
                    case QueryDefinition.RequiredFeatures.IncidentImpactUrgency:
                        return SysConfig.Incident.Features.MappingEnabled;
                    case QueryDefinition.RequiredFeatures.IncidentCustomNumber:
                        return SysConfig.Incident.Features.CustomNumberEnabled;
                    case QueryDefinition.RequiredFeatures.KnowledgeRating:
                        return SysConfig.Knowledge.UseFeedback;
                    case QueryDefinition.RequiredFeatures.KnowledgeUsefulness:
                        return SysConfig.Knowledge.UseUsefulness;
                    case QueryDefinition.RequiredFeatures.ProblemCustomNumber:
                        return SysConfig.Problem.CustomNumberEnabled;
                    case QueryDefinition.RequiredFeatures.PurchaseCustomNumber:
                        return SysConfig.Purchasing.CustomNumberEnabled;
                    case QueryDefinition.RequiredFeatures.MultiLevelCompanies:
                        return SysConfig.Global.UseMultiLevelCompanies;
                    default:
                        // Numbers that match no case listed above are treated as disabled.
                        return false;
                }
            }
            catch
            {
                // Any exception in the block, including one raised while reading SysConfig, gives
                // false instead of reaching the caller.
                return false;
            }
        }

        #endregion
    }
}
