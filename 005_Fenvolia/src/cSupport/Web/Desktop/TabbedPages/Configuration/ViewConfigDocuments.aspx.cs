/*
 * Lists one kind of configuration record in a shared grid, picked by the "menuid" query value, and
 * deletes the rows a user selects. On each load, Page_Load matches the menu id against the
 * ViewNames constants and fills the grid's data source, either from a DataSet returned by a proxy
 * service or from an entity collection loaded with a load span. It then sets the grid's row-click
 * script, its view key and the "create" link, and binds. The delete button handler runs after that
 * load on a postback and depends on the grid it bound. It fixes a primary key on the bound table,
 * calls DeleteEntry per selected identifier, which switches on the same menu id, removes deleted
 * rows from the view and rebinds. Errors from deletes reach the user as startup alert scripts
 * registered under one key.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Data.Proxy;

using Fenvolia.cSupport.Web.UI;
using Fenvolia.Web.UI.WebControls;

using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;
using Telerik.Web.UI;

using Fenvolia.cSupport.Services.Exceptions;
using EntityLoadSpans = Fenvolia.cSupport.Entities.LoadSpans;
using EntityLoadSpansGenerated = Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration
{
    
    
    public class ViewConfigDocuments : Fenvolia.cSupport.Web.UI.LicensedPageBase
    {
        /// <summary>
        /// Its NavigateUrl is set in each recognised view to a javascript URL that opens that
        /// view's editor page, and it is then made visible.
        /// </summary>
        protected HyperLink hlCreate;
        protected RadToolTip uxRadToolTip_NoTemplates;
        protected Label uxLabel_NoTemplates;
        /// <summary>
        /// Shown only for the two SLA views.
        /// </summary>
        protected HyperLink hlCopySLA;
        /// <summary>
        /// Shown for end user desktop definitions only when at least one definition exists, and
        /// hidden again after a delete empties the grid.
        /// </summary>
        protected HtmlGenericControl divCopyDefinition;
        protected HtmlAnchor idCopyDefinition;
        /// <summary>
        /// Shown for end user desktop definitions when definitions exist and custom fields are
        /// enabled for at least one module.
        /// </summary>
        protected HtmlGenericControl divManageCustomFields;
        protected HtmlAnchor idManageCustomFields;
        /// <summary>
        /// Made visible only for the support representatives view.
        /// </summary>
        protected PlaceHolder uxPlaceHolder_SupportReps;
        protected HtmlAnchor uxChangePrimaryGroupLink;
        /// <summary>
        /// Shown in the representatives view only when permissions are enabled in the global
        /// configuration.
        /// </summary>
        protected PlaceHolder uxPlaceHolder_RepPermissions;
        protected HtmlAnchor uxChangePermissionsLink;
        protected HtmlAnchor uxExportToExcelLink;
        /// <summary>
        /// Pointed at a client-side delete function in the representatives view; no other view in
        /// this class changes it.
        /// </summary>
        protected HtmlAnchor idDelete;
        /// <summary>
        /// Grid shared by every view: its data source, row-click script, view key and row selector
        /// identifier field are all set per menu id before binding.
        /// </summary>
        protected Fenvolia.cSupport.Web.UI.WebControls.cSupportDataGrid viwConfigDocuments;
        protected Button uxButton_Delete;

        /// <summary>
        /// Each constant is a value of the "menuid" query parameter and selects one list.
        /// AssetScanSets and InventoryScanDefintions hold the same string, so Page_Load's switch
        /// uses one name and DeleteEntry's switch uses the other; a switch cannot list both without
        /// a duplicate case label.
        /// </summary>
        public struct ViewNames
        { 
            public const string IncidentTemplates = "incidentTemplates";
            public const string IncidentServiceLevelAgreements = "incidentServiceLevelAgreements";
            public const string ChangeServiceLevelAgreements = "changeServiceLevelAgreements";
            /// <summary>
            /// The query value for support representatives is "profiles".
            /// </summary>
            public const string Reps = "profiles";
            public const string Locations = "locations";
            
            public const string AssetTypes = "assetTypes";
            public const string AssetScanSets = "inventoryScanDefinitions";
            
            public const string DiagnosisReports = "diagnostics";
            public const string CorrespondenceTemplates = "correspondenceTemplates";
            public const string SupportCenters = "supportCenters";
            public const string EUDDefinitions = "endUserDesktop";
            
            public const string IncidentApprovals = "incidentApprovals";
            public const string ChangeApprovals = "changeApprovals";
            public const string PurchaseApprovals = "purchaseApprovals";
            public const string ChangeTemplates = "changeTemplates";
            public const string PurchaseTemplates = "purchaseTemplates";
            public const string ServiceContractTemplates = "serviceContractTemplates";
            public const string InventoryScanDefintions = "inventoryScanDefinitions";            
            
            public const string ConfigurationItemRelationships = "cmdbRelationships";
            public const string ConfigurationItemTypes = "cmdbTypes";
            public const string ConfigurationItemCustomNotifications = "cmdbCustomNotifications";

            public const string ServiceCatalogs = "serviceCatalogs";
            public const string AssetCustomNotifications = "assetCustomNotifications";
            public const string AlertCustomNotifications = "alertCustomNotifications";

        }
        
        /// <summary>
        /// Has no IsPostBack check, so the grid is reloaded and rebound on every request, postbacks
        /// included; the delete handler relies on this to find a populated data source.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // When there is no "menuid", the method returns before any binding and before
            // Page.Title is set.
            string menuID = Request.QueryString["menuid"];
            string title = "";
            
            if (menuID == null)
                return;

            // Only the DataSet-based views assign a proxy here; the entity-collection views leave
            // it null, so the finally block disposes only what a case created.
            DataProxyService dps = null;
            try
            {
                DataSet ds;                

                // A menu id that matches no case leaves the data source null and the title empty,
                // so nothing is bound below.
                switch(menuID)
                {
                    case ViewNames.IncidentTemplates:

                        dps = new IncidentTemplateProxyService();
                        viwConfigDocuments.DataSource = ((IncidentTemplateProxyService)dps).GetAllTemplates();
                        title = "Incident Templates";
                        viwConfigDocuments.RowClick = "openIncidentTemplate";
                        viwConfigDocuments.ViewKey = "INCIDENT_TEMPLATES";
                        // The javascript URL sends the browser to the editor page with the menu id
                        // in its query string.
                        hlCreate.NavigateUrl = $"javascript:document.location.href = 'IncidentManagement/IncidentTemplates.aspx?menuid={ViewNames.IncidentTemplates}';";
                        hlCreate.Visible = true;
                        break;

                    case ViewNames.IncidentServiceLevelAgreements:
                    case ViewNames.ChangeServiceLevelAgreements:
                        dps = new SLAProxyService();
                        // Both SLA menu ids load the same list and share the same row script and
                        // create link.
                        viwConfigDocuments.DataSource = ((SLAProxyService)dps).GetAllSLAsForDisplay(true);
                        title = "Service Level Agreements (SLAs)";
                        viwConfigDocuments.RowClick = "openSLA";
                        // The view key gets a suffix per enabled feature: with change management
                        // on and incident approvals off it is "SLAS_CHANGE"; with both on it is
                        // "SLAS_CHANGE_APPROVALS"; with both off it is "SLAS".
                        viwConfigDocuments.ViewKey = String.Format("SLAS{0}{1}",  SysConfig.Global.UseChangeManagement ? "_CHANGE" : string.Empty, SysConfig.Incident.Approvals.Enabled ? "_APPROVALS" : string.Empty);
                        // Uses the requested menu id rather than a constant, so the editor
                        // receives whichever of the two SLA ids opened this list.
                        hlCreate.NavigateUrl = $"javascript:document.location.href = 'SLAManagement/ServiceLevelAgreement.aspx?menuid={menuID}';";
                        hlCreate.Visible = true;
                        hlCopySLA.Visible = true;
                        break;                        

                    case ViewNames.SupportCenters:

                        dps = new SupportCenterProxyService();
                        viwConfigDocuments.DataSource = ((SupportCenterProxyService)dps).GetConfigView();
                        title = "Support Centers";
                        viwConfigDocuments.RowClick = "openSupportCenter";
                        viwConfigDocuments.ViewKey = "SUPPORT_CENTERS";
                        hlCreate.NavigateUrl = $"javascript:document.location.href = 'SupportRepresentatives/SupportCenters.aspx?menuid={ViewNames.SupportCenters}';";
                        hlCreate.Visible = true;
                        break;

                    case ViewNames.EUDDefinitions:

                        dps = new ConfigEUDProxyService();
                        // The DataSet is kept in a local because its row count decides below
                        // whether the copy and custom-field links appear.
                        ds = ((ConfigEUDProxyService)dps).GetConfigView();
                        viwConfigDocuments.DataSource = ds;
                        title = "End User Desktop Definitions";
                        viwConfigDocuments.RowClick = "openEUDDefinition";
                        viwConfigDocuments.ViewKey = "EUD_DEFINITIONS";
                        hlCreate.NavigateUrl = $"javascript:document.location.href = 'CustomerManagement/EndUserDesktopNewStyle.aspx?menuid={ViewNames.EUDDefinitions}';";
                        hlCreate.Visible = true;

                        // The row handler is attached only in this view, and before the DataBind
                        // further down, so only end user desktop rows get their edit-link scripts.
                        viwConfigDocuments.ItemDataBound += new DataGridItemEventHandler(this.viwConfigDocuments_ItemDataBound);
                        // Column 1 is made visible only for this view.
                        viwConfigDocuments.Columns[1].Visible = true;
                        // DataKeyField must be set before binding, because
                        // viwConfigDocuments_ItemDataBound reads DataKeys by item index to build
                        // each row's scripts.
                        viwConfigDocuments.DataKeyField = "ID";

                        // Reads the first table of the DataSet, so the proxy result is expected to
                        // contain at least one table.
                        if(ds.Tables[0].Rows.Count > 0)
                        {
                            divCopyDefinition.Visible = true;
                            // The custom-field link appears when incident custom fields are on, or
                            // when problem, change or purchasing is enabled together with its own
                            // custom-field setting.
                            if( (SysConfig.Incident.CustomFields.Enabled) ||
                                (SysConfig.Global.UseProblemManagement && SysConfig.Problem.UseCustomFields) ||
                                (SysConfig.Global.UseChangeManagement && SysConfig.Change.UseCustomFields) ||
                                (SysConfig.Global.UsePurchasing && SysConfig.Purchasing.UseCustomFields))
                            divManageCustomFields.Visible = true;
                        }

                        break;

                    case ViewNames.Locations:

                        dps = new LocationProxyService();
                        viwConfigDocuments.DataSource = ((LocationProxyService)dps).GetLocationConfigView();
                        title = "View Locations";
                        viwConfigDocuments.RowClick = "openLocation";
                        viwConfigDocuments.ViewKey = "LOCATIONS";
                        hlCreate.NavigateUrl = $"javascript:document.location.href = 'SupportRepresentatives/Locations.aspx?menuid={ViewNames.Locations}';";
                        hlCreate.Visible = true;
                        break;

                    case ViewNames.Reps:

                        dps = new RepProxyService();
                        viwConfigDocuments.DataSource = ((RepProxyService)dps).GetRepConfigView();
                        title = "Support Representatives";
                        viwConfigDocuments.RowClick = "openRep";
                        viwConfigDocuments.ViewKey = "REPS";
                        // Representatives are deleted through a client script function rather than
                        // through the server-side delete handler.
                        this.idDelete.HRef = "javascript:deleteSelectedReps();";
                        hlCreate.NavigateUrl = $"javascript:document.location.href = 'SupportRepresentatives/SupportRepresentatives.aspx?menuid={ViewNames.Reps}&source=1';";
                        hlCreate.Visible = true;
                        uxPlaceHolder_SupportReps.Visible = true;
                        uxPlaceHolder_RepPermissions.Visible = SysConfig.Global.PermissionsEnabled;
                        break;

                    case ViewNames.AssetTypes:

                        dps = new AssetTypeProxyService();
                        viwConfigDocuments.DataSource = ((AssetTypeProxyService)dps).GetAllAssetTypesForDisplay();
                        title = "Asset Types";
                        viwConfigDocuments.RowClick = "openAssetType";
                        // Asset-management-only licences get a separate view key.
                        viwConfigDocuments.ViewKey = SysConfig.License.IsAssetManagementOnly ? "ASSET_TYPES_NO_INVENTORY" : "ASSET_TYPES";
                        hlCreate.NavigateUrl = $"javascript:document.location.href = 'AssetManagement/Types.aspx?menuid={ViewNames.AssetTypes}';";
                        hlCreate.Visible = true;
                        break;

                    case ViewNames.AssetScanSets:

                        // The load span marks which properties the collection service loads; here
                        // the five shown as grid columns.
                        var service = new EntityLoadSpans.InventoryScanDefinitionLoadSpan()
                        {
                            Name = { Load = true },
                            ScanType = { Load = true },
                            IsEnabled = { Load = true },
                            ScheduledStartTime = { Load = true },
                            ScheduledDuration = { Load = true }
                        };

                        // Entity collections expose their key under the Identifier property, so
                        // the row selector is told to read that field for its selected
                        // identifiers.
                        RowSelectorColumn.FindColumn(viwConfigDocuments).IdentifierField = nameof(InventoryScanDefinition.Identifier);
                        viwConfigDocuments.DataSource = InventoryScanDefinitionCollectionService.Get(service);

                        title = "Inventory Scan Definitions";
                        viwConfigDocuments.RowClick = "openScanSet";
                        viwConfigDocuments.ViewKey = "INVENTORY_SCAN_DEFINITIONS";
                        hlCreate.NavigateUrl = $"javascript:document.location.href = 'AssetManagement/ScanDefinitions.aspx?menuid={ViewNames.InventoryScanDefintions}';";
                        hlCreate.Visible = true;
                        break;

                    case ViewNames.DiagnosisReports:

                        // A date formatter is set only for diagnosis reports, before the data
                        // source is assigned and bound.
                        viwConfigDocuments.DateFormatter = new Fenvolia.Web.DefaultDateFormatter();
                        dps = new DiagnosisReportsProxyService();
                        viwConfigDocuments.DataSource = ((DiagnosisReportsProxyService)dps).GetDiagnosisReportsConfigView();
                        title = "Diagnosis Reports";
                        viwConfigDocuments.RowClick = "openDiagnosis";
                        viwConfigDocuments.ViewKey = "DIAGNOSIS_REPORTS";
                        hlCreate.NavigateUrl = $"javascript:document.location.href = 'Administration/Diagnostics.aspx?menuid={ViewNames.DiagnosisReports}';";
                        hlCreate.Visible = true;
                        break;

                    case ViewNames.CorrespondenceTemplates:

                        // This view reads through an entity collection service, so no proxy needs
                        // disposing.
                        dps = null;
                        var correspondenceTemplatesLoadSpan = new EntityLoadSpans.CorrespondenceTemplateLoadSpan()
                        {
                            Title = { Load = true },
                            ModifiedDate = { Load = true },
                            ModifiedByRep = { DisplayName = { Load = true } },
                            TemplateActive = { Load = true }
                        };

                        RowSelectorColumn.FindColumn(viwConfigDocuments).IdentifierField = nameof(Fenvolia.cSupport.Entities.CorrespondenceTemplate.Identifier);
                        viwConfigDocuments.DataSource = CorrespondenceTemplateCollectionService.Get(correspondenceTemplatesLoadSpan);

                        title = "Correspondence Templates";
                        viwConfigDocuments.RowClick = "openCorrespondenceTemplate";
                        viwConfigDocuments.ViewKey = "VIEW_CORRESPONDENCE_TEMPLATES";
                        hlCreate.NavigateUrl = $"javascript:document.location.href = 'Notifications/CorrespondenceTemplates.aspx?menuid={ViewNames.CorrespondenceTemplates}';";
                        hlCreate.Visible = true;
                        break;                    

                    // All three approval menu ids show the same approval cycle list; they differ
                    // only in the menu id passed to the editor and to the delete page.
                    case ViewNames.IncidentApprovals:
                    case ViewNames.ChangeApprovals:
                    case ViewNames.PurchaseApprovals:
                        var approvalCyclesLoadSpan = new EntityLoadSpans.ApprovalCycleLoadSpan()
                        {
                            Name = { Load = true },
                            Description = { Load = true },
                            IsAdHoc = { Load = true },
                        };

                        viwConfigDocuments.DataSource = ApprovalCycleCollectionService.Get(approvalCyclesLoadSpan);

                        title = "Approval Cycles";
                        viwConfigDocuments.RowClick = "openApprovalCycle";
                        viwConfigDocuments.ViewKey = "APPROVAL_CYCLES";
                        // Passes the requested menu id through, so the shared approval cycle
                        // editor knows which of the three lists it came from.
                        hlCreate.NavigateUrl = $"javascript:document.location.href = 'ApprovalManagement/ApprovalCycle.aspx?menuid={menuID}';";
                        hlCreate.Visible = true;
                        // Set after the data source is assigned; this only matters for the delete
                        // postback, which reads the selected identifiers.
                        RowSelectorColumn.FindColumn(viwConfigDocuments).IdentifierField = nameof(EntityBase.Identifier);
                        break;

                    case ViewNames.ChangeTemplates:

                        var changeTemplatesLoadSpan = new EntityLoadSpans.ChangeTemplateLoadSpan()
                        {
                            Name = { Load = true },
                            DefaultChangeType = { Type = { Load = true } }
                        };


                        RowSelectorColumn.FindColumn(viwConfigDocuments).IdentifierField = nameof(ChangeTemplate.Identifier);
                        viwConfigDocuments.DataSource = ChangeTemplateCollectionService.Get(changeTemplatesLoadSpan);

                        title = "Change Templates";
                        viwConfigDocuments.RowClick = "openChangeTemplate";
                        viwConfigDocuments.ViewKey = "CHANGE_TEMPLATES";
                        hlCreate.NavigateUrl = $"javascript:document.location.href = 'ChangeManagement/ChangeTemplates.aspx?menuid={ViewNames.ChangeTemplates}';";
                        hlCreate.Visible = true;
                        break;

                    case ViewNames.PurchaseTemplates:

                        var purchaseTemplatesLoadSpan = new EntityLoadSpans.PurchaseTemplateLoadSpan()
                        {
                            Name = { Load = true },
                        };


                        RowSelectorColumn.FindColumn(viwConfigDocuments).IdentifierField = nameof(PurchaseTemplate.Identifier);
                        viwConfigDocuments.DataSource = PurchaseTemplateCollectionService.Get(purchaseTemplatesLoadSpan);

                        title = "Purchase Request Templates";
                        viwConfigDocuments.RowClick = "openPurchaseTemplate";
                        viwConfigDocuments.ViewKey = "PURCHASE_TEMPLATES";
                        hlCreate.NavigateUrl = $"javascript:document.location.href = 'Purchasing/PurchaseTemplates.aspx?menuid={ViewNames.PurchaseTemplates}';";
                        hlCreate.Visible = true;
                        break;

                    case ViewNames.ServiceContractTemplates:

                        var serviceContractTemplatesLoadSpan = new EntityLoadSpans.ServiceContractTemplateLoadSpan()
                        {
                            Name = { Load = true }
                        };
                        
                        RowSelectorColumn.FindColumn(viwConfigDocuments).IdentifierField = nameof(ServiceContractTemplate.Identifier);
                        viwConfigDocuments.DataSource = ServiceContractTemplateCollectionService.Get(serviceContractTemplatesLoadSpan);
                        
                        title = "Service Contract Templates";
                        viwConfigDocuments.RowClick = "openServiceContractTemplate";
                        viwConfigDocuments.ViewKey = "SERVICE_CONTRACT_TEMPLATES";
                        hlCreate.NavigateUrl = $"javascript:document.location.href = 'ServiceContractManagement/ServiceContractTemplate.aspx?menuid={ViewNames.ServiceContractTemplates}';";
                        hlCreate.Visible = true;
                        break;

                    case ViewNames.ServiceCatalogs:

                        var serviceCatalogsLoadSpan = new EntityLoadSpans.ServiceCatalogLoadSpan()
                        {
                            Name = { Load = true },
                            Position = { Load = true }
                        };
                        
                        RowSelectorColumn.FindColumn(viwConfigDocuments).IdentifierField = nameof(ServiceCatalog.Identifier);
                        viwConfigDocuments.DataSource = ServiceCatalogCollectionService.Get(serviceCatalogsLoadSpan);
                        
                        title = "Services";
                        viwConfigDocuments.RowClick = "openServiceCatalog";
                        viwConfigDocuments.ViewKey = "SERVICE_CATALOGS";
                        hlCreate.NavigateUrl = $"javascript:document.location.href = 'ServiceCatalogManagement/ServiceCatalog.aspx?menuid={ViewNames.ServiceCatalogs}';";
                        hlCreate.Visible = true;
                        break;

                    case ViewNames.ConfigurationItemRelationships:

                        var ciRelationshipLoadSpan = new EntityLoadSpans.ConfigurationItemRelationshipLoadSpan()
                        {
                            Label = { Load = true },
                            OppositeLabel = { Load = true },
                        };

                        viwConfigDocuments.DataSource = ConfigurationItemRelationshipCollectionService.Get(ciRelationshipLoadSpan);                        

                        title = "Configuration Item Relationships";
                        viwConfigDocuments.RowClick = "openCiRelationship";
                        viwConfigDocuments.ViewKey = "CI_RELATIONSHIPS";
                        hlCreate.NavigateUrl = $"javascript:document.location.href = 'CMDB/Relationship.aspx?menuid={ViewNames.ConfigurationItemRelationships}';";
                        hlCreate.Visible = true;
                        RowSelectorColumn.FindColumn(viwConfigDocuments).IdentifierField = nameof(ConfigurationItemRelationship.Identifier);
                        break;

                    case ViewNames.ConfigurationItemTypes:

                        var ciTypeLoadSpan = new EntityLoadSpans.ConfigurationItemTypeLoadSpan()
                        {
                            Name = { Load = true }
                        };
                        // The trailing empty statement has no effect.
                        viwConfigDocuments.DataSource = ConfigurationItemTypeCollectionService.Get(ciTypeLoadSpan); ;

                        title = "Configuration Item Types";
                        viwConfigDocuments.RowClick = "openCiType";
                        viwConfigDocuments.ViewKey = "CI_TYPES";
                        hlCreate.NavigateUrl = $"javascript:document.location.href = 'CMDB/CIType.aspx?menuid={ViewNames.ConfigurationItemTypes}';";
                        hlCreate.Visible = true;
                        RowSelectorColumn.FindColumn(viwConfigDocuments).IdentifierField = nameof(ConfigurationItemType.Identifier);
                        break;

                    case ViewNames.ConfigurationItemCustomNotifications:

                        var ciCustomNotificationLoadSpan = new EntityLoadSpans.ConfigurationItemCustomNotificationLoadSpan()
                        {
                            Subject = { Load = true }
                        };
                        viwConfigDocuments.DataSource = ConfigurationItemCustomNotificationCollectionService.Get(ciCustomNotificationLoadSpan);

                        title = "Configuration Item Custom Notifications";
                        viwConfigDocuments.RowClick = "openCiCustomNotification";
                        viwConfigDocuments.ViewKey = "CI_CUSTOM_NOTIFICATIONS";
                        hlCreate.NavigateUrl = $"javascript:document.location.href = 'Notifications/ConfigurationItemCustomNotification.aspx?menuid={ViewNames.ConfigurationItemCustomNotifications}';";
                        hlCreate.Visible = true;
                        RowSelectorColumn.FindColumn(viwConfigDocuments).IdentifierField = nameof(ConfigurationItemCustomNotification.Identifier);
                        break;

                    case ViewNames.AssetCustomNotifications:

                        var assetCustomNotificationLoadSpan = new EntityLoadSpans.AssetCustomNotificationLoadSpan()
                        {
                            Subject = { Load = true }
                        };
                        viwConfigDocuments.DataSource = AssetCustomNotificationCollectionService.Get(assetCustomNotificationLoadSpan);

                        title = "Asset Custom Notifications";
                        viwConfigDocuments.RowClick = "openAssetCustomNotification";
                        viwConfigDocuments.ViewKey = "ASSET_CUSTOM_NOTIFICATIONS";
                        hlCreate.NavigateUrl = $"javascript:document.location.href = 'Notifications/AssetCustomNotification.aspx?menuid={ViewNames.AssetCustomNotifications}';";
                        hlCreate.Visible = true;
                        RowSelectorColumn.FindColumn(viwConfigDocuments).IdentifierField = nameof(AssetCustomNotification.Identifier);
                        break;

                    case ViewNames.AlertCustomNotifications:

                        var alertCustomNotificationLoadSpan = new EntityLoadSpans.AlertCustomNotificationLoadSpan()
                        {
                            Subject = { Load = true }
                        };
                        viwConfigDocuments.DataSource = AlertCustomNotificationCollectionService.Get(alertCustomNotificationLoadSpan);

                        title = "Alert Custom Notifications";
                        viwConfigDocuments.RowClick = "openAlertCustomNotification";
                        viwConfigDocuments.ViewKey = "ALERT_CUSTOM_NOTIFICATIONS";
                        hlCreate.NavigateUrl = $"javascript:document.location.href = 'Notifications/AlertCustomNotification.aspx?menuid={ViewNames.AlertCustomNotifications}';";
                        hlCreate.Visible = true;
                        RowSelectorColumn.FindColumn(viwConfigDocuments).IdentifierField = nameof(AlertCustomNotification.Identifier);
                        break;
                }
            }
            finally
            {
                // Disposes the proxy even when loading or binding configuration throws; the
                // exception still propagates afterwards.
                if (dps != null)
                    dps.Dispose();
            }

            // Skips binding when no case set a data source.
            if(viwConfigDocuments.DataSource != null)
                viwConfigDocuments.DataBind();

            // Set on every request with a menu id, including postbacks; an unrecognised id gives
            // an empty title.
            Page.Title = title;            
        }

        /// <summary>
        /// Runs once per bound row, but only in the end user desktop view, where Page_Load attaches
        /// it. It sets client click scripts on the row's two edit links.
        /// </summary>
        private void viwConfigDocuments_ItemDataBound( object sender, DataGridItemEventArgs e)
        {
            // Header, footer and other non-data rows have no data key and are skipped.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // FindControl returns null when the row template has no control by this ID, so
                // each link is checked before use.
                LinkButton link = (LinkButton)e.Item.FindControl("uxLinkButton_EditBasics");
                if (link != null)
                {
                    // DataKeys is indexed by the item's position and holds the row's "ID" value.
                    // For a key of 12 the script is "openEUDDefinition('12'); return false;", and
                    // the "return false" stops the link button from posting back.
                    link.OnClientClick = string.Format("openEUDDefinition('{0}'); return false;", viwConfigDocuments.DataKeys[e.Item.ItemIndex]);
                }

                LinkButton link2 = (LinkButton)e.Item.FindControl("uxLinkButton_EditUI");
                if (link2 != null)
                {
                    // Same pattern as above, opening the design editor for the same key.
                    link2.OnClientClick = string.Format("openEUDDesign('{0}'); return false;", viwConfigDocuments.DataKeys[e.Item.ItemIndex]);
                }
            }
        }


        /// <summary>
        /// Runs after Page_Load on the same postback, so the grid's data source and its view are
        /// the ones just loaded for this menu id.
        /// </summary>
        protected void uxButton_Delete_Click(object sender, EventArgs e)
        {
            string menuID = Request.QueryString["menuid"];

            // Returns when nothing was loaded, for example with an unknown menu id, or when the
            // list is empty.
            if (viwConfigDocuments.DataSource == null || viwConfigDocuments.DataSourceView.Count <= 0)
                return;

            // Reassigned from each selected identifier in the loop.
            int id = 0;
            // The row selector column reports the identifiers ticked in the grid, read from the
            // field set in Page_Load.
            RowSelectorColumn rsc = RowSelectorColumn.FindColumn(viwConfigDocuments);
            DataView dv = viwConfigDocuments.DataSourceView;
            // Declared outside the loop and not cleared on each pass, so it keeps the last row
            // found until the next successful delete replaces it.
            DataRow dr = null;

            #region Establish the primary key column (HACK)

            // These menu ids are the views loaded from entity collections, whose tables key rows
            // by the Identifier column; every other view comes from a proxy DataSet keyed by "ID".
            // The key must be set before Rows.Find is used below.
            if ((String.Equals(menuID, ViewNames.CorrespondenceTemplates)) ||
                (String.Equals(menuID, ViewNames.IncidentApprovals)) ||
                (String.Equals(menuID, ViewNames.ChangeApprovals)) ||
                (String.Equals(menuID, ViewNames.PurchaseApprovals)) ||
                (String.Equals(menuID, ViewNames.ChangeTemplates)) ||
                (String.Equals(menuID, ViewNames.PurchaseTemplates)) ||
                (String.Equals(menuID, ViewNames.ServiceContractTemplates)) ||
                (String.Equals(menuID, ViewNames.InventoryScanDefintions)) ||
                (String.Equals(menuID, ViewNames.ConfigurationItemRelationships)) ||
                (String.Equals(menuID, ViewNames.ConfigurationItemTypes)) ||
                (String.Equals(menuID, ViewNames.ConfigurationItemCustomNotifications)) ||
                (String.Equals(menuID, ViewNames.AssetCustomNotifications)) ||
                (String.Equals(menuID, ViewNames.ServiceCatalogs)) ||
                (String.Equals(menuID, ViewNames.AlertCustomNotifications)))
            {
                // Rows.Find needs a primary key on the table; without one it throws rather than
                // locating the row.
                dv.Table.PrimaryKey = new DataColumn[] { dv.Table.Columns[nameof(EntityBase.Identifier)] };
            }
            else
            {
                dv.Table.PrimaryKey = new DataColumn[] { dv.Table.Columns["ID"] };
            }

            #endregion

            //hack: since incidents and changes use a single approval editor, we need custom delete functionality for redirect parameters
            if ((String.Equals(menuID, ViewNames.IncidentApprovals)) ||
                (String.Equals(menuID, ViewNames.ChangeApprovals)) ||
                (String.Equals(menuID, ViewNames.PurchaseApprovals)))
            {
                // With any selection, the approval views hand the comma-joined identifiers to a
                // separate delete page. Response.Redirect with true ends the response, so the
                // per-row loop below does not run for them.
                if (rsc.SelectedIdentifiers.Length > 0)
                {
                    // For selected identifiers 3 and 8 in the change approvals view, the target is
                    // "ApprovalManagement/ApprovalCycleDelete.aspx?delete=3,8&menuid=changeApprovals".
                    this.Response.Redirect(String.Format("ApprovalManagement/ApprovalCycleDelete.aspx?delete={0}&menuid={1}",
                                                        String.Join(",", rsc.SelectedIdentifiers), this.Page.Request.QueryString["menuid"]), true);
                }
            }            

            // Each identifier is handled on its own, and an exception from one of them, such as
            // int.Parse failing on a non-numeric value or Find failing, is discarded before the
            // loop moves to the next.
            foreach (string sid in rsc.SelectedIdentifiers)
            {
                try
                {
                    // The SLA views check the default SLAs before deleting, and both views hold
                    // the same SLA list, so either default blocks deletion from either view.
                    if((String.Equals(menuID, ViewNames.IncidentServiceLevelAgreements)) ||
                        (String.Equals(menuID, ViewNames.ChangeServiceLevelAgreements)))
                    {
                        id = int.Parse(sid);
                        // An SLA whose id equals the incident default or the change default is not
                        // deleted; an alert is queued instead, and the loop carries on with the
                        // other selections.
                        if(id == SysConfig.Incident.Features.DefaultSla.Identifier || id == SysConfig.Change.DefaultSla.Identifier)
                        {
                            //workaround to avoid FB1741 with both IncidentServiceLevelAgreements and ChangeServiceLevelAgreements views
                            this.Page.ClientScript.RegisterStartupScript(this.GetType(), "errorJS",
								"<script language=\"JavaScript\">alert('This SLA is currently the default SLA; you must designate another SLA as default prior to deleting it.');</script>");
                        }
                        else 
                        { 
                            // The row is looked up only when DeleteEntry reports success, which
                            // keeps rows whose delete failed visible in the grid.
                            if (this.DeleteEntry(id)) 
                                dr = dv.Table.Rows.Find(id);
                        }
                    }
                    else 
                    { 
                        // Every other view deletes without a pre-check; DeleteEntry itself reports
                        // failures to the user.
                        id = int.Parse(sid);
                        if (this.DeleteEntry(id)) 
                            dr = dv.Table.Rows.Find(id);
                    }

                    // Delete marks the row deleted in the in-memory table, which drops it from the
                    // DataView on the rebind below without reloading from the data source.
                    if (dr != null) 
                        dr.Delete();
                }                
                catch {}
            }

            // Service catalogs are reloaded from the service instead of reusing the edited view,
            // with the same span Page_Load uses.
            if(string.Equals(menuID, ViewNames.ServiceCatalogs))
            {
                var serviceCatalogsLoadSpan = new EntityLoadSpans.ServiceCatalogLoadSpan()
                {
                    Name = { Load = true },
                    Position = { Load = true }
                };
                viwConfigDocuments.DataSource = ServiceCatalogCollectionService.Get(serviceCatalogsLoadSpan);
            }
            else
            {
                // Rebinding the edited DataView shows the list without the rows removed above.
                viwConfigDocuments.DataSource = dv;
            }


            viwConfigDocuments.DataBind();

            // Mirrors Page_Load, which shows the copy link only when definitions exist: once the
            // last definition is deleted, the link is hidden.
            if (String.Equals(menuID, ViewNames.EUDDefinitions) && (viwConfigDocuments.Items.Count == 0))
            { 
               divCopyDefinition.Visible = false; 
            }
            
            // Reloads service catalogs again after the bind and leaves that collection as the
            // grid's data source.
            if (string.Equals(menuID, ViewNames.ServiceCatalogs))
            {
                var serviceCatalogsLoadSpan = new EntityLoadSpans.ServiceCatalogLoadSpan()
                {
                    Name = { Load = true },
                    Position = { Load = true }
                };
                viwConfigDocuments.DataSource = ServiceCatalogCollectionService.Get(serviceCatalogsLoadSpan);
            }
        }

        /// <summary>
        /// Deletes one record by numeric id for the current menu id and returns true on success. It
        /// returns false when there is no menu id or when a delete throws, after queuing a user
        /// alert or writing to trace. Menu ids with no case here, such as the approval ids, fall
        /// through and return true without deleting anything.
        /// </summary>
        private bool DeleteEntry(int id)
        {
            DataProxyService dps = null;
            string menuID = Request.QueryString["menuid"];
            
            if (menuID == null)
                return false;

            try
            {
                // Proxy-backed views delete through their proxy service; entity views pass a new
                // entity built from the id to their static service's Delete.
                switch (menuID)
                {
                    case ViewNames.IncidentTemplates:
                        dps = new IncidentTemplateProxyService();
                        ((IncidentTemplateProxyService)dps).DeleteIncidentTemplate(id);
                        dps = null;
                        break;

                    case ViewNames.IncidentServiceLevelAgreements:
                    case ViewNames.ChangeServiceLevelAgreements:
                        dps = new SLAProxyService();
                        ((SLAProxyService)dps).DeleteSLA(id);
                        dps = null;
                        break;

                    case ViewNames.SupportCenters:
                        dps = new SupportCenterProxyService();
                        ((SupportCenterProxyService)dps).Delete(id);
                        break;

                    case ViewNames.EUDDefinitions:
                        dps = new ConfigEUDProxyService();
                        // The deletion goes through the entity service with an EndUserDesktop
                        // built from the id; the proxy assigned above is not called.
                        EndUserDesktopService.Delete(new EndUserDesktop(id));
                        break;

                    case ViewNames.Locations:
                        dps = new LocationProxyService();
                        ((LocationProxyService)dps).Delete(id);
                        break;

                    case ViewNames.Reps:
                        dps = new RepProxyService();
                        ((RepProxyService)dps).Delete(id);
                        break;

                    case ViewNames.DiagnosisReports:
                        dps = new DiagnosisReportsProxyService();
                        ((DiagnosisReportsProxyService)dps).DeleteDiagnosisReport(id);
                        break;

                    case ViewNames.CorrespondenceTemplates:
                        CorrespondenceTemplateService.Delete(new Fenvolia.cSupport.Entities.CorrespondenceTemplate(id));
                        break;

                    case ViewNames.AssetTypes:
                        dps = new AssetTypeProxyService();
                        ((AssetTypeProxyService)dps).DeleteType(id);
                        break;

                    case ViewNames.ChangeTemplates:
                        ChangeTemplateService.Delete(new ChangeTemplate(id));
                        break;

                    case ViewNames.PurchaseTemplates:
                        PurchaseTemplateService.Delete(new PurchaseTemplate(id));
                        break;

                    case ViewNames.ServiceContractTemplates:
                        ServiceContractTemplateService.Delete(new ServiceContractTemplate(id));
                        break;

                    case ViewNames.ServiceCatalogs:
                        ServiceCatalogService.Delete(new ServiceCatalog(id));
                        break;

                    case ViewNames.InventoryScanDefintions:
                        // Reached through the scan-definition menu value, which the load switch
                        // names AssetScanSets.
                        InventoryScanDefinitionService.Delete(new InventoryScanDefinition(id));
                        break;

                    case ViewNames.ConfigurationItemRelationships:
                        ConfigurationItemRelationshipService.Delete(new ConfigurationItemRelationship(id));
                        break;

                    case ViewNames.ConfigurationItemTypes:
                        ConfigurationItemTypeService.Delete(new ConfigurationItemType(id));
                        break;

                    case ViewNames.ConfigurationItemCustomNotifications:
                        ConfigurationItemCustomNotificationService.Delete(new ConfigurationItemCustomNotification(id));
                        break;

                    case ViewNames.AssetCustomNotifications:
                        AssetCustomNotificationService.Delete(new AssetCustomNotification(id));
                        break;

                    case ViewNames.AlertCustomNotifications:
                        AlertCustomNotificationService.Delete(new AlertCustomNotification(id));
                        break;
                }

            }
            catch (Fenvolia.cSupport.Data.Proxy.ConfigConstraintException ccex)
            {
                // JavaScriptStringEncode escapes quotes and line breaks in the message so it
                // cannot end the alert's string literal early.
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "errorJS",
					"<script language=\"JavaScript\">alert('" + HttpUtility.JavaScriptStringEncode(ccex.Message.ToString()) + "');</script>");
                return false;
            }
            catch (LastCmdbItemException)
            {
                // Only the relationship and type views get a message; for any other view the
                // exception still returns false, but no alert is shown.
                switch (menuID)
                {
                    case ViewNames.ConfigurationItemRelationships:
                        // The final true makes ClientScript add the script tags itself, unlike the
                        // other calls here, which pass complete script blocks.
                        this.Page.ClientScript.RegisterStartupScript(GetType(), "errorJS", "alert('Cannot delete the last configuration item relationship.');", true);
                        break;
                    case ViewNames.ConfigurationItemTypes:
                        this.Page.ClientScript.RegisterStartupScript(GetType(), "errorJS", "alert('Cannot delete the last configuration item type.');", true);
                        break;
                }

                return false;
            }
            catch (Fenvolia.Exceptions.FenvoliaConstraintException)
            {
                // Any other constraint failure gets one generic message, since no detail from the
                // exception is shown.
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "errorJS",
									"<script language=\"JavaScript\">alert('The selected item cannot be deleted because it is being used by another feature in iSupport.');</script>");
                return false;
            }            
            catch (Exception ex)
            {
                // Unexpected errors go only to the page trace, so the user sees the row remain
                // with no alert.
                Trace.Write("Error deleting entry: " + ex.ToString());
                return false;
            }

            // Also reached when the menu id matches no case and nothing was deleted.
            return true;
        }
    }
}
