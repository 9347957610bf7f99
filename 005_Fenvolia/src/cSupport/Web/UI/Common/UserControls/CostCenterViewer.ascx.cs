/*
 * Lists cost centers in a paged grid fed by an ObjectDataSource, lets each one be edited with a
 * name and a checkbox list of job functions, and deletes checked rows in bulk. When _addCostCenter
 * is true, the flag goes to the select methods as a parameter, SelectCount adds one to the total,
 * and the Selected handler puts a blank CostCenter at the front of the page. DataBound then opens
 * row 0 for editing, so the new entry appears as the first row in edit mode with identifier 0.
 * RowDataBound fills and checks the edit row's checkboxes, and RowUpdating checks the name, builds
 * the entity from the row and saves it through the service.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public partial class CostCenterViewer : System.Web.UI.UserControl
    {
        #region properties -----------------------------------------------------
        /// <summary>
        /// When true, a blank cost center is put first in the grid and opened for editing. As an
        /// instance field, it does not carry over to the next request by itself.
        /// </summary>
        private bool _addCostCenter;
        #endregion properties --------------------------------------------------

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void uxGridView_CostCenters_DataBound(object sender, EventArgs e)
        {
            if (_addCostCenter)
            {
                // Runs after binding, so the blank row at index 0 is the one rendered in edit
                // mode.
                uxGridView_CostCenters.EditIndex = 0;
            }
        }

        protected void uxGridView_CostCenters_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            //if the row is being edited, we need to load the jobFunctions for the costCenters and set the checkBoxList's
            //selected items
            if (e.Row.RowType == DataControlRowType.DataRow && ((e.Row.RowState & DataControlRowState.Edit) > 0))
            {
                //get the identifier (if this is a new costCenter it will be 0.
                int identifier = (int)(sender as GridView).DataKeys[e.Row.RowIndex]["Identifier"];

                //get the jobFunctionIdentifiers from the key and create a new array for the idenifiers
                string uxCheckBoxList_EditItemTemplateSelectedValues =
                    (sender as GridView).DataKeys[e.Row.RowIndex]["JobFunctionsIdentifiersString"].ToString();
                // The key holds job function ids joined by colons; for example, "4:9" splits into
                // "4" and "9".
                string[] uxCheckBoxList_EditItemTemplateSelectedValuesIds =
                    uxCheckBoxList_EditItemTemplateSelectedValues.Split(":".ToCharArray());

                //get a reference to the checkBoxList in edit mode
                CheckBoxList uxCheckBoxList_EditItemTemplate =
                    (CheckBoxList)e.Row.FindControl("uxCheckBoxList_EditItemTemplate");

                // An empty collection is the default, so a new cost center (identifier 0) binds a
                // checkbox list with no items.
                JobFunctionCollection jobFunctions = new JobFunctionCollection();

                //if this is an existing costCenter load the jobFunctions  for the costCenter
                if (identifier != 0)
                {
                    JobFunctionLoadSpan load = new JobFunctionLoadSpan(false);
                    load.Name.Load = true;

                    jobFunctions =
                        Services.JobFunctionCollectionService.GetAll(load, new Entities.CostCenter(identifier));

                }

                //bind the checkBoxList to the jobFunctions
                uxCheckBoxList_EditItemTemplate.DataSource = jobFunctions;
                // Binding must come before the selection loop, because FindByValue only finds
                // items that exist after binding.
                uxCheckBoxList_EditItemTemplate.DataBind();


                ListItem uxCheckBoxList_EditItemTemplateItem;

                //for each jobFunction identifier (appended to the ID) from the selectedIds array, set the selected checkBox for
                //that item to true

                foreach (string jobFunctionId in uxCheckBoxList_EditItemTemplateSelectedValuesIds)
                {
                    uxCheckBoxList_EditItemTemplateItem =
                        uxCheckBoxList_EditItemTemplate.Items.FindByValue(jobFunctionId);

                    // An id with no matching checkbox is skipped rather than failing.
                    if (uxCheckBoxList_EditItemTemplateItem != null)
                    {
                        uxCheckBoxList_EditItemTemplateItem.Selected = true;
                    }
                }
            }
        }

        protected void uxObjectDataSource_CostCenters_Selected(object sender, ObjectDataSourceStatusEventArgs e)
        {
            // The type check skips the insert when the select returned something other than a
            // CostCenterCollection.
            if (_addCostCenter
                    && e.ReturnValue is CostCenterCollection)
            {
                CostCenterCollection costCenters = (CostCenterCollection)e.ReturnValue;

                CostCenter costCenter = new CostCenter();

                // The blank entity goes at index 0 of the returned page and moves the fetched rows
                // down by one, matching the extra row counted by SelectCount.
                costCenters.Insert(0, costCenter);
            }
        }

        protected void uxObjectDataSource_CostCenters_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // The static Select and SelectCount methods cannot read the instance field, so the
            // flag travels as a data source input parameter. The Contains check stops the same key
            // being added twice.
            if (!e.InputParameters.Contains("addCostCenter"))
            {
                e.InputParameters.Add("addCostCenter", _addCostCenter);
            }
        }

        public static CostCenterCollection uxObjectDataSource_CostCenters_Select(string sortExpression, int maximumRows, int startRowIndex, bool addCostCenter)
        {
            EntityQuery query = new EntityQuery();
            // The paging window and sort expression come from the grid through the
            // ObjectDataSource and are handed to the service unchanged.
            query.EnablePaging = true;

            query.SortExpression = sortExpression;
            query.StartRowIndex = startRowIndex;
            query.MaximumRows = maximumRows;

            CostCenterLoadSpan load = new CostCenterLoadSpan(false);
            load.Name.Load = true;
            load.JobFunctions.Name.Load = true;

            return Services.CostCenterCollectionService.Get(query, load);
        }

        public static int uxObjectDataSource_CostCenters_SelectCount(bool addCostCenter)
        {
            // Example: 12 stored cost centers with addCostCenter true report 13, so the pager
            // counts the blank row at the front.
            return Services.CostCenterCollectionService.GetCount() + (addCostCenter ? 1 : 0);
        }

        protected void uxGridView_CostCenters_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            //make sure we got a valid name, cancel if not
            if (e.NewValues["Name"] == null ||
                    e.NewValues["Name"].ToString().Trim().Length == 0)
            {
                // Both null and whitespace-only names end here. Cancelling keeps the row in edit
                // mode and skips the save, and the alert tells the user why.
                e.Cancel = true;

                ScriptManager.RegisterClientScriptBlock(Page, GetType(), "nameRequired", "alert('A name is required.');", true);
                return;
            }

            CostCenterLoadSpan costCenterLoadSpan = new CostCenterLoadSpan(true);
            costCenterLoadSpan.JobFunctions.Load = true;

            //get the costCenter if it exists, if it doesn't then this is a new costCenter
            int costCenterIdentifier = int.Parse(e.Keys["Identifier"].ToString());
            CostCenter selCostCenter;
            // Identifier 0 marks the blank row at the front, so it becomes a new entity; any other
            // id is reloaded from the service with its job functions.
            if (costCenterIdentifier != 0)
            {
                selCostCenter =
                    Services.CostCenterService.Get(int.Parse(e.Keys["Identifier"].ToString()),
                        costCenterLoadSpan);
            }
            else
            {
                selCostCenter = new CostCenter();
            }

            //set new name
            selCostCenter.Name = e.NewValues["Name"].ToString();

            //initialize jobFunctions
            selCostCenter.JobFunctions = new JobFunctionCollection();

            //get a reference to the checkBoxList
            CheckBoxList uxCheckBoxList_EditItemTemplate =
                (CheckBoxList)(sender as GridView).Rows[e.RowIndex].FindControl("uxCheckBoxList_EditItemTemplate");

            //add any selected jobFunction to the costCenter
            foreach (ListItem item in uxCheckBoxList_EditItemTemplate.Items)
            {
                // The job function list was reset just above, so only checked boxes end up on the
                // cost center, and unchecking a box removes that job function on save.
                if (item.Selected)
                {
                    selCostCenter.JobFunctions.Add(new Entities.JobFunction(int.Parse(item.Value)));
                }
            }

            try
            {
                //save the costCenter (insert or update)
                Services.CostCenterService.Save(selCostCenter);
            }
            catch (Exceptions.DuplicateEntryException exception)
            {
                // A duplicate name cancels the update, which keeps the row in edit mode with the
                // user's input.
                e.Cancel = true;

                // Backslashes are escaped first, so the backslashes added for quotes are not
                // doubled. "<" becomes \x3C, so a name containing "</script>" cannot end the
                // script block. Example: O'Neil becomes O\'Neil.
                string duplicateName = Convert.ToString(exception.Parameters.Get("Name"))
                    .Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"").Replace("<", "\\x3C");

                ScriptManager.RegisterClientScriptBlock(Page, GetType(), "duplicateEntryJS",
                    "alert('A cost center with the name \"" + duplicateName + "\" already exists.')", true);
            }
        }

        public static void uxObjectDataSource_CostCenters_Update(int Identifier, string Name, string JobFunctionsIdentifiersString)
        {
        }

        protected void uxLinkButton_DeleteCostCenter_Click(object sender, EventArgs e)
        {
            //iterate throught he selected values
            foreach (string value in uxGridView_CostCenters.RowSelector.SelectedValues)
            {
                // Each selected value is parsed as an int id and deleted by its own service call,
                // one per row.
                Services.CostCenterService.Delete(new Entities.CostCenter(int.Parse(value)));
            }

            // Clearing stops the deleted ids from staying selected, and the DataBind that follows
            // fetches the current page again.
            uxGridView_CostCenters.RowSelector.SelectedValues.Clear();

            uxGridView_CostCenters.DataBind();
        }
    }
}
