/*
 * Serves a dialog that lists the templates a support rep may apply to an incident, change,
 * purchase request or service contract, and returns the chosen template's data through hidden
 * inputs. Page_Load reads the query string to pick the record kind, adjusts the grid and title,
 * and binds the grid on first load. GetDataSet builds the template table: incident rows come from
 * a proxy and gain a TYPE column, while the other kinds get a table built here with ID, NAME,
 * ID_CATEGORY, AUTO_CLOSE_DISPLAY and TYPE columns. When categories are enabled, that table is
 * filtered by the rep's group access. Sorting fetches the table again and binds a sorted view of
 * it. Selecting a row loads the template, fills the hidden inputs and registers a startup script
 * that calls finishTemplateSelection; the hidden number inputs and the ForServiceContract query
 * value decide the kind on every request.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Web;

namespace Fenvolia.cSupport.Web.UI.IncidentPages.Dialogs
{
    /// <summary>
    /// Page class whose grid, title label and hidden inputs are declared at the end and wired to
    /// their handlers in InitializeComponent.
    /// </summary>
    public class UseTemplate : Fenvolia.cSupport.Web.UI.LicensedPageBase
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            //If this page is loaded because a user has right clicked on Service Contract Template folder
            if (Request.QueryString["ForServiceContract"] != null)
            {
                // Read on every request, postbacks included, because the field is not persisted
                // and both GetDataSet and HandleTemplateSelection branch on it; a value that is
                // not a boolean string makes bool.Parse throw.
                forServiceContract = bool.Parse(Request.QueryString["ForServiceContract"]);
                uxLabel_Title.Text = "Service Contract";
                dgTemplates.Columns[1].Visible = false;//hide the Change types column
                this.Page.Title = "Dialog - Use Service Contract Template";
            }

            //If page is not posted back
            if (!this.Page.IsPostBack)
            {
                //If this page is loaded because a user has right clicked the Incident folder
                if (Request.QueryString["IncidentNumber"] != null)
                {
                    // The hidden input keeps the number across postbacks; GetDataSet and
                    // HandleTemplateSelection treat empty change and purchase numbers with no
                    // service contract flag as the incident case.
                    txtIncidentNumber.Value = Request.QueryString["IncidentNumber"];
                    dgTemplates.Columns[2].Visible = false; //hide the Type column
                }
                //If this page is loaded because a user has right clicked on a change folder
                else if (Request.QueryString["ChangeNumber"] != null)
                {
                    // A non-empty change number steers later requests to change templates, as long
                    // as no purchase number or service contract flag is present.
                    txtChangeNumber.Value = Request.QueryString["ChangeNumber"];
                    uxLabel_Title.Text = "Change";
                    dgTemplates.Columns[1].Visible = false;//hide the Change types column
                    this.Page.Title = "Dialog - Use Change Template";
                }
                //If this page is loaded because a user has right clicked a Purchase folder
                else if (Request.QueryString["PurchaseNumber"] != null)
                {
                    // A non-empty purchase number steers later requests to purchase templates
                    // unless the service contract flag is set.
                    txtPurchaseNumber.Value = Request.QueryString["PurchaseNumber"];
                    uxLabel_Title.Text = "Purchase Request";
                    dgTemplates.Columns[1].Visible = false;//hide the Change types column
                    this.Page.Title = "Dialog - Use Purchase Request Template";
                }

                //Store whether or not categories are enabled in a hidden control for use throughout the page
                txtCategoriesEnabled.Value = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Incident.Categories.Enabled.ToString();

                //Now bind the list of templates
                BindDataGrid( this.GetDataSet() );
            }
        }

        #region Data Helpers

        /// <summary>
        /// Copies the assignee's name and both manager names from the first REPS row into hidden
        /// inputs, then resolves the group name from whatever txtAssigneeGroupID holds at that
        /// moment. With no rows, the inputs keep their previous values. HandleTemplateSelection
        /// calls it only for a non-zero assignee ID.
        /// </summary>
        private void LoadAssigneeFieldValues(int intAssigneeID)
        {
            //Retrieve the results
            DataSet ds = null;
            DataRow row = null;

            //Create the proxy service
            using (RepProxyService repProxy = new RepProxyService())
            {
                // The proxy is disposed once this call returns; only the returned DataSet is used
                // afterwards.
                ds = repProxy.GetRepDetails(intAssigneeID);
            }

            //Verify there is data..
            if (ds.Tables["REPS"].Rows.Count > 0)
            {
                row = ds.Tables["REPS"].Rows[0];

                this.txtAssigneeFullName.Value = row["REP_NAME"].ToString();
                this.txtAssigneeMgr1.Value = row["MGR1_NAME"].ToString();
                this.txtAssigneeMgr2.Value = row["MGR2_NAME"].ToString();

                LoadGroupFields();

                //Dispose of the dataset..
                ds.Dispose();
            }
        }

        /// <summary>
        /// Resolves the group name for the ID in txtAssigneeGroupID, loading only the name and the
        /// group type. An empty value or "0" means no group and leaves txtAssigneeGroup unchanged;
        /// a non-numeric ID makes int.Parse throw, which the caller's try block catches.
        /// </summary>
        private void LoadGroupFields()
        {
            if (this.txtAssigneeGroupID.Value != "" && this.txtAssigneeGroupID.Value != "0")
            {
                GroupLoadSpan groupLoad = new GroupLoadSpan(false);
                groupLoad.Name.Load = true;
                groupLoad.GroupType.Load = true;
                this.txtAssigneeGroup.Value = GroupService.Get(int.Parse(this.txtAssigneeGroupID.Value), groupLoad).Name;
            }
        }

        /// <summary>
        /// Joins the ENTRY value of every ancestry row, in row order, into one string with "*!*"
        /// between entries and stores it in txtCategoryCombination. With no rows the stored value
        /// is an empty string.
        /// </summary>
        private void LoadCategoryFieldValues(int intCategoryID)
        {
            //Retrieve the ancestory
            DataSet ds = null;
            StringBuilder txt = new StringBuilder();

            //Create the proxy service
            using (CategoryProxyService ProxyService = new CategoryProxyService())
            {
                ds = ProxyService.GetCategoryAncestory(intCategoryID);
            }

            //Build our category links..
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // Every entry gets a trailing delimiter that is cut off after the loop, e.g. rows
                // "Hardware" and "Printers" build "Hardware*!*Printers*!*", trimmed to
                // "Hardware*!*Printers".
                txt.Append(row["ENTRY"].ToString() + "*!*");
            }

            //Trim off the trailing delimiter
            if (txt.Length > 0) txt.Remove(txt.Length - 3, 3);

            //Update the hidden variable..
            txtCategoryCombination.Value = txt.ToString();
        }

        #endregion

        /// <summary>
        /// Flips the direction carried in the column's sort expression and binds the grid sorted
        /// that way. The new expression is then stored back on the column, so the next sort event
        /// for that column carries it and flips it again.
        /// </summary>
        private void dgTemplates_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            string strSort = e.SortExpression;

            // An empty expression leaves the grid as it is.
            if (strSort.Equals(string.Empty)) { return; }

            string[] strSortPieces = strSort.Split(' ');
            string strField = strSortPieces[0];
            string direction = "ASC";
            if (strSortPieces.Length > 1)
            {
                // Only an explicit ASC becomes DESC, and DESC or any other word becomes ASC. E.g.
                // "NAME ASC" gives "NAME DESC", "NAME DESC" gives "NAME ASC", and a bare "NAME"
                // keeps the default ASC.
                direction =(strSortPieces[1].ToUpper() == "ASC") ? ("DESC") : ("ASC");
            }

            strSort = strField + " " + direction;

            SortDataGrid(strSort);

            // Update the column's sort direction..
            int index = 0;
            // Maps the sorted field to its grid column; an unmatched field leaves index at 0, so
            // the first column receives the expression.
            switch (strField)
            {
                case "NAME":
                    index = 0;
                    break;
                case "AUTO_CLOSE_DISPLAY":
                    index = 1;
                    break;
                case "TYPE":
                    index = 2;
                    break;
            }

            dgTemplates.Columns[index].SortExpression = strSort;
        }

        /// <summary>
        /// Returns a new DataSet holding only those rows of the first table that the current rep's
        /// groups may use. Rows with an empty ID_CATEGORY are kept. A row whose category parses as
        /// an integer is kept only when CategoryService.CanGroupsAccessCategory allows the rep's
        /// support representative groups. A row whose category is non-empty but not numeric is
        /// dropped.
        /// </summary>
        private DataSet GetTemplatesByGroupAccess(DataSet unrestrictedDataSet)
        {
            //Copy over the templates that support reps have access to
            DataSet ResultSet = new DataSet();

            // Clone copies only the schema, so the result starts empty with the same columns as
            // the source.
            ResultSet.Tables.Add(unrestrictedDataSet.Tables[0].Clone());

            foreach (DataRow templateRow in unrestrictedDataSet.Tables[0].Rows)
            {
                int idCategory = 0;
                string templateIdCategory = templateRow["ID_CATEGORY"].ToString();

                //If there is a category assigned to the template
                if (templateIdCategory != string.Empty)
                {
                    if (int.TryParse(templateIdCategory, out idCategory))
                    {
                        //Define the load span for the category which contains information on what groups have access
                        CategoryLoadSpan categorySpan = new CategoryLoadSpan(true);
                        // Loads the category's group access list with group types, and its parent,
                        // as input for the access check.
                        categorySpan.GroupsWithAccess.LoadAllProperties();
                        categorySpan.GroupsWithAccess.GroupType.Load = true;
                        categorySpan.Parent.LoadAllProperties();

                        //Check if this rep's groups can access this category
                        if (CategoryService.CanGroupsAccessCategory(
                            new Category(idCategory, categorySpan),
                            CurrentRepProxyService.SupportRepresentative.Groups,
                            GroupTypes.SupportRepresentative))
                        {
                            // ImportRow copies the row into the result table, since a row
                            // belonging to the source table cannot be added to another table
                            // directly.
                            ResultSet.Tables[0].ImportRow(templateRow);
                        }
                    }
                }
                else
                {
                    ResultSet.Tables[0].ImportRow(templateRow);
                }

            }
            return ResultSet;
        }

        /// <summary>
        /// Chooses the template source from the hidden record numbers and the service contract
        /// flag, checked in this order. Incident applies when there is no change number, no
        /// purchase number and no flag. Change applies when a change number is set without a
        /// purchase number or flag, purchase when a purchase number is set without the flag, and
        /// service contract whenever the flag is set.
        /// </summary>
        private DataSet GetDataSet()
        {
            DataSet ds = null;

            //Get template list
            if (string.IsNullOrEmpty(this.txtChangeNumber.Value) && string.IsNullOrEmpty(this.txtPurchaseNumber.Value) && !forServiceContract)
            {
                //Incident templates
                //Create the proxy service
                using (IncidentTemplateProxyService templateProxy = new IncidentTemplateProxyService())
                {
                    //Retrieve the results
                    ds = templateProxy.GetAllTemplatesForSupportReps();
                    // Adds an empty TYPE column so the incident table has the same TYPE column the
                    // other branches build.
                    ds.Tables[0].Columns.Add("TYPE");
                }
            }
            else if (string.IsNullOrEmpty(this.txtPurchaseNumber.Value) && !forServiceContract)
            {
                // Change templates
                ds = new DataSet();

                // Columns added by name alone are string columns; this layout mirrors the incident
                // table so filtering, sorting and binding work the same for any kind.
                DataTable dt = new DataTable();
                dt.Columns.Add("ID");
                dt.Columns.Add("NAME");
                dt.Columns.Add("ID_CATEGORY");
                dt.Columns.Add("AUTO_CLOSE_DISPLAY");		// unused, but dataset structure is same as incidents
                dt.Columns.Add("TYPE");

                // Rows are limited to the change type named in the ChangeType query value.
                this.FillChangeTemplateTable(dt);
                ds.Tables.Add(dt);
            }
            else if (!forServiceContract)
            {
                //Purchase templates
                ds = new DataSet();

                DataTable dt = new DataTable();
                dt.Columns.Add("ID");
                dt.Columns.Add("NAME");
                dt.Columns.Add("ID_CATEGORY");
                dt.Columns.Add("AUTO_CLOSE_DISPLAY");		// unused, but dataset structure is same as incidents
                dt.Columns.Add("TYPE");

                this.FillPurchaseTemplateTable(dt);
                ds.Tables.Add(dt);
            }
            else
            {
                //Service Contract templates
                ds = new DataSet();

                DataTable dt = new DataTable();
                dt.Columns.Add("ID");
                dt.Columns.Add("NAME");
                dt.Columns.Add("ID_CATEGORY");
                dt.Columns.Add("AUTO_CLOSE_DISPLAY");		// unused, but dataset structure is same as incidents
                dt.Columns.Add("TYPE");
                this.FillServiceContractTemplateTable(dt);
                ds.Tables.Add(dt);
            }

            //Filter the list if categories are enabled
            if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Incident.Categories.Enabled)
            {
                // The filter reads ID_CATEGORY, which purchase and service contract rows leave
                // empty, so those rows always pass it.
                return GetTemplatesByGroupAccess(ds);
            }
            else
            {
                return ds;
            }
        }

        /// <summary>
        /// Adds one row per change template returned for the rep and the requested change type,
        /// loading only name, category and default change type. TYPE holds that default change
        /// type's Type as text, and AUTO_CLOSE_DISPLAY stays empty.
        /// </summary>
        private void FillChangeTemplateTable(DataTable table)
        {
            ChangeTemplateLoadSpan templateSpan = new ChangeTemplateLoadSpan(false);
            templateSpan.Name.Load = true;
            templateSpan.Category.Load = true;
            templateSpan.DefaultChangeType.Type.Load = true;

            //Determine change type
            ChangeType changeType = ChangeType.None;
            // Any other value, including a missing one, stays ChangeType.None.
            switch (Request.QueryString["ChangeType"])
            {
                case "Emergency": changeType = ChangeType.Emergency; break;
                case "Normal": changeType = ChangeType.Normal; break;
                case "Standard": changeType = ChangeType.Standard; break;
                default:
                    break;
            }

            ChangeTemplateCollection collection = ChangeTemplateCollectionService.GetRepTemplates(templateSpan, changeType);
            foreach (ChangeTemplate template in collection)
            {
                DataRow row = table.NewRow();
                row["NAME"] = template.Name;
                row["ID"] = template.Identifier;
                // The category is loaded by the span, so its Identifier is available here for the
                // access filter.
                row["ID_CATEGORY"] = template.Category.Identifier;
                row["TYPE"] = template.DefaultChangeType.Type.ToString();
                table.Rows.Add(row);
            }
        }

        /// <summary>
        /// Adds one row per purchase template for the rep with only NAME and ID set; the other
        /// columns stay DBNull, which the category filter treats as having no category.
        /// </summary>
        private void FillPurchaseTemplateTable(DataTable table)
        {
            PurchaseTemplateLoadSpan templateSpan = new PurchaseTemplateLoadSpan(false);
            templateSpan.Name.Load = true;

            PurchaseTemplateCollection collection = PurchaseTemplateCollectionService.GetRepTemplates(templateSpan);
            foreach (PurchaseTemplate template in collection)
            {
                DataRow row = table.NewRow();
                row["NAME"] = template.Name;
                row["ID"] = template.Identifier;
                table.Rows.Add(row);
            }
        }

        /// <summary>
        /// Adds rows for service contract templates whose AvailableToReps equals 1, requested
        /// sorted by Name, loading only name and contract type. TYPE takes the template's contract
        /// type.
        /// </summary>
        private void FillServiceContractTemplateTable(DataTable table)
        {
            ServiceContractTemplateLoadSpan templateSpan = new ServiceContractTemplateLoadSpan(false);
            templateSpan.Name.Load = true;
            templateSpan.ContractType.Load = true;

            EntityQuery templateQuery = new EntityQuery();
            templateQuery.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("AvailableToReps", EntityQuery.SearchFilterCondition.Is, 1));
            templateQuery.SortExpression = "Name";
            ServiceContractTemplateCollection collection = ServiceContractTemplateCollectionService.Get(templateQuery, templateSpan);
            foreach (ServiceContractTemplate template in collection)
            {
                DataRow row = table.NewRow();
                row["NAME"] = template.Name;
                row["ID"] = template.Identifier;
                row["TYPE"] = template.ContractType;
                table.Rows.Add(row);
            }
        }


        /// <summary>
        /// Wraps the data a datagrid requires in a dataview so it can be sorted
        /// </summary>
        /// <param name="sortExpression"></param>
        private void SortDataGrid(string sortExpression)
        {
            //Retrieve the data..
            DataSet ds = this.GetDataSet();

            // A DataSet with no tables leaves the grid unbound.
            if (ds.Tables == null || ds.Tables.Count < 1) return;

            //The tables wrapper is irrelevant at this point..
            ds.Tables[0].DefaultView.Sort = sortExpression;

            //Now bind..
            BindDataGrid(ds);
        }



        /// <summary>
        /// Binds the first table's default view, so any sort set on it by SortDataGrid applies.
        /// </summary>
        private void BindDataGrid(DataSet ds)
        {
            if (ds.Tables == null || ds.Tables.Count < 1) return;

            BindDataGrid(ds.Tables[0].DefaultView);
        }

        /// <summary>
        /// Both the initial load and every sort end here, binding the view as given.
        /// </summary>
        private void BindDataGrid(DataView dv)
        {
            //Bind the datasource
            this.dgTemplates.DataSource = dv;
            this.dgTemplates.DataBind();
        }

        /// <summary>
        /// Registers a startup script that calls the client-side finishTemplateSelection when the
        /// page renders, after the hidden inputs have been filled. The fixed key means the script
        /// is registered at most once per response.
        /// </summary>
        private void FinishTemplateSelection()
        {
            this.Page.ClientScript.RegisterStartupScript(this.GetType(),
                                           "finishTemplateSelection",
                                           "<script language=\"JavaScript\">finishTemplateSelection()</script>");
        }

        /// <summary>
        /// Handles the grid's row commands; only SelectTemplate acts, using CommandArgument as the
        /// template ID. Any exception, including one from a non-numeric argument, is caught here,
        /// so that response registers no finish script.
        /// </summary>
        private void dgTemplates_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            try
            {
                //Take action based on the commandname..
                switch (e.CommandName)
                {
                    case "SelectTemplate":
                        //Retrieve template info & apply to the incident form.
                        this.HandleTemplateSelection((int.Parse(e.CommandArgument.ToString())));
                        break;
                }
            }
            catch { }
        }

        /// <summary>
        /// Picks the kind with the same checks, in the same order, as GetDataSet. Incident
        /// templates fill the assignee, status, category, follow-up and text inputs. Change
        /// templates set the ID and category ID, and purchase and service contract templates set
        /// only the ID. Only a path that reaches FinishTemplateSelection ends the dialog.
        /// </summary>
        private void HandleTemplateSelection(int id)
        {
            //Create the proxy service
            if (string.IsNullOrEmpty(this.txtChangeNumber.Value) && string.IsNullOrEmpty(this.txtPurchaseNumber.Value) && !forServiceContract)
            {
                using (IncidentTemplateProxyService templateProxy = new IncidentTemplateProxyService())
                {
                    //Retrieve the results
                    DataSet ds = templateProxy.GetTemplateByID(id);
                    // A null result ends the selection without the finish script.
                    if (ds == null) return;

                    //Verify there is data..
                    if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        DataRow row = ds.Tables[0].Rows[0];
                        int intCategoryID = 0;
                        int intFollowUpDays = 0;

                        //Handle the assignee information..
                        this.txtAssigneeID.Value = row["ID_ASSIGNEE"].ToString();

                        int intAssigneeID;
                        try
                        {
                            // A failure parsing the assignee ID or loading assignee or group data
                            // is caught, leaving those inputs as they were while status and later
                            // fields still load.
                            intAssigneeID = int.Parse(this.txtAssigneeID.Value);
                            if (intAssigneeID != 0)
                                LoadAssigneeFieldValues(intAssigneeID);

                            // The group ID input is set after LoadAssigneeFieldValues runs, so the
                            // group name is resolved again here from the template's own group ID.
                            this.txtAssigneeGroupID.Value = row["ID_ASSIGNEE_GROUP"].ToString();
                            LoadGroupFields();
                        }
                        catch
                        { }

                        //Handle the status information..
                        IncidentStatusLoadSpan statusLoad = new IncidentStatusLoadSpan(false);
                        statusLoad.Label.Load = true;
                        statusLoad.Type.Load = true;

                        IncidentStatus closedStatus;
                        // A DBNull or a value of another type in AUTO_CLOSE or the status ID
                        // columns makes the cast throw, which dgTemplates_ItemCommand catches.
                        bool autoClose = (bool)row["AUTO_CLOSE"];

                        // Auto-closing templates report the status from ID_CLOSED_STATUS; others
                        // report the status from ID_OPEN_STATUS, both through the same variable.
                        if (autoClose)
                        {
                            closedStatus = IncidentStatusService.Get((int)row["ID_CLOSED_STATUS"], statusLoad);
                        }
                        else
                        {
                            closedStatus = IncidentStatusService.Get((int)row["ID_OPEN_STATUS"], statusLoad);
                        }

                        this.txtAutoCloseEnabled.Value = autoClose.ToString();
                        this.txtStatusLabel.Value = closedStatus.Label;
                        // The status type is sent as its integer value rather than its name.
                        this.txtStatusType.Value = ((int)(closedStatus.Type)).ToString();
                        this.txtStatusIdentifier.Value = closedStatus.Identifier.ToString();
                        this.txtAutoRecordTimeWorked.Value = row["AUTO_RECORD_TIME"].ToString();

                        //Handle the category id
                        this.txtCategoryID.Value = row["ID_CATEGORY"].ToString();
                        try
                        {
                            // The category path is loaded only for a non-zero category when
                            // categories are enabled. A parse or load failure resets intCategoryID
                            // to 0, while txtCategoryID keeps the raw value.
                            intCategoryID = int.Parse(this.txtCategoryID.Value);
                            if (intCategoryID != 0
                                && Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Incident.Categories.Enabled)
                                LoadCategoryFieldValues(intCategoryID);
                        }
                        catch
                        {
                            intCategoryID = 0;
                        }

                        //Handle the follow-up date
                        try
                        {
                            intFollowUpDays = (int)row["DAYS_TO_FOLLOWUP"];
                            // Only a positive day count sets the follow-up date, e.g. 3 gives
                            // today plus three days in short date form. Zero, negative or
                            // unreadable values leave txtFollowupDate unchanged.
                            if (intFollowUpDays > 0)
                                this.txtFollowupDate.Value = DateFormatter.FormatDate(System.DateTime.Now.AddDays(intFollowUpDays), DateFormat.ShortDate);
                        }
                        catch
                        {
                            intFollowUpDays = 0;
                        }

                        //Shuffle the remaining data to the controls..
                        this.txtID.Value = row["ID"].ToString();
                        this.txtIssueDescription.Value = row["PROBLEM"].ToString();
                        this.txtIssueResolution.Value = row["RESOLUTION"].ToString();
                        this.txtPriority.Value = row["PRIORITY"].ToString();
                        this.txtTimeWorkedHours.Value = row["TIME_WORKED_HOURS"].ToString();
                        this.txtTimeWorkedMinutes.Value = row["TIME_WORKED_MINUTES"].ToString();

                        //Exit the popup & send back the requested data..
                        FinishTemplateSelection();
                    }
                }
            }
            else if (string.IsNullOrEmpty(this.txtPurchaseNumber.Value) && !forServiceContract)
            {
                //Retrieve the change template from the database as entity object
                ChangeTemplateLoadSpan templateSpan = new ChangeTemplateLoadSpan(false);
                // Only the category is loaded, because the ID and category ID are all that this
                // branch returns.
                templateSpan.Category.Load = true;
                ChangeTemplate template = Fenvolia.cSupport.Services.ChangeTemplateService.Get(id, templateSpan);

                //Shuffle the data to controls
                this.txtID.Value = id.ToString();
                this.txtCategoryID.Value = template.Category.Identifier.ToString();

                //Exit the popup & send back the requested data..
                FinishTemplateSelection();
            }
            else
            {
                // Just set the ID
                this.txtID.Value = id.ToString();
                // Purchase and service contract selections return only the template ID.
                FinishTemplateSelection();
            }
        }

        #region Web Form Designer generated code

        /// <summary>
        /// The handlers are wired before base.OnInit runs, so they are attached before the grid can
        /// raise its item and sort events.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dgTemplates.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgTemplates_ItemCommand);
            this.dgTemplates.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgTemplates_SortCommand);
        }
        #endregion

        #region Private Variables

        /// <summary>
        /// The hidden inputs carry the selected template's values to client script and keep the
        /// record numbers across postbacks.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlForm frmUseTemplate;
        protected System.Web.UI.ScriptManager uxScriptManager;
        protected System.Web.UI.WebControls.Label uxLabel_Title;
        protected System.Web.UI.WebControls.DataGrid dgTemplates;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtID, txtCategoryID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtAssigneeID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtIssueDescription;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtIssueResolution;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtStatusLabel, txtStatusType, txtStatusIdentifier;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtPriority, txtAutoCloseEnabled;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtAutoRecordTimeWorked, txtTimeWorkedHours, txtTimeWorkedMinutes;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtAssigneeFullName, txtAssigneeGroup, txtAssigneeGroupID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtAssigneeMgr1, txtAssigneeMgr2, txtCategoryCombination;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtFollowupDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtIncidentNumber;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtChangeNumber;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtPurchaseNumber;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtCategoriesEnabled;
        /// <summary>
        /// Not kept in view state; Page_Load sets it from the query string on each request, and it
        /// stays false when that value is absent.
        /// </summary>
        private bool forServiceContract = false;

        #endregion
    }
}
