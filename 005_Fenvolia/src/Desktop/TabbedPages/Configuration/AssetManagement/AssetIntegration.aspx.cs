/*
 * Code-behind for a page that lists asset integration definitions in a grid and acts on the rows
 * the user selects. The grid's ObjectDataSource gets the definitions from
 * CurrentIntegrationDefinitions through its Selecting handler, and the static Select method sorts
 * them. The link buttons either redirect to the definition editor (create, or copy the first
 * selected row) or loop over the selected IDs to flag or delete each definition. After a flag or
 * delete, the selection is cleared.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

using Fenvolia.Web.UI.WebControls;

namespace Fenvolia.Desktop.TabbedPages.Configuration.AssetManagement
{
    public partial class AssetIntegration : Fenvolia.cSupport.Web.UI.LicensedPageBase
    {
        /// <summary>
        /// Stays null until CurrentIntegrationDefinitions is first read, and then holds that
        /// collection for the rest of this page instance.
        /// </summary>
        public Fenvolia.cSupport.Entities.Collections.AssetRDBIntegrationDefinitionCollection _currentIntegrationDefinitions = null;
        public Fenvolia.cSupport.Entities.Collections.AssetRDBIntegrationDefinitionCollection CurrentIntegrationDefinitions
        {
            get
            {
                //Create AssetRDBIntegrationDefinitionCollection and store in _currentIntegrationDefinitions
                if (_currentIntegrationDefinitions == null)
                {
                    AssetRDBIntegrationDefinitionLoadSpan loadSpan = new AssetRDBIntegrationDefinitionLoadSpan();

                    //Only the label, connection string and active flag are needed in the view.

                    loadSpan.Label.Load = true;
                    loadSpan.ConnectionString.Load = true;
                    loadSpan.Active.Load = true;

                    // Runs only on the first read, so later reads in the same request get the same
                    // collection without another service call.
                    _currentIntegrationDefinitions = AssetRDBIntegrationDefinitionCollectionService.Get(loadSpan);
                }

                return _currentIntegrationDefinitions;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void uxLinkButton_Create_Click(object sender, EventArgs e)
        {
            Response.Redirect ("~/Desktop/TabbedPages/Configuration/AssetManagement/AssetIntegrationDefinition.aspx?menuid=assetIntegration");
        }

        protected void uxLinkButton_Copy_Click(object sender, EventArgs e)
        {
            // Only SelectedValues[0] is passed as copyDefinitionID, so when several rows are
            // selected, the rest are ignored.
            Response.Redirect (string.Format("~/Desktop/TabbedPages/Configuration/AssetManagement/AssetIntegrationDefinition.aspx?menuid=assetIntegration&copyDefinitionID={0}", uxGridView_IntegrationDefinitions.RowSelector.SelectedValues [0]));
        }

        protected void uxLinkButton_Sync_Click(object sender, EventArgs e)
        {
            foreach (string integrationDefinitionId in uxGridView_IntegrationDefinitions.RowSelector.SelectedValues)
            {
                //Mark the integration definition as having a override schedule.

                AssetRDBIntegrationDefinitionLoadSpan loadSpan = new AssetRDBIntegrationDefinitionLoadSpan(false);
                
                // The span is built with false and only OverrideSchedule is turned on, so just
                // that field is fetched before the flag is set and saved.
                loadSpan.OverrideSchedule.Load = true;

                // Selected values are strings, so each is parsed to an int ID, giving one Get and
                // one Save per selected row.
                AssetRDBIntegrationDefinition integrationDefinition = AssetRDBIntegrationDefinitionService.Get(int.Parse(integrationDefinitionId), loadSpan);

                integrationDefinition.OverrideSchedule = true;
                AssetRDBIntegrationDefinitionService.Save(integrationDefinition);
            }

            // Unlike Delete, this handler clears the selection without calling DataBind on the
            // grid.
            uxGridView_IntegrationDefinitions.RowSelector.ClearSelectedRows(uxGridView_IntegrationDefinitions);
        }

        protected void uxLinkButton_Delete_Click(object sender, EventArgs e)
        {
            foreach (string integrationDefinitionId in uxGridView_IntegrationDefinitions.RowSelector.SelectedValues)
            {
                // The entity is built from the ID alone instead of being loaded first, so one
                // Delete call is made per selected ID.
                AssetRDBIntegrationDefinitionService.Delete(new AssetRDBIntegrationDefinition(int.Parse(integrationDefinitionId)));
            }

            uxGridView_IntegrationDefinitions.RowSelector.ClearSelectedRows(uxGridView_IntegrationDefinitions);
            uxGridView_IntegrationDefinitions.DataBind();
        }

        protected void uxObjectDataSource_IntegrationDefinitions_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // The key "integrationDefinitions" must match the name of Select's first parameter so
            // the data source can bind the collection to it.
            e.InputParameters.Add("integrationDefinitions", CurrentIntegrationDefinitions);
        }

        /// <summary>
        /// With a null or empty sortExpression the order is left as it is. Either way the same
        /// collection instance is returned, sorted in place when an expression is given.
        /// </summary>
        public static AssetRDBIntegrationDefinitionCollection Select(AssetRDBIntegrationDefinitionCollection integrationDefinitions, String sortExpression)
        {
            if (sortExpression != null && sortExpression != String.Empty)
            {
                integrationDefinitions.Sort (sortExpression);
            }

            return integrationDefinitions;
        }
    }
}
