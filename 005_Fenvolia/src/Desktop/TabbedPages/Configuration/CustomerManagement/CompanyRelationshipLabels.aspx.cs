/*
 * Lists the company relationship labels in a grid and lets the user add, edit and delete them. The
 * data source's Selecting handler loads the whole collection and hands it to the static Select
 * method, which only sorts it. The Selected handler then inserts a blank label at the top when the
 * add button asked for one. RowUpdating checks the edited row and saves it through the label
 * service itself. Deletions walk the grid's selected row values one by one and rebind afterwards.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.Web.UI.WebControls;
using Fenvolia.Exceptions;

namespace Fenvolia.Desktop.TabbedPages.Configuration.CustomerManagement
{
    public class CompanyRelationshipLabels : LicensedPageBase
    {
        /// <summary>
        /// Per-request flag that starts false on every page instance. The add click sets it just
        /// before DataBind, and Selected reads it during that same bind, so the blank row appears
        /// only once.
        /// </summary>
        bool _addNewLabel = false;

        protected System.Web.UI.UpdatePanel uxUpdatePanel_relationshipLabels;
        protected System.Web.UI.WebControls.LinkButton uxLinkButton_AddLabel;
        protected System.Web.UI.WebControls.LinkButton uxLinkButton_DeleteLabel;
        protected Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_Labels;
        protected System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_RelationshipLabels;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs before the data source calls its select method. It passes the loaded collection in
        /// under the name "labels", which has to match the parameter name of
        /// uxObjectDataSource_Labels_Select.
        /// </summary>
        public void uxObjectDataSource_Labels_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            CompanyRelationshipLabelCollection labels = CompanyRelationshipLabelCollectionService.Get(new CompanyRelationshipLabelLoadSpan(true), true);

            e.InputParameters.Add("labels", labels);
        }

        /// <summary>
        /// Gets the preloaded collection plus the grid's sort expression. A null or empty
        /// expression returns the labels in the order the service loaded them.
        /// </summary>
        public static CompanyRelationshipLabelCollection uxObjectDataSource_Labels_Select(CompanyRelationshipLabelCollection labels, string sortExpression)
        {
            if (!String.IsNullOrEmpty(sortExpression))
            {
                labels.Sort(sortExpression);
            }

            return labels;
        }

        /// <summary>
        /// The flag must be set before DataBind, because the Selected handler reads it during this
        /// bind.
        /// </summary>
        protected void uxLinkButton_AddLabel_Click(object sender, EventArgs e)
        {
            _addNewLabel = true;

            uxGridView_Labels.DataBind();
        }

        protected void uxLinkButton_Delete_Click(object sender, EventArgs e)
        {
            CompanyRelationshipLabelLoadSpan crlls = new CompanyRelationshipLabelLoadSpan(true);
            CompanyRelationshipLabel label = null;

            int identifier;
            // Each selected value is parsed as an integer identifier, then loaded and deleted. Any
            // failure, such as a non-numeric value or an error from the service, is swallowed so
            // the remaining selections are still handled.
            foreach (string value in uxGridView_Labels.RowSelector.SelectedValues)
            {
                try
                {
                    identifier = Int32.Parse(value);

                    label = CompanyRelationshipLabelService.Get(identifier, crlls);

                    CompanyRelationshipLabelService.Delete(label);
                }
                catch
                { }
            }

            // The selection and the edit row are cleared before the rebind, so rows that were
            // removed are not still marked as selected or open for editing.
            uxGridView_Labels.RowSelector.SelectedValues.Clear();
            uxGridView_Labels.EditIndex = -1;
            uxGridView_Labels.DataBind();
        }

        protected void uxGridView_RelationshipLabels_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            // A missing label or one made only of spaces cancels the update and shows an alert.
            // For example, "  " trims to length 0.
            if ((e.NewValues["Label"] == null) || (e.NewValues["Label"].ToString().Trim().Length == 0))
            {
                e.Cancel = true;
                ScriptManager.RegisterClientScriptBlock(Page, GetType(), "labelRequired", "alert('A label is required.');", true);
                return;
            }

            CompanyRelationshipLabel label;

            int identifier = Int32.Parse(e.Keys["Identifier"].ToString());
            // An identifier of 0 is treated as a new label, so a fresh entity is created instead
            // of being loaded.
            if (identifier != 0)
            {
                label = CompanyRelationshipLabelService.Get(Int32.Parse(e.Keys["Identifier"].ToString()), new CompanyRelationshipLabelLoadSpan(true));
            }
            else
            {
                label = new CompanyRelationshipLabel();
            }

            label.Label = e.NewValues["Label"].ToString().Trim();
            // Position must parse as an integer. Int32.Parse throws otherwise, and that exception
            // is not caught here.
            label.Position = Int32.Parse(e.NewValues["Position"].ToString());
            try
            {
                CompanyRelationshipLabelService.Save(label);
            }
            catch (DuplicateEntryException dee)
            {
                // Cancelling keeps the row in edit mode. The duplicate text escapes backslashes
                // first and then single quotes, so it can sit inside the single-quoted alert
                // string; for example, O'Neil becomes O\'Neil.
                e.Cancel = true;
                string duplicateLabel = Convert.ToString(dee.Parameters.Get("Label")).Replace(@"\", @"\\").Replace("'", @"\'");
                System.Web.UI.ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "duplicateEntryJS", "alert('A relationship label \"" + duplicateLabel + "\" already exists.')", true);
            }
        }

        /// <summary>
        /// Has no body. It gives the data source an update method whose parameters are Identifier,
        /// Position and Label.
        /// </summary>
        public static void uxObjectDataSource_RelationshipLabels_Update(int Identifier, int Position, string Label) { }

        /// <summary>
        /// ReturnValue is the collection that Select returned. With 3 labels loaded, the new label
        /// gets Position 4 and is placed at index 0, and row 0 opens for editing.
        /// </summary>
        protected void uxObjectDataSource_Labels_Selected(object sender, ObjectDataSourceStatusEventArgs e)
        {
            CompanyRelationshipLabelCollection labels = (CompanyRelationshipLabelCollection)e.ReturnValue;
            if (_addNewLabel)
            {
                CompanyRelationshipLabel label = new CompanyRelationshipLabel();
                label.Position = labels.Count + 1;
                labels.Insert(0, label);

                uxGridView_Labels.EditIndex = 0;
            }
        }
    }
}
