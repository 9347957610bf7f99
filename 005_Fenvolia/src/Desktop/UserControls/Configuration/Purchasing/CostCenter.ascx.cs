/*
 * Backs a user control for creating, editing and deleting one cost center and choosing which job
 * functions belong to it. The `ID` query-string value picks the record. `CurrentCostCenter` loads
 * it lazily once per request, so a postback fetches it again rather than reusing the copy from the
 * first render. On the first render, `Page_Load` fills the name box and the job-function checklist
 * from that entity. The submit handler copies the form back onto it and saves. Every exit path
 * redirects to the cost-centers list page, except a duplicate-name save, which stays on the page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.Desktop.UserControls.Configuration.Purchasing
{
    public partial class CostCenterPage : System.Web.UI.UserControl
    {
        /// <summary>
        /// Cached value of the `ID` query-string parameter; it stays 0 until `Identifier` has been
        /// read with an `ID` present.
        /// </summary>
        private int identifier;
        private CostCenter _currentCostCenter;

        #region Properties

        public int Identifier
        {
            get
            {
                // Parses only while the cached value is 0, so an `ID` of "0" is parsed again on
                // each read; a non-numeric `ID` makes `int.Parse` throw a `FormatException`.
                if (identifier == 0 && Request.QueryString["ID"] != null)
                {
                    identifier = int.Parse(Request.QueryString["ID"]);
                }

                return identifier;
            }
        }

        /// <summary>
        /// Loaded at most once per request; a new request starts with a null field and runs the
        /// load again.
        /// </summary>
        private CostCenter CurrentCostCenter
        {
            get
            {
                if (_currentCostCenter == null)
                {
                    try
                    {
                        CostCenterLoadSpan loadSpan = new CostCenterLoadSpan(true);
                        // Asks the load span to include the names of the cost center's job
                        // functions, which `LoadJobFunctions` uses to tick the matching
                        // checkboxes.
                        loadSpan.JobFunctions.Name.Load = true;

                        // Any identifier of 0 or less, including a missing `ID`, yields an unsaved
                        // entity with identifier 0, and `IsNew` then drives the create-mode layout
                        // in `Page_Load`.
                        if (Identifier > 0)
                        {
                            _currentCostCenter = CostCenterService.Get(Identifier, loadSpan);
                        }
                        else
                        {
                            _currentCostCenter = new CostCenter(0, loadSpan);
                        }
                    }
                    catch (Exception exception)
                    {
                        // A failed load is published with the postback flag and, when present, the
                        // requested identifier.
                        Exceptions.FenvoliaException fenvoliaException = new Exceptions.FenvoliaException("Unable to get the specified Cost Center", exception);

                        fenvoliaException.AdditionalInformation.Add("IsPostBack", Page.IsPostBack.ToString());

                        if (Request.QueryString["ID"] != null)
                        {
                            fenvoliaException.AdditionalInformation.Add("Cost Center Identifier", this.Identifier.ToString());
                        }

                        Exceptions.ExceptionManager.Publish(fenvoliaException);

                        // Passing true ends the response after redirecting, so the null field
                        // below is never returned to a caller on this path.
                        Response.Redirect("~/ErrorPages/CustomError.aspx?Error=EntryNotFound", true);
                    }
                }

                return _currentCostCenter;
            }

            set
            {
                _currentCostCenter = value;
            }
        }

        #endregion //Properties

        #region Events

        #region Init

        /// <summary>
        /// Raises the <see cref="E:Initialization"/> event.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected override void OnInit(EventArgs e)
        {
            // The stylesheet link is injected into the page head, so a head without
            // `runat="server"` fails fast here.
            if (Page.Header == null)
            {
                throw new Exception("The head tag of the page must have runat=\"server\"");
            }

            LiteralControl litControl = new LiteralControl(
                                        string.Format("{1}<link href=\"{0}\"  rel=\"stylesheet\" type=\"text/css\"/>", 
                                        ResolveUrl("CostCenter.ascx.css"), 
                                        Environment.NewLine));

            // Inserting at index 0 puts this link ahead of the other head content.
            Page.Header.Controls.AddAt(0, litControl);

            base.OnInit(e);
        }
        #endregion //Init

        #region Load

        protected void Page_Load(object sender, EventArgs e)
        {
            // Registering under a fixed key keeps the script include to one per page even if the
            // control appears twice.
            if (!Page.ClientScript.IsClientScriptIncludeRegistered("CostCenterJavascript"))
            {
                Page.ClientScript.RegisterClientScriptInclude("CostCenterJavascript", ResolveClientUrl("~/Desktop/UserControls/Configuration/Purchasing/CostCenter.ascx.js"));
            }

            if (!IsPostBack)
            {
                // Existing records fill every field; a new one only needs the unticked checklist,
                // and it has nothing to delete.
                if (!this.CurrentCostCenter.IsNew)
                {
                    LoadFieldValues();
                }
                else
                {
                    LoadJobFunctions();
                    uxButton_Delete.Visible = false;
                }

                // The custom-fields section is shown or hidden on the first render only; after
                // that, view state keeps the setting.
                this.uxPlaceHolder_CustomFields.Visible = SysConfig.Purchasing.UseCustomFields;
            }
        }

        #endregion //Load

        #region Submit

        protected void uxButton_Submit_Click(object sender, EventArgs e)
        {
            this.CurrentCostCenter.Name = this.uxTextBox_Name.Text;
            // The collection is replaced rather than edited, so the saved set is exactly the boxes
            // ticked now and any unticked job function is dropped.
            this.CurrentCostCenter.JobFunctions = new JobFunctionCollection();

            // An empty or "0" hidden value leaves the entity's existing custom-field collection
            // identifier unchanged.
            if (this.txtCustFieldCollID.Value != "" && this.txtCustFieldCollID.Value != "0")
            {
                this.CurrentCostCenter.CustomFieldCollectionIdentifier = int.Parse(this.txtCustFieldCollID.Value);
            }

            foreach (ListItem listItem in this.uxCheckBoxList_JobFunctions.Items)
            {
                if (listItem.Selected)
                {
                    this.CurrentCostCenter.JobFunctions.Add(new JobFunction(int.Parse(listItem.Value)));
                }
            }
            try
            {
                CostCenterService.Save(this.CurrentCostCenter);
            }
            catch (Exceptions.DuplicateEntryException ex)
            {
                // The name from the exception is JavaScript-encoded before it goes inside the
                // alert's quotes, and `return` keeps the user on the form with their input.
                ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "duplicateEntryJS",
                    "alert('A cost center with the name \"" + HttpUtility.JavaScriptStringEncode(Convert.ToString(ex.Parameters.Get("Name"))) + "\" already exists.')",
                    true);
                return;
            }

            Response.Redirect("~/Desktop/TabbedPages/Configuration/Purchasing/CostCentersAndJobFunctions.aspx?menuid=purchaseCostCentersAndJobFunctions");
        }
        #endregion //Submit

        #region Delete

        protected void uxButton_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                // Delete receives a fresh entity carrying only the identifier, not the loaded one.
                CostCenterService.Delete(new CostCenter(this.CurrentCostCenter.Identifier));
            }
            finally
            {
                // Because this sits in `finally`, the redirect runs whether or not the delete
                // succeeds.
                Response.Redirect("~/Desktop/TabbedPages/Configuration/Purchasing/CostCentersAndJobFunctions.aspx?menuid=purchaseCostCentersAndJobFunctions");
            }
             
        }

        #endregion //Delete

        #region Cancel

        protected void uxButton_Cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/Desktop/TabbedPages/Configuration/Purchasing/CostCentersAndJobFunctions.aspx?menuid=purchaseCostCentersAndJobFunctions");
        }
                
        #endregion //Cancel

        #endregion //Events

        #region Methods

        public void LoadFieldValues()
        {
            this.uxTextBox_Name.Text = this.CurrentCostCenter.Name;

            LoadJobFunctions();

            // The custom-fields iframe is pointed at a collection only when one is assigned, so a
            // value of 0 leaves its `src` untouched.
            if (this.CurrentCostCenter.CustomFieldCollectionIdentifier > 0)
            {
                this.ifrCustomFields.Attributes["src"] = "../../../../Configuration/Options/Resources/CustomFieldsIframe.aspx?IsForIncident=true&height=330&ID="
                    + this.CurrentCostCenter.CustomFieldCollectionIdentifier.ToString();
            }
        }

        public void LoadJobFunctions()
        {
            JobFunctionCollection jobFunctions = new JobFunctionCollection();
            
            JobFunctionLoadSpan loadSpan = new JobFunctionLoadSpan(false);
            loadSpan.Name.Load = true;

            // Reads the backing field, not the property; in `Page_Load` the `CurrentCostCenter`
            // call has already read `Identifier` and filled it, and for a new record it is 0.
            jobFunctions = JobFunctionCollectionService.GetAll(loadSpan, new CostCenter(this.identifier));

            // Clearing first stops a repeat call from appending a second copy of the list.
            this.uxCheckBoxList_JobFunctions.Items.Clear();
            this.uxCheckBoxList_JobFunctions.DataSource = jobFunctions;
            this.uxCheckBoxList_JobFunctions.DataBind();

            ListItem listItem;

            // Items are matched by value to each job function's identifier as a string, so a job
            // function missing from the bound list is skipped rather than failing.
            foreach (JobFunction jobFunction in this.CurrentCostCenter.JobFunctions)
            {
                listItem = this.uxCheckBoxList_JobFunctions.Items.FindByValue(jobFunction.Identifier.ToString());
                if (listItem != null)
                {
                    listItem.Selected = true;
                }
            }
        }

        #endregion //Methods
    }


}
