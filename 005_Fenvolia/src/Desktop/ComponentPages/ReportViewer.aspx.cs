/*
 * Shows one report-server report as a dashboard component. The page reads its settings from the
 * query string, and the saved parameter values for the report live in a PortalComponent record. On
 * first load it builds a tree of catalog reports and creates one input control for each prompted
 * report parameter. It then checks the saved values against the server's current parameter
 * definitions and renders the report only if they still fit; otherwise it shows the parameter
 * panel. Parameter values pass between the controls, the XML stored in Parameter_2 and the report
 * viewer as a Hashtable keyed by parameter name, with multiple values joined by tabs. The input
 * controls are created in code, so their definitions are kept in view state and rebuilt in
 * OnPreLoad on each postback, before the button handlers read them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using System.Xml.Serialization;
using mivaTix.Framework.Web;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.ReportingService;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.ObjectDataSources;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.Exceptions;
using Microsoft.Reporting.WebForms;
using Telerik.Web.UI;
using Telerik.Web.UI.Calendar;
using ReportParameter = Fenvolia.cSupport.ReportingService.ReportParameter;
using ValidValue = Fenvolia.cSupport.ReportingService.ValidValue;
using CatalogItem = Fenvolia.cSupport.Web.ObjectDataSources.CatalogItem;

namespace Fenvolia.Desktop.ComponentPages
{
    public partial class ReportViewer : LicensedPageBase
    {
        /// <summary>
        /// Report path decoded from the query string. CurrentReportParams reads it the first time
        /// that property is used, so it must be set before then.
        /// </summary>
        private string reportUrl = String.Empty;
        private string width = String.Empty;
        public string name = String.Empty;
        /// <summary>
        /// Refresh interval in seconds. The configuration text box shows it in minutes, so 90 is
        /// shown as 1.5.
        /// </summary>
        public int refreshInterval = 60;
        /// <summary>
        /// Height in units of 200 pixels, matched against the values of uxddl_NewComponentHeight
        /// and turned into pixels at the end of Page_Load.
        /// </summary>
        public int height;
        private string _fontSize = "9pt";
        /// <summary>
        /// Becomes true when MergeParameters or CheckParameterType finds that the saved values no
        /// longer fit the server's parameters. Once true it stays true for the rest of the request,
        /// and Page_Load reads it to choose between rendering and asking for parameters.
        /// </summary>
        private bool _parametersChanged;
        private bool showConfiguration;
        /// <summary>
        /// Tab separator for multi-value parameters. The same character joins values in
        /// GetParametersFromUI and splits them in the ReportParameters setter, ApplyParametersToUI
        /// and CheckParameterType.
        /// </summary>
        private char[] _delimeter = new char[] {'\t'};
        private ReportParameter[] _currentReportParams;
        private RadTreeView _queryTree;
        /// <summary>
        /// Key of the PortalComponent record, parsed from the PortalId query value on every
        /// request. All loads and saves use it.
        /// </summary>
        private int id_Portal;

        public ReportParameter[] CurrentReportParams
        {
            get
            {
                // The server is asked at most once per request. A later change to reportUrl in the
                // same request does not refresh the cached array, so handlers set reportUrl before
                // their first call to HandleParameters.
                if (_currentReportParams == null)
                {
                    _currentReportParams = GetReportParameters(reportUrl);
                }
                return _currentReportParams;
            }
        }

        /// <summary>
        /// Set a bunch of parameters for this datasource
        /// </summary>
        public Hashtable ReportParameters
        {
            set
            {
                // Turns the name-to-value table into viewer parameters. A null value becomes one
                // null value; any other value must be a string and is split on tabs, so
                // "East\tWest" gives one parameter with two values.
                var parameters = new Microsoft.Reporting.WebForms.ReportParameter[value.Keys.Count];
                var index = 0;

                foreach (var key in value.Keys)
                {
                    parameters[index] = new Microsoft.Reporting.WebForms.ReportParameter();
                    parameters[index].Name = (string)key;
                    if (value[key] == null)
                    {
                        parameters[index].Values.Add(null);
                    }
                    else
                    {
                        parameters[index].Values.AddRange(((string)value[key]).Split(_delimeter));
                    }
                    index++;
                }
                // Every parameter in the table is sent to the server report in a single call.
                // ChangeReportSettings runs this before Refresh.
                ReportViewer1.ServerReport.SetParameters(parameters);
            }
        }

        private RadTreeView ReportsTreeView
        {
            get
            {
                if (_queryTree == null)
                {
                    // The tree sits inside the template of the combo box's first item, so it is
                    // found there once and then cached for the request.
                    _queryTree = uxRadComboBox_Queries.Items[0].FindControl("uxRadTreeView_Reports") as RadTreeView;
                }
                return _queryTree;
            }
        }


        #region OnLoad

        /// <summary>
        /// Loads the report names into the dropdown list.
        /// Sets serverReport info.
        /// Fills in user parameters, new component properties
        /// </summary>
        /// <param name="sender">Element responding to the event</param>
        /// <param name="e">Event arguments</param>
        protected void Page_Load(Object sender, EventArgs e)
        {

            // Exposes the client IDs of the refresh text box, the OK button and the hidden portal
            // id as global script variables, so client script can reach those controls.
            ScriptManager.RegisterStartupScript(this, GetType(), 
                "reportViewerJavascriptVariables", String.Format(
                    @"var uxtb_NewComponentRefresh = '{0}';
                    var uxbtn_Oks = '{1}';
                    var PortalId = '{2}';",
                    uxtb_NewComponentRefresh.ClientID,
                    uxbtn_Oks.ClientID,
                    uxHidden_PortalId.ClientID), true);
          

            // A missing or malformed query value throws; the catch then ends Page_Load at once.
            // Fields parsed before the failing value keep their new values, and the rest keep
            // their defaults.
            try
            {
                reportUrl = HttpUtility.UrlDecode(Request.QueryString["Report"]);
                id_Portal = Int32.Parse(Request.QueryString["PortalId"]);
                width = HttpUtility.UrlDecode(Request.QueryString["Width"]);
                name = HttpUtility.UrlDecode(Request.QueryString["Name"]);
                refreshInterval = Int32.Parse(HttpUtility.UrlDecode(Request.QueryString["RefreshInterval"]));
                height = Int32.Parse(HttpUtility.UrlDecode(Request.QueryString["Height"]));
                // IsConfigured is read only on the first request. Boolean.Parse accepts only true
                // or false, ignoring case, so any other text also reaches the catch.
                if (!Page.IsPostBack && !String.IsNullOrEmpty(HttpUtility.UrlDecode(Request.QueryString["IsConfigured"]))) {
                    showConfiguration = Boolean.Parse(HttpUtility.UrlDecode(Request.QueryString["IsConfigured"]));
                }
            }
            catch
            {
                return;
            }

            if (!Page.IsPostBack)
            {
                // Without the Report_Viewer role the whole first-load setup is skipped, and only
                // the error panel is shown.
                if (CurrentRepProxyService.IsInRole(AccessRoleTypes.Report_Viewer)) {
                    var path = reportUrl.Split("/".ToCharArray());
                    // The combo box shows only the last path segment, so "/a/b/Sales" is shown as
                    // "Sales".
                    uxRadComboBox_Queries.SelectedItem.Text = path[path.Length-1];
                    uxHidden_ReportPath.Value = reportUrl;
                    uxTextBoxName.Text = name;
                    // Converts seconds to minutes with two decimals: 90 becomes 1.5, and 100
                    // becomes 1.67.
                    uxtb_NewComponentRefresh.Text = Math.Round(refreshInterval/60.00, 2).ToString();
                    BuildWidthList(uxDropDownList_Width, width);
                    uxddl_NewComponentHeight.ClearSelection();
                    // The height list must contain an item whose value is the height's text,
                    // because the selection is set directly on the item that FindByValue returns.
                    uxddl_NewComponentHeight.Items.FindByValue(height.ToString()).Selected = true;

                    // handle parameters
                    HandleParameters(reportUrl);
                    // ReportWork has to fill the tree before FindNodeByValue below, because the
                    // tree starts empty on the first request. HandleParameters runs first so that
                    // uxParametersHolder.HasControls reflects the report's prompted parameters.
                    ReportWork();

                    // figure out the tree node path and visiiting tabs
                    var treeNodeToVisit = ReportsTreeView.FindNodeByValue(reportUrl);


                    // A null node means the report path is no longer anywhere under the catalog
                    // tree that ReportWork built.
                    if (treeNodeToVisit != null) {
                        treeNodeToVisit.Selected = true;
                        treeNodeToVisit.ExpandParentNodes();

                        // get the saved parameters from the db and compare to current report on the server
                        var loadParams = new PortalComponentLoadSpan();
                        loadParams.Parameter_2.Load = true;
                        // Only Parameter_2, the serialized parameter table, is requested for this
                        // record.
                        var saved = PortalComponentService.Get(id_Portal, loadParams);

                        // If there are no saved parameters, make the user set them now.
                        if (uxParametersHolder.HasControls() && saved.Parameter_2 == String.Empty) { 
                             // No saved params show normally
                            uxpn_Parameters.Visible = true;
                            // No values have been saved yet, so the report is not rendered; the
                            // user has to choose values first.
                            uxpn_ReportViewer.Visible = uxlbtn_Parameters.Visible = false;
                        }

                            // saved params exist show normally... so long as the current report on the server hasn't changed since the last set.
                        else if (uxParametersHolder.HasControls() && saved.Parameter_2 != string.Empty) { 
                            // MergeParameters keeps only prompted parameters that exist both on
                            // the server and in the saved table. It sets _parametersChanged if any
                            // saved value no longer fits or the two sets of names differ.
                            var paramsToApply = MergeParameters(CurrentReportParams, DeserializeParameters(saved.Parameter_2));

                            if (!_parametersChanged) {
                                var reportParams = new List<Microsoft.Reporting.WebForms.ReportParameter>();
                                foreach (var key in paramsToApply.Keys) {
                                    if (paramsToApply[key] == null) {
                                        reportParams.Add(new Microsoft.Reporting.WebForms.ReportParameter((string) key));
                                    }
                                    else {
                                        reportParams.Add(new Microsoft.Reporting.WebForms.ReportParameter((string) key,
                                                                                                           ((
                                                                                                            string)
                                                                                                            paramsToApply
                                                                                                                [
                                                                                                                    key]).
                                                                                                               Split(
                                                                                                                   _delimeter),
                                                                                                           true));
                                    }
                                }

                                // Renders the report with the merged values, then selects the same
                                // values in the freshly built input controls so that the parameter
                                // panel shows what is in use.
                                ChangeReportSettings(reportUrl, paramsToApply);
                                ApplyParametersToUI(paramsToApply);
                                uxlbtn_Parameters.Visible = true;
                                uxpn_ReportViewer.Visible = true;
                                uxpn_Parameters.Visible = false;
                            }
                                // saved params exist show parameter screen.
                            else {
                                // The saved values no longer fit the report, so the parameter
                                // panel is shown instead of a render with stale values.
                                uxpn_Parameters.Visible = true;
                                uxpn_ReportViewer.Visible = uxlbtn_Parameters.Visible = false;
                            }
                        }
                            // Otherwise show normally... ie no parameters
                        else {
                            // No prompted parameters, so the report is rendered with no parameters
                            // passed, and the link to the parameter panel is hidden.
                            uxlbtn_Parameters.Visible = false;
                            uxpn_ReportViewer.Visible = true;
                            // always refresh, because the work may have been updated
                            ChangeReportSettings(reportUrl, null);
                        }
                        uxLabel_Error.Visible = false;
                        uxPanelMessage.Visible = false;
                    }
                    else
                    {
                        ReportViewer1.Visible = false;
                        uxlbtn_Parameters.Visible = false;
                        // error
                        uxPanelMessage.Visible = true;
                        uxLabel_Error.Text = "The selected report is no longer available on the report server.";
                    }
                }
                else
                {
                    ReportViewer1.Visible = false;
                    uxButton_Configuration.Visible = false;
                    uxlbtn_Parameters.Visible = false;
                    //Error
                    uxPanelMessage.Visible = true;
                    uxLabel_Error.Text = "The Report Viewer permission is required for viewing reports.";
                }
            }

            // Set on every request that gets past the query parsing, including postbacks and both
            // error paths, so client script can always read the portal id.
            uxHidden_PortalId.Value = id_Portal.ToString();

            // If new component
            if (showConfiguration)
            {
                // Swaps the content panel and the configuration panel once. The flag is cleared so
                // that this request does not swap them again.
                ToggleConfiguration();
                showConfiguration = false;
            }
            // For height 2 this gives 400 pixels, and for height 1 it gives 200 - 25 = 175 pixels.
            ReportViewer1.Height = Unit.Pixel((height * 200)-((height==1)?25:0));
        }

        #endregion

        #region Configured Component Buttons

        /// <summary>
        /// Reconfigure a dashboard component.
        /// Load PortalComponent fields.
        /// Saves the name and width.
        /// Refreshes the paramters.
        /// Refreshes the report.
        /// </summary>
        /// <param name="sender">Element responding to the event</param>
        /// <param name="e">Event arguments</param>
        protected void uxbtn_Oks_Click(object sender, EventArgs e)
        {
            #region Setup load span and variables

            // Names the fields to read from the stored record before the changes are copied in and
            // saved.
            var loadData = new PortalComponentLoadSpan();
            loadData.Parameter_1.Load = true;
            loadData.Parameter_2.Load = true;
            loadData.Name.Load = true;
            loadData.Width.Load = true;
            name = uxTextBoxName.Text.Trim();
            width = uxDropDownList_Width.SelectedValue;

            #endregion

            #region Save changes
            var pc = PortalComponentService.Get(id_Portal, loadData);
            // Writes the report path chosen in the tree to Parameter_1. The saved parameter values
            // are cleared because they may not fit the newly chosen report.
            pc.Parameter_1 = uxHidden_ReportPath.Value;
            // reset the parameters
            pc.Parameter_2 = String.Empty;
            pc.Name = name;
            pc.Height = Int32.Parse(uxddl_NewComponentHeight.SelectedValue);
            // Width comes from the width list's value, for example "48.00". AllowDecimalPoint
            // allows the decimal point but not a sign or group separators.
            pc.Width = decimal.Parse(width, System.Globalization.NumberStyles.AllowDecimalPoint);
            // Converts minutes back to seconds. The int cast truncates, so 1.33 becomes 79.8 and
            // is stored as 79.
            pc.RefreshInterval = (int)(double.Parse(uxtb_NewComponentRefresh.Text) * 60);

            // Save the changes
            PortalComponentService.Save(pc);
            #endregion

            #region Refresh report with the new parameters
            // reportUrl is set before HandleParameters, because CurrentReportParams reads it on
            // first use. The holder is cleared so the controls OnPreLoad rebuilt for the previous
            // report do not stay next to the new ones.
            reportUrl = uxHidden_ReportPath.Value;
            uxParametersHolder.Controls.Clear();

            // check to see if the current work is no longer released
            if (ReportsTreeView.FindNodeByValue(reportUrl) == null)
            {
                uxPanelMessage.Visible = true;
            }
            else {
                uxPanelMessage.Visible = false;
                ReportViewer1.Visible = true;

                // handle parameters
                HandleParameters(uxHidden_ReportPath.Value);

                // With prompted parameters, the report is not rendered until the user confirms
                // values, because the saved values were cleared above.
                if (uxParametersHolder.HasControls()) { 
                    // if we have parameters, display the paramter control
                    uxpn_Parameters.Visible = true;
                    uxpn_ReportViewer.Visible = uxlbtn_Parameters.Visible = false;
                }
                else { 
                    // if we don't have parameters then hide the link
                    uxlbtn_Parameters.Visible = false;
                    uxpn_ReportViewer.Visible = true;
                    ChangeReportSettings(uxHidden_ReportPath.Value, null);
                }

            }
            #endregion

            #region Cleanup
            // Returns from the configuration panel to the content panel.
            ToggleConfiguration();

            // force security to reload
            CurrentRepProxyService.ResetSupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);

            #endregion

            // Asks the parent page to reload its tabbed dock, so the saved name, width and height
            // take effect there.
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "redirectTabbedDock", "parent.redirectTabbedDockToSelf();", true);
            
        }

        /// <summary>
        /// Show/hide chart configuration panel event
        /// </summary>
        /// <param name="sender">Element responding to the event</param>
        /// <param name="e">Event arguments</param>
        protected void uxImage_Configuration_Click(object sender, EventArgs e)
        {
            ToggleConfiguration();
        }

        /// <summary>
        /// Toggles between Configuration the chart and viewing the chart
        /// </summary>
        private void ToggleConfiguration()
        {
            // Each call inverts both panels, so two calls restore the original view.
            uxPanel_MainContent.Visible = !uxPanel_MainContent.Visible;
            uxpn_Reports.Visible = !uxpn_Reports.Visible;
        }

        /// <summary>
        /// Builds the width drop down list
        /// </summary>
        /// <param name="dropDownList">The width drop down list.</param>
        /// <param name="selectedValue">The selected width value.</param>
        private void BuildWidthList(DropDownList dropDownList, string selectedValue)
        {
            // The stored value differs from the percentage shown. Formatting with N2 turns 31.6
            // into "31.60" where the culture uses a dot, and the saved width must match one of
            // these strings exactly to be preselected.
            decimal largeWidth = new decimal(31.6);
            decimal medWidth = new decimal(48.0);
            decimal smallWidth = new decimal(64.5);
            decimal tinyWidth = new decimal(97.2);

            dropDownList.Items.Clear();
            dropDownList.Items.Add(new ListItem("30%", String.Format("{0:N2}", largeWidth)));
            dropDownList.Items.Add(new ListItem("50%", String.Format("{0:N2}", medWidth)));
            dropDownList.Items.Add(new ListItem("70%", String.Format("{0:N2}", smallWidth)));
            dropDownList.Items.Add(new ListItem("100%", String.Format("{0:N2}", tinyWidth)));

            // If no item matches the saved width, no item is marked selected.
            if (selectedValue != null && dropDownList.Items.FindByValue(selectedValue) != null)
            {
                dropDownList.Items.FindByValue(selectedValue).Selected = true;
            }
        }
        #endregion

        #region Paramters

        /// <summary>
        /// Builds the parameter input controls for a report.
        /// </summary>
        /// <param name="reportPath">The report path.</param>
        public void HandleParameters(string reportPath)
        {
            // Parameters always come from CurrentReportParams, which follows reportUrl; reportPath
            // is used only in the heading and the error text. On failure the error text is set and
            // no controls are built.
            try
            {
                BuildParameterControls(CurrentReportParams, reportPath);
            }
            catch
            {
                uxLabel_Error.Text = String.Format("Unable to retrieve parameters for {0} report. ", reportPath);
            }
        }

        /// <summary>
        /// Gets the defined report parameters for a specific report
        /// </summary>
        /// <param name="reportPath">The path to the report being viewed</param>
        /// <returns>Array of ReportParameter objects</returns>
        protected ReportParameter[] GetReportParameters(string reportPath)
        {
            try
            {
                // Any failure from the reporting web service is wrapped with the report path.
                // HandleParameters catches it, but Page_Load's CurrentReportParams use in
                // MergeParameters does not.
                return SqlReportingService.WebService.GetReportParameters(reportPath, null, true, null, null);
            }
            catch (Exception ex)
            {
                throw new FenvoliaException("Unable to retrieve parameters for " + reportPath + " report. ", ex);
            }
        }


        /// <summary>
        /// Gets Hashtable of parameters and current settings
        /// </summary>
        /// <returns>Hashtable of names and values of all UI parameters  </returns>
        protected Hashtable GetParametersFromUI()
        {
            var savedParameters = new Hashtable();

            // Only direct children of the holder are read. Each input's ID is the report
            // parameter's name, so the table keys match the names the report expects.
            var parameterControls = (PlaceHolder)this.FindControl("uxParametersHolder");
            if (parameterControls != null)
            {
                string controlId;
                string controlValue;

                foreach (Control control in parameterControls.Controls)
                {
                    // Literal line breaks and prompt labels sit between the inputs and are
                    // skipped. Hashtable.Add throws if two inputs share an ID.
                    controlValue = "";

                    if (!(control is LiteralControl))
                    {
                        if (!(control is Label))
                        {
                            if (control is ListBox)
                            {
                                var list = (ListBox)control;
                                controlId = list.ID;
                                if (list.SelectionMode == ListSelectionMode.Multiple)
                                {
                                    foreach (ListItem item in list.Items)
                                    {
                                        if (item.Selected)
                                        {
                                            // Selected values are joined with tabs and the
                                            // trailing tab is removed, so selecting A and B gives
                                            // "A\tB". Selecting nothing gives an empty string.
                                            controlValue += item.Value + "\t";
                                        }
                                    }
                                    if (controlValue.Length != 0)
                                    {
                                        controlValue = controlValue.Remove(controlValue.Length - 1);
                                    }
                                }
                                else
                                {
                                    controlValue = list.SelectedValue;
                                }
                                savedParameters.Add(controlId, controlValue);
                            }

                            if (control is TextBox)
                            {
                                savedParameters.Add(control.ID, ((TextBox)control).Text);
                            }

                            if (control is RadioButtonList) {
                                savedParameters.Add(control.ID, ((RadioButtonList) control).SelectedValue);
                            }

                            // RadCalendar
                            if (control is RadDatePicker) {
                                DateTime? date = ((RadDatePicker)control).SelectedDate;

                                // An empty date is stored as null only when BuildParameterControl
                                // marked the parameter nullable. Otherwise the key is left out,
                                // which MergeParameters later sees as a missing parameter.
                                if (date == null) {
                                    if (((RadDatePicker)control).Attributes["nullableParam"] == "true")
                                    {
                                        savedParameters.Add(control.ID, null);
                                    }
                                }
                                 else
                                {
                                    // The date is stored as culture-dependent short-date text, and
                                    // ApplyParametersToUI parses it back with DateTime.Parse.
                                    savedParameters.Add(control.ID, ((RadDatePicker)control).SelectedDate.Value.ToShortDateString());
                                }
                            }
                        }
                    }
                }
            }
            return savedParameters;
        }



        /// <summary>
        /// Applys the parameters to UI.
        /// </summary>
        /// <param name="paramsToApply">The params to apply.</param>
        protected void ApplyParametersToUI(Hashtable paramsToApply)
        {
            var parameterControls = this.FindControl("uxParametersHolder");
            if (parameterControls != null)
            {
                foreach (DictionaryEntry parameter in paramsToApply)
                {
                    // Null values are skipped, so those controls keep the defaults set when they
                    // were built.
                    if (parameter.Value != null)
                    {
                        var values = parameter.Value.ToString().Split(_delimeter);
                        var control = parameterControls.FindControl((string)parameter.Key);
                        if (control != null)
                        {
                            if (control is ListBox)
                            {
                                ((ListBox)control).ClearSelection();
                                // In multiple mode every listed value that exists is selected. In
                                // single mode the selection is cleared before each match, so the
                                // last matching value wins.
                                foreach (string value in values)
                                {
                                    var selectedItem = ((ListBox)control).Items.FindByValue(value);
                                    if (selectedItem != null)
                                    {
                                        if (((ListBox)control).SelectionMode == ListSelectionMode.Single)
                                        {
                                            ((ListBox)control).ClearSelection();
                                        }
                                        selectedItem.Selected = true;
                                    }
                                }
                            }
                            if (control is TextBox)
                            {
                                ((TextBox)control).Text = values[0];
                            }

                            if (control is RadioButtonList) {
                                foreach (ListItem item in ((RadioButtonList) control).Items) {
                                    if (item.Value == values[0]) {
                                        item.Selected = true;
                                    }
                                }
                            }

                            if (control is RadDatePicker) {
                                ((RadDatePicker)control).SelectedDate = DateTime.Parse(values[0]);
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Builds the Parameter Settings Control
        /// </summary>
        /// <param name="parameters">List of report parameters</param>
        protected void BuildParameterControls(ReportParameter[] parameters, string reportPath)
        {
            var dynamicControls = new ListDictionary();
            int ctr = 0;
            
            // The heading starts hidden and is shown only if at least one control is built below.
            uxChooseParamsLabel.Style.Add("display","none");

            if (parameters.Length > 0)
            {
                string[] path = reportPath.Split("/".ToCharArray());
                uxChooseParamsLabel.Text = String.Format("{0} Parameters:", path[path.Length - 1]);

                foreach (ReportParameter parameter in parameters)
                {
                    //Prompt user if report defines the parameter
                    //Parameters with no prompt text ignored
                    if (parameter.PromptUser && parameter.Prompt.Length > 0)
                    {
                        BuildParameterControl(parameter, dynamicControls);
                        ctr++;
                    }
                }
                if (ctr > 0)
                {
                    uxChooseParamsLabel.Style.Add("display", "inline");
                }
            }

            // Stores parameter name to parameter definition, even when the dictionary is empty.
            // OnPreLoad rebuilds the controls from it on postback, and uxlbtn_Parameters_Click
            // checks whether it is present.
            ViewState.Add("DynamicControls", dynamicControls);
        }
        
        //Builds the label and input control for one report parameter in uxParametersHolder.
        //Built parameters are kept in view state so the controls can be rebuilt on postback
        protected void BuildParameterControl(ReportParameter parameter, ListDictionary dynamicControls)
        {
            // From OnPreLoad this is called with a null dictionary, so controls rebuilt on
            // postback are not recorded a second time.
            var parentControl = this.FindControl("uxParametersHolder");

            // build LabelControl
            var lblParameter = new Label();
            // The label's ID adds a suffix so that it does not clash with the input, which takes
            // the bare parameter name.
            lblParameter.ID = parameter.Name + "_label";
            lblParameter.Text = parameter.Prompt;
            lblParameter.Style.Add("Font-Size", _fontSize);
            lblParameter.Style.Add("Font-Family", "tahoma");
            parentControl.Controls.Add(new LiteralControl("<Br/>"));
            parentControl.Controls.Add(lblParameter);
            parentControl.Controls.Add(new LiteralControl("<Br/>"));

            #region Parse each type of input

            //Valid values
            if (parameter.ValidValues != null)
            {
                var ddlParameter = new ListBox();
                ddlParameter.ID = parameter.Name;
                ddlParameter.Style.Add("Font-Size", _fontSize);
                ddlParameter.Style.Add("Font-Family", "tahoma");

                // A list of valid values becomes a list box. It allows multiple selections only
                // for multi-value parameters that are not Boolean. The first item is preselected,
                // so a value is always posted when the list has items.
                if (parameter.MultiValue && parameter.Type != ParameterTypeEnum.Boolean)
                {
                    ddlParameter.SelectionMode = ListSelectionMode.Multiple;
                }
                foreach (ValidValue value in parameter.ValidValues)
                {
                    ddlParameter.Items.Add(new ListItem(value.Label, value.Value));   
                }

                if (ddlParameter.Items.Count > 0)
                {
                    ddlParameter.SelectedIndex = 0;
                }

                if (parentControl != null)
                {
                    parentControl.Controls.Add(ddlParameter);
                    parentControl.Controls.Add(new LiteralControl("<Br/>"));

                    if (dynamicControls != null)
                    {
                        // ListDictionary.Add throws on a duplicate key, so each parameter name
                        // must appear only once in a report's definition.
                        dynamicControls.Add(ddlParameter.ID, parameter);
                    }
                }
            }
            else
            {
                if (parameter.Type == ParameterTypeEnum.DateTime)
                {
                    var calParameter = new RadDatePicker();
                    calParameter.ID = parameter.Name;
                    calParameter.Style[HtmlTextWriterStyle.MarginTop] = "10px";
                    calParameter.Width = Unit.Pixel(100);
                    calParameter.Calendar.EnableMultiSelect = false;
                    calParameter.Calendar.ShowRowHeaders = false;
                    calParameter.Calendar.Skin = "Office2007";
                    calParameter.Calendar.CalendarTableStyle.BorderColor = System.Drawing.Color.LightBlue;
                    calParameter.Calendar.CalendarTableStyle.BorderStyle = System.Web.UI.WebControls.BorderStyle.Solid;
                    calParameter.Calendar.CalendarTableStyle.BorderWidth = Unit.Pixel(1);
                    calParameter.Calendar.AutoPostBack = false;

                    var calDay = new RadCalendarDay();
                    calDay.Repeatable = RecurringEvents.Today;
                    
                    calParameter.Calendar.SpecialDays.Add(calDay);
                    // Only the first default value is used. The nullable flag is stored as an
                    // attribute, and GetParametersFromUI reads it when no date is picked.
                    if (parameter.DefaultValues != null && parameter.DefaultValues[0] != null)
                    {
                        calParameter.SelectedDate = DateTime.Parse(parameter.DefaultValues[0]);
                    }
                    if (parameter.Nullable)
                    {
                        calParameter.Attributes["nullableParam"] = "true";
                    }
                    parentControl.Controls.Add(calParameter);
                    parentControl.Controls.Add(new LiteralControl("<Br/>"));

                    if (dynamicControls != null)
                    {
                        dynamicControls.Add(calParameter.ID, parameter);
                    }
                }
                else if (parameter.Type == ParameterTypeEnum.Boolean)
                {
                    var txtParameter = new RadioButtonList();
                    txtParameter.ID = parameter.Name;
                    txtParameter.Style.Add("Font-Size", _fontSize);
                    txtParameter.Style.Add("Font-Family", "tahoma");

                    //Create True/False radio buttons
                    txtParameter.RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Horizontal;
                    txtParameter.Items.Add(new ListItem("True", "True"));
                    txtParameter.Items.Add(new ListItem("False","False"));

                    // Preselects True or False when the first default value matches the item value
                    // exactly, including case.
                    if (parameter.DefaultValues != null)
                    {
                        foreach (ListItem item in txtParameter.Items)
                        {
                            if (item.Value == parameter.DefaultValues[0])
                            {
                                item.Selected = true;
                            }
                        }
                    }

                    parentControl.Controls.Add(txtParameter);
                    parentControl.Controls.Add(new LiteralControl("<Br/>"));

                    if (dynamicControls != null)
                    {
                        dynamicControls.Add(txtParameter.ID, parameter);
                    }

                }
                else //String, Integer, Float
                {
                    var txtParameter = new TextBox();
                    txtParameter.ID = parameter.Name;
                    txtParameter.Style.Add("Font-Size", _fontSize);
                    txtParameter.Style.Add("Font-Family", "tahoma");
                    txtParameter.Style.Add("Border-Top-Style", "Inset");
                    txtParameter.Style.Add("Border-Bottom-Style", "Inset");
                    txtParameter.Style.Add("Border-Right-Style", "Inset");
                    txtParameter.Style.Add("Border-Left-Style", "Inset");
                    txtParameter.Style.Add("Border-Style", "Inset");
                    // String, integer and float parameters all get a plain text box. Their values
                    // are checked against the type only when saved values are merged, not when
                    // they are entered.
                    txtParameter.Style.Add("Width", "Auto");

                    if (parameter.DefaultValues != null)
                    {
                        txtParameter.Text = parameter.DefaultValues[0];
                    }

                    parentControl.Controls.Add(txtParameter);
                    parentControl.Controls.Add(new LiteralControl("<Br/>"));
                    if (dynamicControls != null)
                    {
                        dynamicControls.Add(txtParameter.ID, parameter);
                    }
                }
                parentControl.Controls.Add(new LiteralControl("<Br/>"));
            }
            #endregion
        }
       

        #endregion

        #region Report Settings
        
        /// <summary>
        /// Fill the reports tree in the drop down list.
        /// </summary>
        protected void ReportWork()
        {
            // Get the reporting services catalog
            var catalogItems = CatalogItem.Get("/c.Support/Reports", String.Empty);
            // Reads the catalog under "/c.Support/Reports". Each tree node's value is the item's
            // full path, which Page_Load and uxbtn_Oks_Click look up with FindNodeByValue.
            string[] path;
            string itemPath;
            RadTreeNode parentNode;
            
            foreach (var item in catalogItems)
            {
                itemPath = item.Path;
                switch (item.Type)
                {
                    case ItemTypeEnum.Folder:
                        path = itemPath.Split("/".ToCharArray());
                        parentNode = new RadTreeNode(path[path.Length - 1], itemPath);
                        parentNode.Category = "Folder";
                        // The folder is filled recursively and added only if it has children.
                        // Because empty subfolders are also dropped, a folder appears only when a
                        // report exists somewhere beneath it.
                        BuildFolder(itemPath, parentNode);
                        if (parentNode.Nodes.Count > 0)
                        {
                            ReportsTreeView.Nodes.Add(parentNode);
                        }
                        break;
                    case ItemTypeEnum.Report:
                        // Top-level report nodes show the path with its first 19 characters
                        // removed, while reports inside folders show only the last path segment.
                        ReportsTreeView.Nodes.Add(new RadTreeNode(itemPath.Remove(0, 19), itemPath));
                        break;
                }
            }
        }

        /// <summary>
        /// Build a folder table with report or folder entries
        /// </summary>
        /// <param name="folderPath">Path of folder</param>
        /// <param name="node">Tree node (for drop-down list)</param>
        protected void BuildFolder(string folderPath, RadTreeNode node)
        {
            // Makes one catalog call per folder and walks the folders depth-first, in the same way
            // ReportWork handles the top level.
            var catalogItems = CatalogItem.Get(folderPath, String.Empty);
            string[] path;
            string itemPath;
            RadTreeNode parentNode;

            foreach (var item in catalogItems)
            {
                itemPath = item.Path;
                switch (item.Type)
                {
                    case ItemTypeEnum.Folder:
                        path = itemPath.Split("/".ToCharArray());
                        parentNode = new RadTreeNode(path[path.Length - 1], itemPath);
                        parentNode.Category = "Folder";
                        BuildFolder(itemPath, parentNode);
                        if (parentNode.Nodes.Count > 0)
                        {
                            node.Nodes.Add(parentNode);
                        }
                        break;
                    case ItemTypeEnum.Report:
                        path = itemPath.Split("/".ToCharArray());
                        node.Nodes.Add(new RadTreeNode(path[path.Length - 1], itemPath));
                        break;
                }
            }
        }


        /// <summary>
        /// Change Report Settings
        /// </summary>
        /// <param name="reportPath">The report path</param>
        /// <param name="parametersToApply">The collection of report parameters and values to apply.
        /// If null, uses default/no parameters</param>
        protected void ChangeReportSettings(string reportPath, Hashtable parametersToApply)
        {
            // Reset clears the previous report and its parameters before the server URL, path and
            // hidden toolbar are set, so nothing carries over between reports.
            ReportViewer1.Reset();
            ReportViewer1.ServerReport.ReportServerUrl = new Uri(SysConfig.Global.SqlReportServerURL);
            ReportViewer1.ServerReport.ReportPath = reportPath;
            ReportViewer1.ShowPageNavigationControls = false;
            ReportViewer1.ShowExportControls = false;
            ReportViewer1.ShowFindControls = false;
            ReportViewer1.ShowPrintButton = false;
            ReportViewer1.ShowZoomControl = false;
            ReportViewer1.ShowRefreshButton = false;
            ReportViewer1.ShowToolBar = false;
            ReportViewer1.ShowParameterPrompts = false;
            ReportViewer1.CurrentPage = 1;


            ReportViewer1.DataBind();
            try
            {
                // Parameters are sent only when a table is given. An empty table still triggers
                // Refresh with no parameters set, while null skips both steps.
                if (parametersToApply != null)
                {
                    ReportParameters = parametersToApply;
                    ReportViewer1.ServerReport.Refresh();
                }
            }
            catch (Exception ex)
            {
                // Failures from setting parameters or refreshing are wrapped with the report path
                // and propagate to the caller.
                throw new FenvoliaException("Unable to apply supplied parameters to " + reportPath + ".", ex);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Show the paramter UI
        /// </summary>
        protected void uxlbtn_Parameters_Click(object sender, EventArgs e)
        {
            // Toggles the panels. The link and the viewer become visible exactly when the viewer
            // was hidden before.
            uxpn_Parameters.Visible = !uxpn_Parameters.Visible;
            uxpn_ReportViewer.Visible = uxlbtn_Parameters.Visible = !uxpn_ReportViewer.Visible;
            // Controls are built here only when none were recorded in view state; otherwise
            // OnPreLoad has already rebuilt them. reportUrl is set first because
            // CurrentReportParams reads it.
            if (ViewState["DynamicControls"] == null && uxpn_Parameters.Visible)
            {
                reportUrl = uxHidden_ReportPath.Value;
                HandleParameters(uxHidden_ReportPath.Value);
            }
        }

        protected void uxbtn_ParametersOk_Click(object sender, EventArgs e)
        {
            uxpn_Parameters.Visible = false;
            uxpn_ReportViewer.Visible = uxlbtn_Parameters.Visible = true;
            // Values are read from the controls OnPreLoad rebuilt, which by this point hold the
            // posted user input.
            var parametersToApply = GetParametersFromUI();
            // save parameters before the edit to this specific instance only
            var loadData = new PortalComponentLoadSpan();
            loadData.Parameter_2.Load = true;
            var portalComponent = PortalComponentService.Get(id_Portal, loadData);
            // Only this component's Parameter_2 is overwritten, and it is serialized before the
            // report is rendered with the same table.
            portalComponent.Parameter_2 = SerializeParameters(parametersToApply);
            PortalComponentService.Save(portalComponent);
            ChangeReportSettings(uxHidden_ReportPath.Value, parametersToApply);
        }
        protected void uxbtn_ParametersCancel_Click(object sender, EventArgs e)
        {
            uxpn_Parameters.Visible = false; 
            // Nothing is saved or applied, so the controls keep the posted values until the next
            // rebuild.
            uxpn_ReportViewer.Visible = uxlbtn_Parameters.Visible = true;

        }

        /// <summary>
        /// Compare saved parameters with the server parameters. If there are no changes, 
        /// added or removed parameters return the parameters. Otherwise return blank set and
        /// _parametersChanged = true.
        /// </summary>
        /// <param name="dashParams"></param>
        /// <param name="savedParams"></param>
        /// <returns></returns>
        protected Hashtable MergeParameters(ReportParameter[] dashParams, Hashtable savedParams)
        {
            var paramsToReturn = new Hashtable();
            foreach (var rsp in dashParams) {
                // Applies the same filter as BuildParameterControls. A prompted parameter missing
                // from the saved table marks the set as changed.
                if (rsp.PromptUser && rsp.Prompt.Length > 0) {
                    if (savedParams.ContainsKey(rsp.Name)) {
                        // Values that fail the check are not copied. A failed check also stops any
                        // later parameters from being copied, because the flag stays set.
                        CheckParameterType(rsp, (string)savedParams[rsp.Name]);
                        if (!_parametersChanged) {
                            paramsToReturn.Add(rsp.Name, savedParams[rsp.Name]);
                        }
                    }
                    else {
                        _parametersChanged = true;
                    }
                }
            }
            // Extra saved entries also count as a change. For example, the server prompts A and B,
            // the saved table holds A, B and C, and 2 differs from 3.
            if (!_parametersChanged && paramsToReturn.Count != savedParams.Count) {
                _parametersChanged = true;
            }
            return paramsToReturn;
        }

        protected void CheckParameterType(ReportParameter rsParameter, string savedParameterValue)
        {
            var result = true;
            // A null saved value, which is stored for an empty nullable date, passes without any
            // check.
            if (savedParameterValue != null)
            {
                var parameters = savedParameterValue.Split(_delimeter);
                // Each tab-separated value must parse as the parameter's type under the current
                // culture. String and other types are not checked here.
                switch (rsParameter.Type)
                {
                    case ParameterTypeEnum.Boolean:
                        foreach (string parameter in parameters) {
                            if (!Boolean.TryParse(parameter, out result)) {
                                _parametersChanged = true;
                                break;
                            }
                        }
                        break;
                    case ParameterTypeEnum.DateTime:
                        DateTime date;
                        foreach (string parameter in parameters) {
                            if (!DateTime.TryParse(parameter, out date)) {
                                _parametersChanged = true;
                                break;
                            }
                        }
                        break;
                    case ParameterTypeEnum.Float:
                        float floatingPointNumber;
                        foreach (string parameter in parameters)
                        {
                            if (!float.TryParse(parameter, out floatingPointNumber)) {
                                _parametersChanged = true;
                                break;
                            }
                        }
                        break;
                    case ParameterTypeEnum.Integer:
                        int number;
                        foreach (string parameter in parameters)
                        {
                            if (!int.TryParse(parameter, out number)) {
                                _parametersChanged = true;
                                break;
                            }
                        }
                        break;
                    default:
                        break;
                }
                // Even when every value parses, each one must still appear among the server's
                // valid values.
                if (!_parametersChanged && rsParameter.ValidValues != null) {
                    _parametersChanged = !CheckValidValues(rsParameter.ValidValues, parameters);
                }
            }
        }

        /// <summary>
        /// Ensure the saved values are in the set of valid values provided by the sql reporting service
        /// </summary>
        /// <param name="validValues"></param>
        /// <param name="savedValues"></param>
        /// <returns></returns>
        protected bool CheckValidValues(ValidValue[] validValues, string[] savedValues) 
        {
            // Values are compared to ValidValue.Value with exact, case-sensitive string equality.
            // An empty array passes, but a saved empty string is one value and must match a valid
            // value itself.
            foreach (string savedValue in savedValues) {
                var found = false;
                foreach(ValidValue validValue in validValues) {
                    if(savedValue==validValue.Value) {
                        found=true;
                        break;
                    }
                }

                // fail if we can't find a match
                if(!found) {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region serialize/deserialize to save

        /// <summary>
        /// Serializes a hashtable
        /// </summary>
        /// <param name="parameters">Hashtable to serialize</param>
        /// <returns></returns>
        public string SerializeParameters(Hashtable parameters)
        {
            // The Hashtable is wrapped in OrderedTable and serialized as XML. The text is stored
            // in Parameter_2 and read back by DeserializeParameters.
            var ot = new OrderedTable(parameters);
            StringBuilder sb = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(sb))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(OrderedTable));
                serializer.Serialize(writer, ot);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Deserializes a serialized hashtable 
        /// </summary>
        /// <param name="serializedParameters"></param>
        /// <returns></returns>
        public Hashtable DeserializeParameters(string serializedParameters)
        {
            // Null or empty text gives an empty table, not null. A never-saved component therefore
            // merges as a table with no entries.
            if (serializedParameters == null || serializedParameters == String.Empty)
            {
                return new Hashtable();
            }
            else
            {
                // DTD processing is prohibited and no resolver is set, so a document that has a
                // DOCTYPE makes the reader throw and no external resource is fetched.
                var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                using (XmlReader reader = XmlReader.Create(new StringReader(serializedParameters), settings))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(OrderedTable));
                    OrderedTable ot = serializer.Deserialize(reader) as OrderedTable;
                    return ot.Hashtable;
                }
            }
        }

        #endregion


        #region ViewState Stuff to help build the parameter controls dynamically...
        /// <summary>
        /// On Before page_load
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreLoad(EventArgs e)
        {
            if (Page.IsPostBack)
            {
                // Rebuilding here, after view state is loaded but before Page_Load and the click
                // handlers run, recreates the parameter inputs with their original IDs. They pick
                // up their posted values, so the handlers can read what the user entered.
                if (ViewState["DynamicControls"] != null)
                {
                    foreach (DictionaryEntry dynamicControl in (ListDictionary)ViewState["DynamicControls"])
                    {
                        BuildParameterControl((ReportParameter)dynamicControl.Value, null);
                    }
                }
            }
            base.OnPreLoad(e);
        }
        #endregion

        #region Refresh Event
        /// <summary>
        /// Refresh the reporting services report
        /// </summary>
        /// <param name="sender">Object sender</param>
        /// <param name="e">Event paramter</param>
        protected void uxbtn_Refresh_Click(object sender, EventArgs e)
        {
            // Refreshes only while the report is shown and no error message is visible.
            if (!uxPanelMessage.Visible && uxpn_ReportViewer.Visible)
            {
                // load the data part of the struct
                var ls2 = new PortalComponentLoadSpan();
                ls2.Parameter_1.Load = true;
                ls2.Parameter_2.Load = true;
                var plt = PortalComponentService.Get(id_Portal, ls2);
                // Uses the path and values stored in the record, not the controls. An empty
                // Parameter_2 becomes an empty table, so the report is refreshed with no
                // parameters set.
                ChangeReportSettings(
                    plt.Parameter_1, 
                    DeserializeParameters(plt.Parameter_2));
            }
        }
        #endregion
    }
}
