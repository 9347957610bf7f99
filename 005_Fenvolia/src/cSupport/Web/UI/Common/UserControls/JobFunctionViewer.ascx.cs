/*
 * Edits job functions in a paged grid fed by an ObjectDataSource whose static Select and
 * SelectCount methods call the job-function services. Clicking Add sets a flag and rebinds the
 * grid. During that bind, Selecting passes the flag as a parameter, Selected inserts a blank job
 * function at the top of the returned page, SelectCount adds one to the total, and DataBound puts
 * row 0 into edit mode. RowUpdating validates and saves the row itself, and the data source's
 * Update method does nothing. Delete removes the selected saved rows and rebinds.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Fenvolia.Web.UI.WebControls;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public partial class JobFunctionViewer : System.Web.UI.UserControl
    {
        /// <summary>
        /// Not kept across postbacks; it is true only while the Add click's own DataBind runs.
        /// </summary>
        private bool _addJobFunction;

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void uxGridView_JobFunctions_DataBound(object sender, EventArgs e)
        {
            if (_addJobFunction)
                this.uxGridView_JobFunctions.EditIndex = 0;
        }

        protected void uxObjectDataSource_JobFunctions_Selected(object sender, ObjectDataSourceStatusEventArgs e)
        {
            // The blank entity is added after the service returns, so it sits first on the current
            // page and has no stored counterpart.
            if (this._addJobFunction && e.ReturnValue is JobFunctionCollection)
            {
                JobFunctionCollection collection = (JobFunctionCollection)e.ReturnValue;
                JobFunction jobFunction = new JobFunction();

                collection.Insert(0, jobFunction);
            }
        }

        protected void uxObjectDataSource_JobFunctions_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // The Contains check stops Add from throwing on a duplicate key if the parameter is
            // already present.
            if (!e.InputParameters.Contains("addJobFunction"))
                e.InputParameters.Add("addJobFunction", this._addJobFunction);
        }

        /// <summary>
        /// addJobFunction is unused here and only matches the parameter added in Selecting; the
        /// blank row is inserted in the Selected handler.
        /// </summary>
        public static JobFunctionCollection uxObjectDataSource_JobFunctions_Select(string sortExpression, int maximumRows, int startRowIndex, bool addJobFunction)
        {
            EntityQuery query = new EntityQuery();
            query.EnablePaging = true;
            query.SortExpression = sortExpression;
            query.StartRowIndex = startRowIndex;
            query.MaximumRows = maximumRows;

            JobFunctionLoadSpan loadSpan = new JobFunctionLoadSpan(false);
            loadSpan.Name.Load = true;

            return JobFunctionCollectionService.Get(query, loadSpan);
        }

        public static int uxObjectDataSource_JobFunctions_SelectCount(bool addJobFunction)
        {
            // Counts the inserted blank row so paging stays consistent, for example 20 stored
            // functions report 21.
            return JobFunctionCollectionService.GetCount() + (addJobFunction ? 1 : 0);
        }

        protected void uxGridView_JobFunctions_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            // A null, empty or all-whitespace name cancels the update and shows an alert.
            if (e.NewValues["Name"] == null || e.NewValues["Name"].ToString().Trim().Length == 0)
            {
                e.Cancel = true;
                ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "nameRequired", "alert('A name is required.');", true);
                return;
            }

            JobFunctionLoadSpan loadSpan = new JobFunctionLoadSpan(true);
            int id = int.Parse(e.Keys["Identifier"].ToString());
            JobFunction jobFunction;

            // Identifier 0 is treated as the unsaved blank row, so a new entity is created instead
            // of loaded.
            if (id != 0)
                jobFunction = JobFunctionService.Get(int.Parse(e.Keys["Identifier"].ToString()), loadSpan);
            else
                jobFunction = new JobFunction();

            jobFunction.Name = e.NewValues["Name"].ToString();

            try
            {
                JobFunctionService.Save(jobFunction);
            }
            catch (Fenvolia.Exceptions.DuplicateEntryException duplicateEntryExp)
            {
                // Cancelling keeps the row in edit mode; the name is JavaScript-encoded before it
                // goes into the alert string.
                e.Cancel = true;
                ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "duplicateEntryJS",
                    "alert('A job function with the name \"" + HttpUtility.JavaScriptStringEncode(Convert.ToString(duplicateEntryExp.Parameters.Get("Name"))) + "\" already exists.')", true);
            }
        }

        /// <summary>
        /// The ObjectDataSource still needs an update method to call, but saving already happened
        /// in RowUpdating.
        /// </summary>
        public static void uxObjectDataSource_JobFunctions_Update(int Identifier, string Name)
        {
        }

        protected void uxLinkButton_DeleteJobFunction_Click(object sender, EventArgs e)
        {
            foreach (string value in this.uxGridView_JobFunctions.RowSelector.SelectedValues)
            {
                // Identifier 0 is skipped because it is the unsaved blank row.
                if (int.Parse(value) != 0)
                    JobFunctionService.Delete(new JobFunction(int.Parse(value)));
            }

            // Clears the selection and any open edit, then rebinds so the deleted rows disappear.
            this.uxGridView_JobFunctions.RowSelector.SelectedValues.Clear();
            this.uxGridView_JobFunctions.EditIndex = -1;
            this.uxGridView_JobFunctions.DataBind();
        }

        protected void uxLinkButton_AddJobFunction_Click(object sender, EventArgs e)
        {
            // The flag must be set before DataBind so the Selecting, Selected and DataBound
            // handlers see it in this same request.
            this._addJobFunction = true;
            this.uxGridView_JobFunctions.DataBind();
        }
    }
}
