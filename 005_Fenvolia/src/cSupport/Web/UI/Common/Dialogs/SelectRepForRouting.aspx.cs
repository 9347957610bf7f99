/*
 * Shows a grid of support reps who are candidates for routing a work item. Page_Load creates the
 * routing service, with the current assignee when one is given, and picks the routing method from
 * the query string. It then fetches candidates by group, location, skill, location and skill, or
 * name. When permissions are on and the current rep holds the work item type's "route by group
 * only" role, the rep's identifier is passed as an extra argument. WorkItem builds an empty entity
 * from workItemType only so RouteByGroupPermission can choose that role. LoadRepsIntoView binds
 * the resulting DataSet under a view key matching the method.
 */
using System;
using Fenvolia.cSupport.Web;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;

using System.Data;
using Fenvolia.Web.UI.WebControls;
using Fenvolia.cSupport.Facade.Services;
using mivaTix.Framework.Web;

namespace Fenvolia.cSupport.Web.UI.Common.Dialogs
{
    /// <summary>
    /// Summary description for SelectRepForRouting.
    /// </summary>
    public class SelectRepForRouting : LicensedPageBase
    {
        /// <summary>
        /// Set only when CurrentAssigneeID is given; it is passed to the routing service
        /// constructor.
        /// </summary>
        private int m_intCurrentAssigneeID;
        private IncidentRoutingService _routingService;
        /// <summary>
        /// Empty entity used only for its type.
        /// </summary>
        private EntityBase _workItem;
        private PermissionRoleTypes _routeByGroupPermission;

        protected FenvoliaDataGrid viewSelectRep;

        /// <summary>
        /// Creates the entity lazily from workItemType. A missing or unknown value leaves it null,
        /// and each later access tries again.
        /// </summary>
        public EntityBase WorkItem
        {
            get
            {
                if (_workItem == null)
                {
                    string type = Page.Request.QueryString["workItemType"];

                    switch (type)
                    {
                        case "incident":
                            _workItem = new Incident();
                            break;
                        case "change":
                            _workItem = new Change();
                            break;
                        case "problem":
                            _workItem = new Problem();
                            break;

                    }
                }
                return _workItem;
            }
        }

        /// <summary>
        /// Recomputed on every read. With a null WorkItem, no branch matches and the field's
        /// current value, initially the enum default, is returned.
        /// </summary>
        public PermissionRoleTypes RouteByGroupPermission
        {
            get
            {
                if (WorkItem is Incident)
                {
                    _routeByGroupPermission = PermissionRoleTypes.Incident_Route_By_Group_Only;
                }
                else if (WorkItem is Problem)
                {
                    _routeByGroupPermission = PermissionRoleTypes.Problem_Route_By_Group_Only;
                }
                else if (WorkItem is Change)
                {
                    _routeByGroupPermission = PermissionRoleTypes.Change_Route_By_Group_Only;
                }
                return _routeByGroupPermission;
            }
        }

        /// <summary>
        /// Has no postback check, so the candidates are fetched and bound again on every request.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            string strRoutingMethod = Request.QueryString[ "RoutingMethod" ];
            string strValue = Request.QueryString[ "Key" ];
            string strSecValue = Request.QueryString[ "SecondaryKey" ];
            Route.RoutingOption routingMethod = Route.RoutingOption.BY_NAME_STANDARD;

            // The assignee is optional. A non-numeric value makes int.Parse throw.
            if( Request.QueryString[ "CurrentAssigneeID" ] == null )
            {
                _routingService = new IncidentRoutingService();
            }
            else
            {
                m_intCurrentAssigneeID = int.Parse( Request.QueryString[ "CurrentAssigneeID" ] );
                _routingService = new IncidentRoutingService( m_intCurrentAssigneeID );
            }

            // Without RoutingMethod the default is by name. The number is cast straight to the
            // enum, so values matching no case reach the default branch.
            if( strRoutingMethod != null )
            {
                routingMethod = (Route.RoutingOption) int.Parse( strRoutingMethod );
            }

            switch( routingMethod )
            {
                case Route.RoutingOption.BY_GROUP_STANDARD:
                    // Every case repeats this test. When it passes, the current rep's identifier
                    // is added to the candidate query.
                    if (SysConfig.Global.PermissionsEnabled && CurrentRepProxyService.IsInRole(RouteByGroupPermission))
                    {
                        LoadRepsIntoView(_routingService.GetRoutingCandidates(IncidentRouteMethod.ByGroup, strValue, null, CurrentRepProxyService.SupportRepresentative.Identifier), "ROUTE_BY_GROUP");
                    }
                    else
                    {
                        LoadRepsIntoView(_routingService.GetRoutingCandidates(IncidentRouteMethod.ByGroup, strValue, null), "ROUTE_BY_GROUP");
                    }
                    break;
                
                case Route.RoutingOption.BY_LOCATION_STANDARD:
                    if (SysConfig.Global.PermissionsEnabled && CurrentRepProxyService.IsInRole(RouteByGroupPermission))
                    {
                        LoadRepsIntoView(_routingService.GetRoutingCandidates(IncidentRouteMethod.ByLocation, strValue, null, CurrentRepProxyService.SupportRepresentative.Identifier), "ROUTE_BY_LOCATION");
                    }
                    else
                    {
                        LoadRepsIntoView(_routingService.GetRoutingCandidates(IncidentRouteMethod.ByLocation, strValue, null), "ROUTE_BY_LOCATION");
                    }
                    break;
                
                case Route.RoutingOption.BY_SKILL_STANDARD:
                    if (SysConfig.Global.PermissionsEnabled && CurrentRepProxyService.IsInRole(RouteByGroupPermission))
                    {
                        LoadRepsIntoView(_routingService.GetRoutingCandidates(IncidentRouteMethod.BySkill, strValue, null, CurrentRepProxyService.SupportRepresentative.Identifier), "ROUTE_BY_SKILL");
                    }
                    else
                    {
                        LoadRepsIntoView(_routingService.GetRoutingCandidates(IncidentRouteMethod.BySkill, strValue, null), "ROUTE_BY_SKILL");
                    }
                    break;

                // The only method that also uses SecondaryKey. It shares the ROUTE_BY_SKILL view
                // with skill routing.
                case Route.RoutingOption.BY_LOCATION_BY_SKILL_STANDARD:
                    if (SysConfig.Global.PermissionsEnabled && CurrentRepProxyService.IsInRole(RouteByGroupPermission))
                    {
                        LoadRepsIntoView(_routingService.GetRoutingCandidates(IncidentRouteMethod.ByLocationBySkill, strValue, strSecValue, CurrentRepProxyService.SupportRepresentative.Identifier), "ROUTE_BY_SKILL");
                    }
                    else
                    {
                        LoadRepsIntoView(_routingService.GetRoutingCandidates(IncidentRouteMethod.ByLocationBySkill, strValue, strSecValue), "ROUTE_BY_SKILL");
                    }
                    break;

                // Name routing ignores both Key and SecondaryKey.
                default:
                    if (SysConfig.Global.PermissionsEnabled && CurrentRepProxyService.IsInRole(RouteByGroupPermission))
                    {
                        LoadRepsIntoView(_routingService.GetRoutingCandidates(IncidentRouteMethod.ByName, null, null, CurrentRepProxyService.SupportRepresentative.Identifier), "ROUTE_BY_NAME");
                    }
                    else
                    {
                        LoadRepsIntoView(_routingService.GetRoutingCandidates(IncidentRouteMethod.ByName, null, null), "ROUTE_BY_NAME");
                    }
                    break;
            }
        }

        //viewName selects the view of the grid: ROUTE_BY_NAME by default, the other routing methods pass their own
        private void LoadRepsIntoView( DataSet repsToLoad,string viewName )
        {
            // Each call replaces the grid's view key and data source before binding.
            viewSelectRep.ViewKey = viewName;
            viewSelectRep.DataSource = repsToLoad;
            viewSelectRep.DataBind();
        }
    }
}
