/*
 * Shows a dialog grid of documents related to one or more keys, chosen by the View query value.
 * For OPEN_ASSET_CUSTOMERS it treats Key as one or more comma-separated customer ids. It gathers
 * each customer's assets into a hand-built table with no repeated asset and binds it under the
 * LOOKUP_ASSET view key. For ASSET_INCIDENTS it loads the incidents of one asset through a proxy
 * service, and FilterResults narrows them by the current rep's roles. After binding, an empty
 * result closes the window with an alert whose text depends on whether FilterResults hid rows,
 * which Page_Load learns from lblFiltered.Visible.
 */
using System;
using System.Text;
using System.Data;
using System.Collections;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Generated;
using global::mivaTix.Framework.Web;

namespace Fenvolia.cSupport.Web.UI.AssetPages.Dialogs
{
    public class ViewRelatedDocuments : LicensedPageBase
    {
        #region ViewNames Structure
        /// <summary>
        /// Values accepted in the View query string; the switch in Page_Load has cases for
        /// OPEN_ASSET_CUSTOMERS and ASSET_INCIDENTS.
        /// </summary>
        public struct ViewNames
        {
            public const string OPEN_ASSET_CUSTOMERS = "OPEN_ASSET_CUSTOMERS";
            public const string ASSET_INCIDENTS = "ASSET_INCIDENTS";
            public const string RELATED_KNOWLEDGE_ENTRIES = "RELATED_KNOWLEDGE_ENTRIES";
            public const string RELATED_CUSTOMER_ENTRIES = "RELATED_CUSTOMER_ENTRIES";
        }
        #endregion

        #region Web Controls and Fields
        protected Fenvolia.cSupport.Web.UI.WebControls.cSupportDataGrid viwRelatedDocuments;
        protected Literal ltlWindowTitle;
        protected Literal ltlDialogTitle;
        /// <summary>
        /// Made visible by FilterResults when role filtering hid or removed rows; Page_Load reads
        /// it to pick which empty-result message to show.
        /// </summary>
        protected Label lblFiltered;
        #endregion

        #region Page Load Event
        private void Page_Load(object sender, EventArgs e)
        {
            string strViewKey = Request.QueryString["View"];
            string strKey = Request.QueryString["Key"];
            string[] assetIds = new string[1];
            string strTitleText = "";
            Int32 intId;
            DataProxyService ds = null;
            DataSet dsDocuments = null;

            // Without a View value the load returns before any data is fetched or bound.
            if (strViewKey == null)
                return;

            // A blank key or "0" also ends the load with nothing bound.
            if (strKey == "" || strKey == "0")
                return;

            // A single numeric key fills both intId and the one-slot assetIds. A key that fails to
            // parse, such as "12,15", is split on commas into {"12","15"} and intId becomes 0. A
            // non-numeric key without a comma leaves assetIds holding one null entry, which the
            // customer loop parses to 0.
            try
            {
                // There should be only one ID.
                intId = Int32.Parse(strKey);
                assetIds[0] = strKey;
                
            }
            catch
            {
                // If this happens, then there are mulitple asset keys to use for
                // lookup to get the assets.  The keys will be seperated by commas.
                if (strKey.Contains(","))
                    assetIds = strKey.Split(',');
                intId = 0;
            }

            try
            {
                switch (strViewKey)
                {
                    case ViewNames.OPEN_ASSET_CUSTOMERS:
                        // To create this view, we need to get the assets for a customer.
                        // We can use a trick here by running a query for each of the customer
                        // ids in our list and merging those results into a single data table,
                        // then we will display that.  This way, we do not introduce any unfamiliar
                        // Entities.
                        AssetLoadSpan loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.AssetLoadSpan(true);
                        // Builds a one-table DataSet of string columns with ID as primary key, so
                        // Rows.Contains can tell when an asset was already added for an earlier
                        // customer.
                        dsDocuments = new DataSet();
                        DataColumn[] primaryKeys = new DataColumn[1];
                        DataTable tbl = dsDocuments.Tables.Add();
                        DataColumn colId = new DataColumn("ID", typeof(String));
                        tbl.Columns.Add(colId);
                        primaryKeys[0] = colId;
                        tbl.Columns.Add("NAME", typeof(String));
                        tbl.Columns.Add("TYPE", typeof(String));
                        tbl.Columns.Add("TAG_NUMBER", typeof(String));
                        tbl.Columns.Add("SERIAL_NUMBER", typeof(String));
                        tbl.Columns.Add("LOCATION", typeof(String));
                        tbl.PrimaryKey = primaryKeys;

                        // Run a query for each customer.
                        foreach (string customerId in assetIds)
                        {
                            Int32 cId;

                            // An id that does not parse is looked up as customer 0 rather than
                            // stopping the loop.
                            try
                            {
                                cId = Int32.Parse(customerId);
                            }
                            catch
                            {
                                cId = 0;
                            }
                            
                            AssetCollection assets = Fenvolia.cSupport.Services.AssetCollectionService.GetAssetsForCustomer(new Customer(cId), loadSpan);
                            foreach (Asset incident in assets)
                            {
                                // Skips an asset already in the table: with Key "12,15", an asset
                                // returned for both customers appears once, keeping the copy from
                                // customer 12.
                                if (!tbl.Rows.Contains(incident.Identifier.ToString()))
                                {
                                    tbl.Rows.Add(new object[] { 
                                    incident.Identifier.ToString(), 
                                    incident.Name,
                                    incident.Type.ToString(),
                                    incident.TagNumber,
                                    incident.SerialNumber,
                                    incident.Location}); // Add new row to result data set.
                                }
                            }
                        }

                        strTitleText = "View Related Assets";
                        viwRelatedDocuments.RowClick = "openAsset_Customer";
                        // The ViewKey handed to the grid differs from the View query value:
                        // LOOKUP_ASSET here, INCIDENTS in the next case.
                        strViewKey = "LOOKUP_ASSET";
                        
                        break;
                    case ViewNames.ASSET_INCIDENTS:
                        // ds is held in the outer variable so the finally block can dispose the
                        // proxy; only this branch assigns it.
                        ds = new IncidentProxyService();
                        dsDocuments = ((IncidentProxyService)ds).GetIncidentsForAsset(intId);

                        // Applies a row filter to the incident table, or clears it, according to
                        // the rep's permissions before the emptiness check below.
                        FilterResults(dsDocuments);

                        strTitleText = "View Incidents";
                        viwRelatedDocuments.RowClick = "openIncident";
                        strViewKey = "INCIDENTS";
                        break;
                    
                }

                // See if grid is empty (i.e. invalid id or no documents to display)
                if (dsDocuments.Tables[0].DefaultView.Count == 0 && !lblFiltered.Visible)
                {
                    // Reached when the view is empty and no filtering was flagged.
                    // DefaultView.Count counts only rows passing any RowFilter set by
                    // FilterResults, so rows all hidden by that filter lead instead to the
                    // permission message below. The script alerts and closes the dialog, yet the
                    // grid below is still bound.
                    Page.ClientScript.RegisterClientScriptBlock(GetType(), "noResultsJS", "<script type=\"text/javascript\" language=\"JavaScript\">alert('No documents found.');self.close();</script>");
                }
                else if (dsDocuments.Tables[0].DefaultView.Count == 0 && lblFiltered.Visible)
                {
                    // All of the documents to display were filtered out.
                    Page.ClientScript.RegisterClientScriptBlock(GetType(), "noResultsJS", "<script type=\"text/javascript\" language=\"JavaScript\">alert('No documents found that your\\npermission level allows you to view.');self.close();</script>");
                }
                
                viwRelatedDocuments.ViewKey = strViewKey;
                viwRelatedDocuments.DataSource = dsDocuments;
                viwRelatedDocuments.DataBind();
                // Dialog heading and window title get the same text.
                ltlDialogTitle.Text = strTitleText;
                ltlWindowTitle.Text = strTitleText;
            }
            finally
            {
                if (ds != null)
                    ds.Dispose();
            }
        }

        /// <summary>
        /// Restricts the incident table to rows the current rep may see. The roles
        /// Incident_View_My_Assigned, _My_Authored, _My_Groups and _My_Location each add clauses
        /// joined by OR into a DataView RowFilter, so a row passes if any clause matches. For rep 7
        /// with the assigned and groups roles in groups 3 and 4, the filter reads "ID_ASSIGNEE = 7
        /// OR ID_GROUP = 3 OR ID_GROUP = 4".
        /// </summary>
        private void FilterResults(DataSet dsDocuments)
        {
            // Turns true once any clause is written, so later clauses get an OR prefix and the
            // final branch knows whether a filter exists.
            bool blnFirst = false;
            StringBuilder sbRowFilter = new StringBuilder();
            ArrayList alGroupIDs = new ArrayList();
            // Stays -1 when the rep has no location row or a null location, which yields the
            // clause "ID_LOCATION = -1".
            Int32 intLocationID = -1;
            
            if( dsDocuments.Tables[0].Rows.Count.Equals(0)) return; // Nothing to filter...

            // Reps allowed to view all incidents keep every row, and lblFiltered is left as it is.
            if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_All)) return; // No restriction applies.

            // Get the groups and location for this rep.
            using(RepProxyService rps = new RepProxyService())
            {
                // Table 0 holds the rep's groups in column ID; the first row of table 1 holds
                // ID_LOCATION.
                DataSet dsGroupsAndLoc = rps.GetRepGroupsAndLocationByID(CurrentRepProxyService.SupportRepresentative.Identifier);

                if(dsGroupsAndLoc.Tables[0].Rows.Count > 0)
                {
                    foreach(DataRow dr in dsGroupsAndLoc.Tables[0].Rows)
                    {
                        alGroupIDs.Add((Int32)dr["ID"]);
                    }
                }
                
                if( dsGroupsAndLoc.Tables[1].Rows.Count > 0  &&		!(dsGroupsAndLoc.Tables[1].Rows[0]["ID_LOCATION"] is DBNull))
                    intLocationID = (Int32)dsGroupsAndLoc.Tables[1].Rows[0]["ID_LOCATION"];
            }

            if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_My_Assigned))
            {
                // Filter by ID_ASSIGNEE = Current User.
                sbRowFilter.Append("ID_ASSIGNEE = ");
                sbRowFilter.Append(CurrentRepProxyService.SupportRepresentative.Identifier);
                blnFirst = true;
            }
            if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_My_Authored))
            {
                // Filter by ID_AUTHOR = Current User.
                if (blnFirst)
                    sbRowFilter.Append(" OR ");
                sbRowFilter.Append("ID_AUTHOR = ");
                sbRowFilter.Append(CurrentRepProxyService.SupportRepresentative.Identifier);
                blnFirst = true;
            }
            // With this role but no groups, no clause is added, so this role alone leaves blnFirst
            // false.
            if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_My_Groups))
            {
                // Filter by each of the rep's group IDs.
                foreach (Int32 intG in alGroupIDs)
                {
                    // Filter by ID_GROUP = ID
                    if (blnFirst)
                        sbRowFilter.Append(" OR ");
                    sbRowFilter.Append("ID_GROUP = ");
                    sbRowFilter.Append(intG);
                    blnFirst = true;
                }
            }
            if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_My_Location))
            {
                // Filter by ID_LOCATION = (Current User Location).
                if (blnFirst)
                    sbRowFilter.Append(" OR ");
                sbRowFilter.Append("ID_LOCATION = ");
                sbRowFilter.Append(intLocationID);
                blnFirst = true;
            }
            if (blnFirst)
            {
                // Set Row filter and update results.
                dsDocuments.Tables[0].DefaultView.RowFilter = sbRowFilter.ToString();

                // The label is shown only if the filter actually hid at least one row.
                if (dsDocuments.Tables[0].DefaultView.Count < dsDocuments.Tables[0].Rows.Count)
                    lblFiltered.Visible = true;
            }
            else
            {
                // Remove all rows from results.
                dsDocuments.Tables[0].Rows.Clear();
                // No granted role produced a clause, so the rows were just cleared; flagging the
                // label makes Page_Load show the permission message.
                lblFiltered.Visible = true;
            }
        }
        #endregion

        #region Web Form Designer generated code
        /// <summary>
        /// InitializeComponent runs before base.OnInit so the Load handler is attached before the
        /// page raises Load.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }
		
        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {    
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
