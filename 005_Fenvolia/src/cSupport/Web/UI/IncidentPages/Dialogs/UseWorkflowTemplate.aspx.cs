/*
 * A dialog page lists the workflow templates a support rep may apply to an incident or a change,
 * and returns the picked one to the browser. On the first request the query string decides the
 * mode: a non-empty txtChangeNumber means change mode, and an empty one means incident mode.
 * GetDataSet builds the template list from the incident template service, or from change templates
 * copied into a DataTable. When categories are enabled, that list is filtered by the rep's group
 * access. Sorting fetches and rebinds the list again. Picking a row fills hidden inputs with the
 * template's assignee, group, status, category, follow-up and text values, then registers a
 * startup call to finishTemplateSelection.
 */
namespace Fenvolia.cSupport.Web.UI.IncidentPages.Dialogs
{
  using System;
  using System.Web.UI.WebControls;
  using System.Data;
  using Fenvolia.cSupport.Data;
  using Fenvolia.cSupport.Data.Proxy;
  using Fenvolia.cSupport.Data.Proxy.Config;
  using Fenvolia.cSupport.Entities;
  using Fenvolia.cSupport.Entities.LoadSpans;
  using Fenvolia.cSupport.Services;
  using Fenvolia.cSupport.Entities.Collections;

  public class UseWorkflowTemplate : LicensedPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlForm frmUseWorkflowTemplate;
		protected System.Web.UI.ScriptManager uxScriptManager;
		protected System.Web.UI.WebControls.DataGrid dgTemplates;
		/// <summary>
		/// These hidden inputs are filled by HandleTemplateSelection before the
		/// finishTemplateSelection startup script is registered, so their values are in the page
		/// that script runs in.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtCategoryID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtAssigneeID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtIssueDescription;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtIssueResolution;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtStatusLabel;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtStatusType;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtStatusIdentifier;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtPriority;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtAutoCloseEnabled;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtAutoRecordTimeWorked;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtTimeWorkedHours;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtTimeWorkedMinutes;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtAssigneeFullName;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtAssigneeGroup;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtAssigneeGroupID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtAssigneeMgr1;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtAssigneeMgr2;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtCategoryCombination;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtFollowupDate;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtIncidentNumber;  
		/// <summary>
		/// GetDataSet and HandleTemplateSelection test this field for emptiness to choose change or
		/// incident mode. As a hidden input it is posted back, so the mode chosen on the first
		/// request still holds during sort and select postbacks.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtChangeNumber;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtCategoriesEnabled;

		protected void Page_Load(object sender, System.EventArgs e)
		{
      // Postbacks skip this block, so the posted mode fields are not overwritten; sort and select
      // handlers do their own binding.
      if(!Page.IsPostBack)
      {
        // IncidentNumber wins: if both parameters are present, ChangeNumber is ignored and the
        // page runs in incident mode.
        if(Request.QueryString["IncidentNumber"] != null)
        {
          txtIncidentNumber.Value = Request.QueryString["IncidentNumber"];
        }
        else if(Request.QueryString["ChangeNumber"] != null)
        {
          txtChangeNumber.Value = Request.QueryString["ChangeNumber"];
        }

        // Send in the categories enabled switch as a hidden field so that the client can
        // check it.
        txtCategoriesEnabled.Value = SysConfig.Incident.Categories.Enabled.ToString();

				// The grid is bound only on the first request here, with the rows GetDataSet has
				// already filtered.
				this.BindDataGrid(this.GetDataSet());  
      }
		}

		#region private void LoadAssigneeFieldValues(int intAssigneeID)

		private void LoadAssigneeFieldValues(int intAssigneeID)
		{
			RepProxyService repService = new RepProxyService();
			DataSet dataSet = null;
			DataRow dataRow = null;

			// The service is disposed even when GetRepDetails throws. The exception still reaches
			// HandleTemplateSelection, whose catch swallows it.
			try
			{
				dataSet = repService.GetRepDetails(intAssigneeID);
			}
			finally
			{
				repService.Dispose();
			} 

			// When the rep has no row, the name and manager fields keep whatever they held before.
			if(dataSet.Tables["REPS"].Rows.Count > 0)
			{
				dataRow = dataSet.Tables["REPS"].Rows[0];

				this.txtAssigneeFullName.Value = dataRow["REP_NAME"].ToString();
				this.txtAssigneeMgr1.Value = dataRow["MGR1_NAME"].ToString();
				this.txtAssigneeMgr2.Value = dataRow["MGR2_NAME"].ToString();

				// LoadGroupFields reads txtAssigneeGroupID as it stands at this point.
				// HandleTemplateSelection sets that field afterwards and calls LoadGroupFields
				// again.
				this.LoadGroupFields();
        dataSet.Dispose();
			}
		}

		#endregion

    #region private void LoadGroupFields()

    private void LoadGroupFields()
    {
      // An empty value or "0" means no group, and the group name field is left untouched. A
      // non-numeric value makes int.Parse throw to the caller.
      if(this.txtAssigneeGroupID.Value != "" && this.txtAssigneeGroupID.Value != "0")
      {
        GroupLoadSpan loadSpan = new GroupLoadSpan(false);
        loadSpan.Name.Load = true;
        Group group = GroupService.Get(int.Parse(txtAssigneeGroupID.Value), loadSpan);
        this.txtAssigneeGroup.Value = group.Name;
      }
    }

    #endregion

		#region private void LoadCategoryFieldValues(int intCategoryID)

		/// <summary>
		/// Joins the category's ancestry entries, in the order the rows come back, with a "*!*"
		/// separator. For example, rows "Hardware", "Printer" and "Jam" give
		/// "Hardware*!*Printer*!*Jam".
		/// </summary>
		private void LoadCategoryFieldValues(int intCategoryID)
		{
			//string array elements should be in order: Grandparent, Parent, Child
			CategoryProxyService catService = new CategoryProxyService();
			DataSet dataSet = null;
			System.Text.StringBuilder result = new System.Text.StringBuilder();
			
			try
			{
				dataSet = catService.GetCategoryAncestory(intCategoryID);
			}
			finally
			{
				catService.Dispose();
			}

			foreach(DataRow row in dataSet.Tables[0].Rows)
			{
				result.Append(row["ENTRY"].ToString() + "*!*");
			}

			// remove the extra "*!*"
			if (result.Length > 0)
			{
				// Removes the three characters of the trailing separator. An empty ancestry skips
				// this step and leaves an empty string.
				result.Remove(result.Length - 3, 3);
			}

			txtCategoryCombination.Value = result.ToString();
		}

		#endregion

		#region private void dgTemplates_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)

		/// <summary>
		/// Toggles the direction carried in the header's sort expression and stores the new
		/// expression back on that header, so the next click reverses it. For example, "NAME ASC"
		/// becomes "NAME DESC", and a bare "NAME" becomes "NAME ASC".
		/// </summary>
		private void dgTemplates_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			string sortExpression = e.SortExpression;

			// Columns without a sort expression raise nothing to sort.
			if(sortExpression.Equals(string.Empty))
			{
				return;
			}

			string[] parts = sortExpression.Split(' ');
			string sortField = parts[0];
			string sortDirection = "ASC";

			if(parts.Length > 1)
			{
				sortDirection = parts[1].ToUpper() == "ASC"?"DESC":"ASC";
			}

			sortExpression = sortField + " " + sortDirection;
			
			this.SortDataGrid(sortExpression);

			// update the sort expression on the column headers
			int index = 0;
			// Any field other than the two listed keeps index 0, so its new expression is written
			// onto the first column.
			switch(sortField)
			{
				case "NAME":
					index = 0;
					break;
				case "AUTO_CLOSE_DISPLAY":
					index = 1;
					break;
			}

			dgTemplates.Columns[index].SortExpression = sortExpression;
		}

		#endregion

    #region private DataSet GetTemplatesByGroupAccess()
    /// <summary>
    /// This method checks the unrestricted data set's underlying templates with the 
    /// assigning rep's group to see if the rep can assign that template, if so, its is
    /// added to the appropriate template DataTable.  Templates without a category are
    /// always added.
    /// </summary>
    /// <param name="unrestrictedDataSet">Templates list data set.</param>
    /// <returns>Templates the rep can assign.</returns>
    private DataSet GetTemplatesByGroupAccess(DataSet unrestrictedDataSet)
    {
      // Clone copies only the schema. ImportRow then copies each allowed row's values into that
      // empty table.
      DataSet result = new DataSet();
      result.Tables.Add(unrestrictedDataSet.Tables[0].Clone());

      foreach(DataRow dataRow in unrestrictedDataSet.Tables[0].Rows)
      {
        int categoryId = 0;
        // For a DBNull value, ToString gives an empty string, so a missing category is treated as
        // no category.
        string id = dataRow["ID_CATEGORY"].ToString();

        //if the row has a category ID, check group access for it.
        if(id != string.Empty)
        {          
          // A category ID that does not parse drops the row: it is neither checked nor added.
          if(int.TryParse(id, out categoryId))
          {                                    
            // The category is loaded with its access groups, including their group type, and its
            // parent before the access check runs.
            CategoryLoadSpan catLoadSpan = new CategoryLoadSpan(true);
            catLoadSpan.GroupsWithAccess.LoadAllProperties();
            catLoadSpan.GroupsWithAccess.GroupType.Load = true;
            catLoadSpan.Parent.LoadAllProperties();
            
            Category category = new Category(categoryId, catLoadSpan);
		
            // A row is kept only when the current rep's groups pass the access check for the
            // category as a support representative.
            if(CategoryService.CanGroupsAccessCategory(category, CurrentRepProxyService.SupportRepresentative.Groups, GroupTypes.SupportRepresentative))
            {
              result.Tables[0].ImportRow(dataRow);
            }            
          }          
        }
        else //don't check group access by category for change workflows
        {
          // Rows with no category are always kept.
          result.Tables[0].ImportRow(dataRow);
        }        
      }

      return result;
    }
    #endregion

    #region private DataSet GetDataSet()	
    /// <summary>
    /// This method will get the incident or change workflow templates.  This method
    /// will also filter by group access, when the categorization feature is turned on.  
    /// </summary>
		private DataSet GetDataSet()
		{
      DataSet unrestrictedDataSet = null;

      //incident workflow, get the standard workflow templates
      if(string.IsNullOrEmpty(txtChangeNumber.Value))
      {
        WorkflowTemplateProxyService templateService = new WorkflowTemplateProxyService();

        try
        {
          unrestrictedDataSet = templateService.GetAllTemplatesForSupportReps();
        }
        finally
        {
          templateService.Dispose();
        }

      }
      //change workflow, get the standard change templates and make a list that
      //can be displayed.
      else
      {
        // Change mode builds a table whose column names match what the grid and the access filter
        // read. AUTO_CLOSE_DISPLAY is never filled for change templates.
        unrestrictedDataSet = new DataSet();
        DataTable table = new DataTable();
        
        //create the schema
        table.Columns.Add("ID");
        table.Columns.Add("NAME");        
        table.Columns.Add("ID_CATEGORY");
        table.Columns.Add("AUTO_CLOSE_DISPLAY");

        FillChangeTemplateTable(table);
        
        unrestrictedDataSet.Tables.Add(table);
      }

      // Group-access filtering runs only when incident categories are enabled. Otherwise every
      // fetched template is listed.
      if (SysConfig.Incident.Categories.Enabled)
      {
        return GetTemplatesByGroupAccess(unrestrictedDataSet);
      }
      else
      {
        return unrestrictedDataSet;
      }
		}
    #endregion

    #region private void FillChangeTemplateTable(DataTable table)	
    private void FillChangeTemplateTable(DataTable table)
    {
      // Only the name and category are loaded, because those are the only template values copied
      // into the row.
      ChangeTemplateLoadSpan loadSpan = new ChangeTemplateLoadSpan(false);
      loadSpan.Name.Load = true;
      loadSpan.Category.Load = true;

      ChangeTemplateCollection templates = ChangeTemplateCollectionService.GetRepWorkflowTemplates(loadSpan);

      foreach(ChangeTemplate template in templates)
      {
        DataRow row = table.NewRow();
        row["NAME"] = template.Name;
        row["ID"] = template.Identifier;
        row["ID_CATEGORY"] = template.Category.Identifier;
        table.Rows.Add(row);
      }
    }
    #endregion
    
    #region private void SortDataGrid(string sortExpression)	
  /// <summary>
    /// Sorts the datagrid using the dataset
    /// </summary>
    /// <param name="sortExpression">Sort field and direction.</param>
		private void SortDataGrid(string sortExpression)
		{
			// The data set is fetched again on every sort, including the access filtering, instead
			// of being kept between requests.
			DataSet ds = GetDataSet();
			if(ds.Tables == null || ds.Tables.Count < 1)
			{
				return;
			}
			
			// The sort is set on the table's DefaultView, which BindDataGrid binds, so the grid
			// shows the sorted order.
			ds.Tables[0].DefaultView.Sort = sortExpression;
			this.BindDataGrid(ds);
		}
		#endregion

    #region private void BindDataGrid(DataSet ds)	
		private void BindDataGrid(DataSet ds)
		{
			// A data set without tables leaves the grid as it was.
			if(ds.Tables == null || ds.Tables.Count < 1)
			{
				return;
			}

			BindDataGrid(ds.Tables[0].DefaultView);
		}
    #endregion

    #region private void BindDataGrid(DataView dv)	
		private void BindDataGrid(DataView dv)
		{
			dgTemplates.DataSource = dv;
			dgTemplates.DataBind();
		}
    #endregion

    #region private void FinishTemplateSelection()
    /// <summary>
    /// A startup script runs after the page markup, so the hidden inputs filled during this request
    /// are already in the page when finishTemplateSelection is called.
    /// </summary>
    private void FinishTemplateSelection()
		{
			//register script in client browser to close the options window and pass back the template choice
			Page.ClientScript.RegisterStartupScript(this.GetType(),   
										 "finishTemplateSelection",   
										 "<script language=\"JavaScript\">finishTemplateSelection()</script>");
		}
		#endregion

    #region private void dgTemplates_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)	
		/// <summary>
		/// Every exception is swallowed. A failed selection, such as a non-numeric CommandArgument,
		/// leaves the dialog open with no script registered.
		/// </summary>
		private void dgTemplates_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			try
			{
				switch(e.CommandName)
				{
					case "SelectTemplate":
						this.HandleTemplateSelection(int.Parse(e.CommandArgument.ToString()));
						break;
				}
			}
			catch
      {
      }
		}
    #endregion
    
    #region private void HandleTemplateSelection(int id)	
		private void HandleTemplateSelection(int id)
		{
      //incident workflow integration is turned off, get the workflow template from the cSupport database.
      if(string.IsNullOrEmpty(txtChangeNumber.Value))
      {
        WorkflowTemplateProxyService templateService = new WorkflowTemplateProxyService();

        try
        {
          // When the service returns null, the method returns early, but the finally block still
          // disposes the service.
          DataSet ds = templateService.GetTemplateByID(id);
          
          if(ds == null) 
          {
            return;
          }

          if(ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
          {
            DataRow row = ds.Tables[0].Rows[0];

            // track category so we can set it after we get status, label, or type wacky combination
            int categoryID = 0;
            int intFollowup = 0;

            txtAssigneeID.Value = row["ID_ASSIGNEE"].ToString();

            try
            {
              // An assignee of 0 skips the rep lookup. A parse or lookup failure also skips
              // setting the group ID and name, because both sit inside this try.
              int intAssigneeID = int.Parse(txtAssigneeID.Value);

              if (intAssigneeID != 0)
              {
                //load all related field values with client-side script so the dekstop client can use it
                this.LoadAssigneeFieldValues(intAssigneeID);
              }
            
              txtAssigneeGroupID.Value = row["ID_ASSIGNEE_GROUP"].ToString();
              this.LoadGroupFields();
            }
            catch 
            {
              //do nothing
            }

            // get the open status and digest its wacky combination
            IncidentStatusLoadSpan isLoadSpan = new IncidentStatusLoadSpan(false);
            isLoadSpan.Label.Load = true;
            isLoadSpan.Type.Load = true;
            // This cast and lookup have no try of their own. If they fail, the selection ends in
            // the caller's catch and no script is registered.
            IncidentStatus tempStatus = IncidentStatusService.Get((int)row["ID_OPEN_STATUS"], isLoadSpan);
            txtStatusLabel.Value = tempStatus.Label;
            txtStatusType.Value = ((int)tempStatus.Type).ToString();
            txtStatusIdentifier.Value = tempStatus.Identifier.ToString();

            txtCategoryID.Value = row["ID_CATEGORY"].ToString();
            try
            {
              // Category fields are filled only for a non-zero ID while categories are enabled. A
              // parse failure resets the ID to 0 and leaves the combination empty.
              categoryID = int.Parse(txtCategoryID.Value);
              
              if(categoryID != 0 && SysConfig.Incident.Categories.Enabled)
              {
                this.LoadCategoryFieldValues(categoryID);
              }
            }
            catch 
            {
              categoryID = 0;
            }

            try
            {
              // A value of 3 gives today's date plus three days, formatted as a short date. Zero,
              // a negative value or a failed cast leaves the follow-up field unchanged.
              intFollowup = (int)row["DAYS_TO_FOLLOWUP"];

              if(intFollowup > 0)
              {
                txtFollowupDate.Value = DateFormatter.FormatDate(System.DateTime.Now.AddDays(intFollowup), Fenvolia.Web.DateFormat.ShortDate);
              }
            }
            catch 
            {
              intFollowup = 0;
            }

            // GetColumnStringValue turns DBNull into an empty string, so null template fields
            // clear the matching inputs.
            txtID.Value = GetColumnStringValue(row, "ID");
            txtIssueDescription.Value = GetColumnStringValue(row, "PROBLEM");
            txtIssueResolution.Value = GetColumnStringValue(row, "RESOLUTION");
            txtPriority.Value = GetColumnStringValue(row, "PRIORITY");
            txtTimeWorkedHours.Value = GetColumnStringValue(row, "TIME_WORKED_HOURS");
            txtTimeWorkedMinutes.Value = GetColumnStringValue(row, "TIME_WORKED_MINUTES");

            FinishTemplateSelection();
          }
        }
        finally
        {
          templateService.Dispose();
        }        

      }
      //change workflow integration is turned off
      else
      {
        //get the standard template provided and fill in the details and send back to client.
        ChangeTemplateLoadSpan loadSpan = new ChangeTemplateLoadSpan(false);
        loadSpan.Category.Load = true;
        ChangeTemplate template = ChangeTemplateService.Get(id, loadSpan);

        txtID.Value = id.ToString();
        txtCategoryID.Value = template.Category.Identifier.ToString();

        FinishTemplateSelection();
      }
    }
    #endregion

    #region private string GetColumnStringValue(DataRow row, string columnName)
    /// <summary>
    /// Returns an empty string for a null row, an empty column name or a DBNull value. Otherwise it
    /// returns the value's string form.
    /// </summary>
    private string GetColumnStringValue(DataRow row, string columnName)
		{			
			if(row == null || columnName == "") 
			{
				return "";
			}

			if(row.IsNull(columnName))
			{
				return "";
			}
			
			return row[columnName].ToString();
		}
		#endregion

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent attaches the grid's item and sort handlers before the base
		/// initialisation runs.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			dgTemplates.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgTemplates_ItemCommand);
			dgTemplates.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgTemplates_SortCommand);
		}
		#endregion
	}
}
