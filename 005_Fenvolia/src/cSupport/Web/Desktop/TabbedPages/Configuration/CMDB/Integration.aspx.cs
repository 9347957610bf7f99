namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.CMDB
{
    using System;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Entities.Collections;
    using Fenvolia.cSupport.Services;
    using Fenvolia.Web.UI.WebControls;

    /// <summary>
    /// Summary description for Integration.
    /// </summary>
    public partial class Integration : Fenvolia.cSupport.Web.UI.LicensedPageBase
    {
        #region properties
        /// <summary>
        /// The current integration definitions.
        /// </summary>
        public ConfigurationItemIntegrationDefinitionCollection _currentIntegrationDefinitions = null;

        /// <summary>
        /// Loaded on first access and held only for the current request. Each postback reads the
        /// definitions again.
        /// </summary>
        public ConfigurationItemIntegrationDefinitionCollection CurrentIntegrationDefinitions
        {
            get
            {
                if (this._currentIntegrationDefinitions == null)
                {
                    // Only the label, connection string and active flag are requested.
                    ConfigurationItemIntegrationDefinitionLoadSpan loadSpan = new ConfigurationItemIntegrationDefinitionLoadSpan();
                    loadSpan.Label.Load = true;
                    loadSpan.ConnectionString.Load = true;
                    loadSpan.Active.Load = true;

                    this._currentIntegrationDefinitions = ConfigurationItemIntegrationDefinitionCollectionService.Get(loadSpan);
                }

                return this._currentIntegrationDefinitions;
            }
        }
        #endregion
        
        #region handlers
        /// <summary>
        /// Handles the Click event of the uxLinkButton_Create control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void uxLinkButton_Create_Click(object sender, EventArgs e)
        {
            this.Response.Redirect("~/Desktop/TabbedPages/Configuration/CMDB/IntegrationDefinition.aspx?menuid=cmdbIntegration");
        }


        /// <summary>
        /// Handles the Click event of the uxLinkButton_Copy control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void uxLinkButton_Copy_Click(object sender, EventArgs e)
        {
            // Only the first selected row is copied. Its value is passed as copyDefinitionID.
            this.Response.Redirect(string.Format("~/Desktop/TabbedPages/Configuration/CMDB/IntegrationDefinition.aspx?menuid=cmdbIntegration&copyDefinitionID={0}", this.uxGridView_IntegrationDefinitions.RowSelector.SelectedValues[0]));
        }


        /// <summary>
        /// Handles the Click event of the uxLinkButton_Sync control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void uxLinkButton_Sync_Click(object sender, EventArgs e)
        {
            foreach (string id in this.uxGridView_IntegrationDefinitions.RowSelector.SelectedValues)
            {
                // The span starts with nothing flagged and loads only OverrideSchedule, the one
                // property this handler changes.
                ConfigurationItemIntegrationDefinitionLoadSpan loadSpan = new ConfigurationItemIntegrationDefinitionLoadSpan(false);
                loadSpan.OverrideSchedule.Load = true;

                ConfigurationItemIntegrationDefinition definition = ConfigurationItemIntegrationDefinitionService.Get(int.Parse(id), loadSpan);

                // Setting OverrideSchedule and saving is how each selected definition is flagged
                // for synchronisation.
                definition.OverrideSchedule = true;

                ConfigurationItemIntegrationDefinitionService.Save(definition);
            }

            // The selection is cleared so a second click does not re-flag the same rows.
            this.uxGridView_IntegrationDefinitions.RowSelector.ClearSelectedRows(this.uxGridView_IntegrationDefinitions);
        }


        /// <summary>
        /// Handles the Click event of the uxLinkButton_Delete control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void uxLinkButton_Delete_Click(object sender, EventArgs e)
        {
            foreach (string id in this.uxGridView_IntegrationDefinitions.RowSelector.SelectedValues)
            {
                // Each definition is built from its ID alone for the delete. A non-numeric value
                // throws from int.Parse.
                ConfigurationItemIntegrationDefinitionService.Delete(new ConfigurationItemIntegrationDefinition(int.Parse(id)));
            }

            this.uxGridView_IntegrationDefinitions.RowSelector.ClearSelectedRows(this.uxGridView_IntegrationDefinitions);
            // Rebinding raises Selecting again so the deleted rows drop out of the grid.
            this.uxGridView_IntegrationDefinitions.DataBind();
        }
        #endregion
        
        #region object data source methods
        /// <summary>
        /// Handles the Selecting event of the uxObjectDataSource_IntegrationDefinitions control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Web.UI.WebControls.ObjectDataSourceSelectingEventArgs"/> instance containing the event data.</param>
        protected void uxObjectDataSource_IntegrationDefinitions_Selecting(object sender, System.Web.UI.WebControls.ObjectDataSourceSelectingEventArgs e)
        {
            e.InputParameters.Add("integrationDefinitions", this.CurrentIntegrationDefinitions);
        }


        /// <summary>
        /// Selects the specified integration definitions.
        /// </summary>
        /// <param name="integrationDefinitions">The integration definitions.</param>
        /// <param name="sortExpression">The sort expression.</param>
        public static ConfigurationItemIntegrationDefinitionCollection Select(ConfigurationItemIntegrationDefinitionCollection integrationDefinitions, string sortExpression)
        {
            // A null or empty sort expression leaves the order unchanged. Otherwise the collection
            // is sorted in place and returned.
            if (sortExpression != null && sortExpression != string.Empty)
            {
                integrationDefinitions.Sort(sortExpression);
            }

            return integrationDefinitions;
        }
        #endregion
    }
}
