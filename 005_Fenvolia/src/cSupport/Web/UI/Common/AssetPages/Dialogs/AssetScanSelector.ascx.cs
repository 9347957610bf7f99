#region Using Directives

using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Fenvolia.cAsset.Facade.Schema;
using Fenvolia.cAsset.Framework.Scanners;
using Fenvolia.cAsset.Utilities;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI.WebControls;
using Fenvolia.Exceptions;
using System.Text;
using System.Data;
using mivaTix.Framework.Web;
using System.Threading;
using System.Web;
using AssetType = Fenvolia.cAsset.Facade.Schema.AssetType;
#endregion

namespace Fenvolia.cSupport.Web.UI.Common.AssetPages.Dialogs
{
    #region Classes

    /// <summary>
    /// Code-behind for the AssetScanSelector page that allows a support rep
    /// to select the elements they wish to include in a Dynamic Inventory Scan.
    /// </summary>
    public class AssetScanSelector : LicensedPageBase
    {
        #region Controls

        //
        // COMPUTER SYSTEMS
        //
        /// <summary> Infrared Devices CheckBox</summary>
        protected CheckBox cbInfraredDevices;

        /// <summary> IDE Controllers CheckBox</summary>
        protected CheckBox cbIdeControllers;

        /// <summary> Floppy Drives CheckBox</summary>
        protected CheckBox cbFloppyDrives;

        /// <summary> Floppy Controllers CheckBox</summary>
        protected CheckBox cbFloppyControllers;

        /// <summary> Port Connectors CheckBox</summary>
        protected CheckBox cbPortConnectors;

        /// <summary> Parallel Ports CheckBox</summary>
        protected CheckBox cbParallelPorts;

        /// <summary> Serial Ports CheckBox</summary>
        protected CheckBox cbSerialPorts;

        /// <summary> Modems CheckBox</summary>
        protected CheckBox cbModems;

        /// <summary> Desktop Monitors CheckBox</summary>
        protected CheckBox cbDesktopMonitors;

        /// <summary> Video Controllers CheckBox</summary>
        protected CheckBox cbVideoControllers;

        /// <summary> CD/ROM Drvies CheckBox</summary>
        protected CheckBox cbCdRomDrives;

        /// <summary> BIOS CheckBox</summary>
        protected CheckBox cbBios;

        /// <summary> Services CheckBox</summary>
        protected CheckBox cbServices;

        /// <summary> PCMCIA Controllers CheckBox</summary>
        protected CheckBox cbPcmciaControllers;

        /// <summary> Pointing Devices CheckBox</summary>
        protected CheckBox cbPointingDevices;

        /// <summary> Keyboards CheckBox</summary>
        protected CheckBox cbKeyboards;

        /// <summary> Physical Memory CheckBox</summary>
        protected CheckBox cbPhysicalMemory;

        /// <summary> Computer System CheckBox</summary>
        protected CheckBox cbComputerSystem;

        /// <summary> Network Adapters CheckBox</summary>
        protected CheckBox cbNetworkAdapters;

        /// <summary> Processors CheckBox</summary>
        protected CheckBox cbProcessors;

        /// <summary> Disk Drives CheckBox</summary>
        protected CheckBox cbDiskDrives;

        /// <summary> Logical Drives CheckBox</summary>
        protected CheckBox cbLogicalDrives;

        /// <summary> SoftwareTitles</summary>
        protected CheckBox cbSoftwareTitles;

        /// <summary> Processes CheckBox</summary>
        protected CheckBox cbProcesses;

        /// <summary> HotFixes CheckBox</summary>
        protected CheckBox cbHotFixes;

        /// <summary> System Slots CheckBox</summary>
        protected CheckBox cbSystemSlots;

        /// <summary> OperatingSystem CheckBox</summary>
        protected CheckBox cbOperatingSystem;

        /// <summary> 
        /// DNS Hostname Text Box for the hosting machine address
        /// </summary>
        protected TextBox tbHost;

        /// <summary>
        /// Text box that contains the user name that will be used for the scan
        /// </summary>
        protected TextBox tbUser;

        /// <summary>
        /// The password associated with the user name that will perform the scan.
        /// </summary>
        protected TextBox tbPass;

        /// <summary>The SNMP community string used by the remote device.</summary>
        protected TextBox tbComm;

        /// <summary>The placehodler that allows scanning with user provided credential
        /// if the asset type in particular are pc asset.</summary>
        protected PlaceHolder phUseDefaultCredentials;

        /// <summary> Radio button for use default scan credential</summary>
        protected HtmlInputRadioButton rbUseDefaultYes;

        /// <summary> Radio button for use non default scan credential</summary>
        protected HtmlInputRadioButton rbUseDefaultNo;

        protected Section computerSystemsSection;

        protected Section systemPortsSection;
        protected Section peripheralsSection;
        protected Section hardwareControllersSection;
        protected Section systemHardwareSection;
        protected Section drivesSection;

        /// <summary> The button used to trigger the scan event </summary>
        protected HtmlInputButton btnScan;

        /// <summary>Hidden controlthat holds the incident number, if any, of the incident associated with the scan</summary>
        protected HtmlInputHidden txtIncidentNumber;

        /// <summary>Hidden control used to hold the workItemType to which the scan is linked.</summary>
        protected HtmlInputHidden uxHidden_WorkItemType;

        /// <summary>Hidden control used to hold the asset ID, if available, of the asset being scanned</summary>
        protected HtmlInputHidden txtAssetGUID;

        /// <summary>Hidden control used to hold the asset type ID, if available, of the asset being scanned</summary>
        protected HtmlInputHidden txtAssetTypeID;

        protected HtmlGenericControl uxDiv_Help;

        #endregion Controls

        #region Member Variables

        /// <summary>Holds the host name of the PC to scan.</summary>
        private String host;

        /// <summary>Holds the username with sufficient permissions to scan the remote device.</summary>
        private String username;

        /// <summary>Holds the password of the user that is scanning the remote device.</summary>
        private String password;

        /// <summary>the Snmp community string for the remote device</summary>
        private String snmpCommunityString;

        /// <summary>Holds a reference to the scan object that has been instantiated</summary>
        private Scan scan;

        /// <summary>
        /// Holds references to the value of the enables asset types that the user has selected.
        /// </summary>
        private AssetType assetTypes;

        /// <summary>Holds the identifier of the saved dynamic asset scan.</summary>
        private int _dynamicAssetScanID;

        #endregion Member Variables

        #region Events

        #region Page Events

        /// <summary>
        /// Called by the runtime when the page loads. On every request the permission is
        /// checked; on the first the query string values are stored in the hidden controls, the
        /// default scan credentials of the asset type are offered when available and the
        /// check/uncheck links of the sections are set.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event arguments.</param>
        private void Page_Load(object sender, EventArgs e)
        {
            Context.Response.Cache.SetCacheability(HttpCacheability.NoCache);

            if (!IsPostBack)
            {
                uxDiv_Help.Visible = !SysConfig.License.IsAssetManagementOnly;

                if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan))
                {
                    DenyPermission();
                }

                if (Request.QueryString["incidentNumber"] != null)
                {
                    txtIncidentNumber.Value = Request.QueryString["incidentNumber"];
                }

                if (Request.QueryString["workItemType"] != null)
                {
                    uxHidden_WorkItemType.Value = Request.QueryString["workItemType"];
                }

                if (Request.QueryString["assetGUID"] != null)
                {
                    txtAssetGUID.Value = Request.QueryString["assetGUID"];
                }

                if (Request.QueryString["assetTypeID"] != null)
                {
                    txtAssetTypeID.Value = Request.QueryString["assetTypeID"];
                    DataRow assetTypeRow = GetAssetTypeInfo();

                    if (assetTypeRow != null && !(assetTypeRow["IS_PC_ASSET"] is DBNull) && bool.Parse(assetTypeRow["IS_PC_ASSET"].ToString()))
                    {
                        if (assetTypeRow["SCAN_ID"].ToString() != string.Empty)
                        {
                            phUseDefaultCredentials.Visible = true;
                            this.Page.ClientScript.RegisterStartupScript(this.GetType(), "UseDefault", "<script type=\"text/javascript\" language=\"javascript\">UseDefaultCredentials(true);</script>");
                        }

                        if (assetTypeRow["SNMP_COMMUNITY"].ToString() != string.Empty)
                        {
                            tbComm.Text = assetTypeRow["SNMP_COMMUNITY"].ToString();
                        }
                    }
                }

                computerSystemsSection.TitleItems = "<img alt=\"Uncheck All\" src=\"../Image/unchecked.gif\" onclick=\"onSectionClick('tblComputerSystems', false)\" />&nbsp;&nbsp;" +
                                                            "<img alt=\"Check All\" src=\"../image/checked.gif\" onclick=\"onSectionClick('tblComputerSystems', true)\" />";

                peripheralsSection.TitleItems = "<img alt=\"Uncheck All\" src=\"../Image/unchecked.gif\" onclick=\"onSectionClick('tblPeripherals', false)\" />&nbsp;&nbsp;" +
                                                     "<img alt=\"Check All\" src=\"../image/checked.gif\" onclick=\"onSectionClick('tblPeripherals', true)\" />&nbsp;";

                systemPortsSection.TitleItems = "<img alt=\"Uncheck All\" src=\"../Image/unchecked.gif\" onclick=\"onSectionClick('tblSystemPorts', false)\" />&nbsp;&nbsp;" +
                                                     "<img alt=\"Check All\" src=\"../image/checked.gif\" onclick=\"onSectionClick('tblSystemPorts', true)\" />&nbsp;";

                systemHardwareSection.TitleItems = "<img alt=\"Uncheck All\" src=\"../Image/unchecked.gif\" onclick=\"onSectionClick('tblSystemHardware', false)\" />&nbsp;&nbsp;" +
                                                      "<img alt=\"Check All\" src=\"../image/checked.gif\" onclick=\"onSectionClick('tblSystemHardware', true)\" />&nbsp;";

                hardwareControllersSection.TitleItems = "<img alt=\"Uncheck All\" src=\"../Image/unchecked.gif\" onclick=\"onSectionClick('tblHhardwareControllers', false)\" />&nbsp;&nbsp;" +
                                                              "<img alt=\"Check All\" src=\"../image/checked.gif\" onclick=\"onSectionClick('tblHhardwareControllers', true)\" />&nbsp;";

                drivesSection.TitleItems = "<img alt=\"Uncheck All\" src=\"../Image/unchecked.gif\" onclick=\"onSectionClick('tblDrives', false)\" />&nbsp;&nbsp;" +
                                                "<img alt=\"Check All\" src=\"../image/checked.gif\" onclick=\"onSectionClick('tblDrives', true)\" />&nbsp;";
            }
            else if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan))
            {
                DenyPermission();
            }
        }

        /// <summary>
        ///This method retrive the asset type based on ID
        /// </summary>
        private DataRow GetAssetTypeInfo()
        {
            DataSet ds = null;
            DataRow assetType = null;
            AssetTypeProxyService assetTypeService = new AssetTypeProxyService();

            try
            {
                ds = assetTypeService.GetAssetTypeByID(txtAssetTypeID.Value);
            }
            finally { assetTypeService.Dispose(); }

            if (ds.Tables.Count > 0 && ds.Tables["ASSET_TYPES"].Rows.Count > 0)
            {
                assetType = ds.Tables["ASSET_TYPES"].Rows[0];
            }

            return assetType;
        }

        /// <summary>
        /// Redirect to the Permission Denied page
        /// </summary>
        private void DenyPermission()
        {
            Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
        }

        #region scan progress

        /// <summary>
        /// This method writes the beginning of the status table that shows the progress of the scan
        /// </summary>
        private void RenderContent()
        {
            Response.Write("<html>\n");

            Response.Write("   <head>\n");
            Response.Write("\t<script type=\"text/javascript\" src=\"../../script/jquery-1.3.2.min.js\"></script>\n");
            Response.Write("   </head>\n");
            Response.Write("   <body class=\"clsDialog\"\n");
            Response.Write("\t\tstyle=\"margin-bottom: 10px; margin-top: 10px; filter: progid:DXImageTransform.Microsoft.Gradient(GradientType=0, StartColorStr='#9CB8D2', EndColorStr='#F1F3F5');\">\n");
            Response.Write("      <table cellpadding=\"10\" style=\"width: 100%; height: 100%; border: 0;\">\n");
            Response.Write("         <tr style=\"height: 100%; width: 100%\" align=\"center\">\n");
            Response.Write("            <td width=\"100%\" height=\"100%\" valign=\"middle\">\n");
            Response.Write("               <table border=\"0\" cellpadding=\"20\" cellspacing=\"2\">\n");
            Response.Write("                  <tr>\n");
            Response.Write("                     <td id=\"diaplayArea\">\n");
            Response.Write("                        <table style=\"width: 375px; height: 1px; border: 0;\" valigh=\"middle\">\n");
            Response.Write("                           <tr style=\"height: 100%; width: 100%\" align=\"center\">\n");
            Response.Write("                              <td width=\"100%\" height=\"100%\" valign=\"middle\" nowrap>\n");
            Response.Write("                                 &nbsp;<span style=\"font-family: tahoma; font-size:11px; font-weight:bold;\">Scanning host " + HttpUtility.HtmlEncode(host) + "</span>&nbsp;\n");
            Response.Write("                              </td>\n");
            Response.Write("                           </tr>\n");
            Response.Write("                           <tr style=\"height: 100%; width: 100%\" align=\"center\">\n");
            Response.Write("                              <td width=\"100%\" height=\"100%\" valign=\"middle\" nowrap>\n");
            Response.Write("                                 &nbsp;<img alt=\"Scanning...\" src=\"../../image/imgProgressBar.gif\" />&nbsp;\n");
            Response.Write("                              </td>\n");
            Response.Write("                           </tr>\n");
            Response.Write("                           <tr style=\"height: 100%; width: 100%\" align=\"center\">\n");
            Response.Write("                              <td width=\"100%\" height=\"100%\" valign=\"middle\" nowrap>\n");
            Response.Write("                                 <span style=\"font-family: tahoma; font-size:11px; font-weight:normal;\" id=\"message\">Initializing...</span>&nbsp;\n");
            Response.Write("                              </td>\n");
            Response.Write("                           </tr>\n");
            Response.Write("                           <tr style=\"height: 100%; width: 100%\" align=\"center\">\n");
            Response.Write("                              <td width=\"100%\" height=\"100%\" valign=\"middle\" nowrap>\n");
            Response.Write("                                &nbsp;<span style=\"font-family: tahoma; font-size:10px; font-weight:normal;\" id=\"messageDetail\"></span>&nbsp;\n");
            Response.Write("                              </td>\n");
            Response.Write("                           </tr>\n");
            Response.Write("                        </table>\n");
            Response.Write("                     </td>\n");
            Response.Write("                  </tr>\n");
            Response.Write("               </table>\n");
            Response.Write("            </td>\n");
            Response.Write("         </tr>\n");
            Response.Write("      </table>\n");
            Response.Write("   </body>\n");
            Response.Write("</html>\n");

            Context.Response.Flush();
        }

        /// <summary>
        /// This method writes JavaScript to the response stream that causes the supplied message to be
        /// written to the window that displays the progress of the scan.
        /// </summary>
        /// <param name="message"></param>
        private void RenderMessage(string message)
        {
            RenderMessage(message, "");
        }

        /// <summary>
        /// This method writes JavaScript to the response stream that causes the supplied message and 
        /// details to be written to the window that displays the progress of the scan.
        /// </summary>
        /// <param name="message">A short status message indicating the current status of the scan.</param>
        /// <param name="messageDetail">Details as appropriate to the message.</param>
        private void RenderMessage(string message, string messageDetail)
        {
            message = message.Replace("'", "");
            messageDetail = messageDetail.Replace("'", "");
            Response.Write("\n<script type=\"text/javascript\" language=\"Javascript\">");
            Response.Write(string.Format("$('#message').text('{0}');", message));
            Response.Write(string.Format("$('#messageDetail').text('{0}');", messageDetail));
            Response.Write("</script>");
            Response.Flush();
        }

        /// <summary>
        /// Update the status bar message to reflect the progress of the current scan.
        /// </summary>
        /// <param name="e">The scan event arguments.</param>
        private void UpdateStatusMessage(ScanEventArgs e)
        {
            RenderMessage(e.Message);
        }

        /// <summary>
        /// Update the status bar message to reflect the progress of the current scan.
        /// </summary>
        /// <param name="e">The status event arguments.</param>
        private void UpdateStatusMessage(StatusEventArgs e)
        {
            RenderMessage(e.StatusMessage, e.StatusDetail);
        }

        /// <summary>
        /// Render the scan error message in the message pane.
        /// </summary>
        /// <param name="innerHTML">String representing the HTML that should be displayed in the message pane.</param>
        private void DisplayError(string innerHTML)
        {
            Response.Write("\n<script type=\"text/javascript\" language=\"Javascript\">\n");
            Response.Write("$('#diaplayArea').html('");
            Response.Write("<table class=\"clsBorderPane\" style=\"height: 200px; width: 375px; border: 0;\" cellpadding=\"10\" cellspacing=\"0\">");
            Response.Write("<tr valign=\"center\" align=\"middle\" style=\"height: 1%\"><td bgcolor=\"#6699CC\" align=\"middle\" valign=\"center\">");
            Response.Write("<span style=\"color:White; font-family: tahoma; font-size:11px; font-weight:bold;\">Error");
            Response.Write("</span>&nbsp;</td></tr><tr bgcolor=\"white\" style=\"height: 98%; width: 100%\">");
            Response.Write("<td class=\"clsHeader\" width=\"100%\" height=\"100%\" valign=\"middle\"><span id=\"messageDetail\" style=\"font-family: tahoma; font-size:11px;\">");
            Response.Write(innerHTML);
            Response.Write("</span></td></tr><tr bgcolor=\"white\" valign=\"center\" align=\"middle\" style=\"height: 1%;\"><td class=\"clsHeader\" align=\"middle\" valign=\"center\">");
            Response.Write("<input class=\"sysButton\" onclick=\"window.history.back();\" type=\"button\" value=\"Back\" />");
            Response.Write("</td></tr></table>');\n");
            Response.Write("</script>");
            Response.Flush();
        }

        /// <summary>
        /// Render the exception message in the message pane.
        /// </summary>
        /// <param name="e">The ScanExceptionEventArgs containing the details of the exception.</param>
        private void DisplayException(ScanExceptionEventArgs e)
        {
            StringBuilder sb =
                new StringBuilder(
                    "An error occurred while performing a Dynamic Scan of Host Address: ");
            sb.Append(e.Host);
            sb.Append("<br /><br />");
            if (e.Exception is AssetException)
            {
                sb.Append(e.Message.Replace("'", ""));
                sb.Append("<br /><br />");
            }

            sb.Append("Details are listed in the iSupport event log in the Configuration module.");

            DisplayError(sb.ToString());
            sb = new StringBuilder();
            sb.Append("An error occurred while performing a Dynamic Scan of Host Address ");
            sb.Append(e.Host);

            ExceptionManager.Publish(new FenvoliaException(sb.ToString(), e.Exception));
        }

        /// <summary>
        /// When the asset scan completes succesffuly, store the information in the Asset database.
        /// </summary>
        /// <param name="e">The Asset object created by the scan process.</param>
        private void OnScanCompleate(ScanCompleteEventArgs e)
        {
            RenderMessage(e.Message);

            scan.ScanBegin -= UpdateStatusMessage;
            scan.ScanException -= DisplayException;
            scan.ScanStatusChange -= UpdateStatusMessage;
            scan.StatusChange -= UpdateStatusMessage;
            scan.ScanSuccess -= OnScanCompleate;

            using (DynamicAssetScanProxyService proxy = new DynamicAssetScanProxyService())
            {
                try
                {
                    Fenvolia.cAsset.Facade.Schema.Asset scanResults = (Fenvolia.cAsset.Facade.Schema.Asset)e.ScanResults;
                    _dynamicAssetScanID = proxy.SaveScan(scanResults, e.Timestamp, CurrentRepProxyService.SupportRepresentative.Identifier);

                    if (!(txtIncidentNumber.Value == string.Empty) && (!string.IsNullOrEmpty(uxHidden_WorkItemType.Value)))
                    {
                        string historyEvent = "Scan performed on " + scanResults.ComputerSystem.Name.Text;
                        if (uxHidden_WorkItemType.Value == EntityTypes.Incident.ToString())
                        {
                            HistoryEntryData newHistoryEntry = new HistoryEntryData();
                            newHistoryEntry.DateCreated = e.Timestamp;
                            newHistoryEntry.IncidentNumber = txtIncidentNumber.Value;
                            newHistoryEntry.RepID = CurrentRepProxyService.SupportRepresentative.Identifier;
                            newHistoryEntry.Entry = historyEvent;

                            using (HistoryProxyService SaveHistoryService = new HistoryProxyService())
                            {
                                SaveHistoryService.SaveEntryToHistory(Fenvolia.cSupport.Data.Proxy.HistoryTypes.IncidentAudit, newHistoryEntry);
                            }
                        }
                        else if (uxHidden_WorkItemType.Value == EntityTypes.Problem.ToString())
                        {
                            ProblemAuditHistory problemHistory = new ProblemAuditHistory();
                            problemHistory.CreatedDate = e.Timestamp;
                            problemHistory.ProblemNumber = txtIncidentNumber.Value;
                            problemHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                            problemHistory.Entry = historyEvent;
                            ProblemAuditHistoryService.Save(problemHistory);
                        }
                        else if (uxHidden_WorkItemType.Value == EntityTypes.Change.ToString())
                        {
                            ChangeAuditHistory changeAudit = new ChangeAuditHistory();
                            changeAudit.CreatedDate = e.Timestamp;
                            changeAudit.ChangeNumber = txtIncidentNumber.Value;
                            changeAudit.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                            changeAudit.Entry = historyEvent;
                            ChangeAuditHistoryService.Save(changeAudit);
                        }

                        Response.Write("<script type=\"text/javascript\" language=\"Javascript\">if(typeof(window.opener.ReloadPage) != 'undefined')window.opener.ReloadPage();</script>");
                        Response.Flush();
                    }

                }
                catch (Exception ngwiex)
                {
                    DisplayError(HttpUtility.HtmlEncode(ngwiex.Message.Replace("\r\n", "<br />")));
                    ExceptionManager.Publish(ngwiex);
                    Response.End();
                }
            }

            Thread.Sleep(1000);
            RedirectPage();
        }

        private void RedirectPage()
        {
            StringBuilder sb = new StringBuilder("<script type=\"text/javascript\" language=\"Javascript\">this.document.location.replace(\"AssetScanResults.aspx?dynamicScanID=");
            sb.Append(_dynamicAssetScanID);
            if (txtAssetGUID.Value != string.Empty)
            {
                sb.Append("&assetGUID=");
                sb.Append(HttpUtility.UrlEncode(txtAssetGUID.Value));
            }

            if (txtIncidentNumber.Value != string.Empty)
            {
                sb.Append("&incidentNumber=");
                sb.Append(HttpUtility.UrlEncode(txtIncidentNumber.Value));
            }

            if (uxHidden_WorkItemType.Value != string.Empty)
            {
                sb.Append("&workItemType=");
                sb.Append(HttpUtility.UrlEncode(uxHidden_WorkItemType.Value));
            }

            sb.Append("\")</script>");
            Response.Write(sb.ToString());
            Response.Flush();

        }

        #endregion scan progress

        #endregion Page Events

        #region Control Event Handlers

        /// <summary>
        /// btnScan Server Click event handler to create the Dynamic Asset Inventory scan
        /// </summary>
        /// <param name="sender">the object that raised the event</param>
        /// <param name="e">the event arbuments</param>
        private void btnScan_ServerClick(Object sender, EventArgs e)
        {
            this.Context.Response.BufferOutput = true;
            host = tbHost.Text;
            RenderContent();

            try
            {
                host = tbHost.Text;

                //  check whether local host
                //  - if localhost is true and request is not from a local host, do not let it scan
                if (IpUtilities.IsLocalHost(host) && !IpUtilities.IsLocalHost(Request.UserHostAddress))
                {
                    DisplayError("The iSupport Server can only be scanned from a browser session on the server.");
                    Response.End();
                }

                if (phUseDefaultCredentials.Visible && rbUseDefaultYes.Checked)
                {
                    DataRow assetType = GetAssetTypeInfo();
                    username = assetType["SCAN_ID"].ToString();
                    password = assetType["SCAN_PASSWORD"].ToString();
                    password = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(password));
                    string comm = assetType["SNMP_COMMUNITY"].ToString();
                    snmpCommunityString = string.IsNullOrEmpty(comm) ? "public" : comm;
                }
                else
                {
                    username = tbUser.Text;
                    password = tbPass.Text;
                    snmpCommunityString = tbComm.Text;
                }

                scan = new Scan(
                    username,
                    password,
                    snmpCommunityString,
                    host,
                    "",
                    Guid.Empty,
                    assetTypes);

                scan.Timeout = new TimeSpan(0, 0, 10);

                scan.ScanBegin += UpdateStatusMessage;
                scan.ScanException += DisplayException;
                scan.ScanStatusChange += UpdateStatusMessage;
                scan.StatusChange += UpdateStatusMessage;
                scan.ScanSuccess += OnScanCompleate;

                assetTypes = (AssetType)0; //clear out the bitwise working value
                //ComputerSystem is the only mandatory asset type, the others are optional
                assetTypes = AssetType.COMPUTER_SYSTEM;

                //COMPUTER SYSTEMS
                if (cbInfraredDevices.Checked)
                {
                    assetTypes = assetTypes | AssetType.INFRARED_DEVICES;
                }

                if (cbIdeControllers.Checked)
                {
                    assetTypes = assetTypes | AssetType.IDE_CONTROLLERS;
                }

                if (cbFloppyDrives.Checked)
                {
                    assetTypes = assetTypes | AssetType.FLOPPY_DRIVES;
                }

                if (cbFloppyControllers.Checked)
                {
                    assetTypes = assetTypes | AssetType.FLOPPY_CONTROLLERS;
                }

                if (cbPortConnectors.Checked)
                {
                    assetTypes = assetTypes | AssetType.PORT_CONNECTORS;
                }

                if (cbParallelPorts.Checked)
                {
                    assetTypes = assetTypes | AssetType.PARALLEL_PORTS;
                }

                if (cbSerialPorts.Checked)
                {
                    assetTypes = assetTypes | AssetType.SERIAL_PORTS;
                }

                if (cbModems.Checked)
                {
                    assetTypes = assetTypes | AssetType.MODEMS;
                }

                if (cbSystemSlots.Checked)
                {
                    assetTypes = assetTypes | AssetType.SYSTEM_SLOTS;
                }

                if (cbDesktopMonitors.Checked)
                {
                    assetTypes = assetTypes | AssetType.DESKTOP_MONITORS;
                }

                if (cbVideoControllers.Checked)
                {
                    assetTypes = assetTypes | AssetType.VIDEO_CONTROLLERS;
                }

                if (cbCdRomDrives.Checked)
                {
                    assetTypes = assetTypes | AssetType.CDROM_DRIVES;
                }

                if (cbBios.Checked)
                {
                    assetTypes = assetTypes | AssetType.BIOS;
                }

                if (cbServices.Checked)
                {
                    assetTypes = assetTypes | AssetType.BASE_SERVICES;
                }

                if (cbPcmciaControllers.Checked)
                {
                    assetTypes = assetTypes | AssetType.PCMCIA_CONTROLLERS;
                }

                if (cbPointingDevices.Checked)
                {
                    assetTypes = assetTypes | AssetType.POINTING_DEVICES;
                }

                if (cbKeyboards.Checked)
                {
                    assetTypes = assetTypes | AssetType.KEYBOARDS;
                }

                if (cbPhysicalMemory.Checked)
                {
                    assetTypes = assetTypes | AssetType.PHYSICAL_MEMORY_DEVICES;
                }

                if (cbComputerSystem.Checked)
                {
                    assetTypes = assetTypes | AssetType.COMPUTER_SYSTEM;
                }

                if (cbNetworkAdapters.Checked)
                {
                    assetTypes = assetTypes | AssetType.NETWORK_ADAPTERS;
                }

                if (cbProcessors.Checked)
                {
                    assetTypes = assetTypes | AssetType.PROCESSORS;
                }

                if (cbDiskDrives.Checked)
                {
                    assetTypes = assetTypes | AssetType.DISK_DRIVES;
                }

                if (cbLogicalDrives.Checked)
                {
                    assetTypes = assetTypes | AssetType.LOGICAL_DRIVES;
                }

                if (cbSoftwareTitles.Checked)
                {
                    assetTypes = assetTypes | AssetType.SOFTWARE_TITLES;
                }

                if (cbProcesses.Checked)
                {
                    assetTypes = assetTypes | AssetType.PROCESSES;
                }

                if (cbHotFixes.Checked)
                {
                    assetTypes = assetTypes | AssetType.HOT_FIXES;
                }

                if (cbOperatingSystem.Checked)
                {
                    assetTypes = assetTypes | AssetType.OPERATING_SYSTEM;
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception ngwiex)
            {
                DisplayError(HttpUtility.HtmlEncode(ngwiex.Message.Replace("\r\n", "<br />")));
                ExceptionManager.Publish(ngwiex);
                Response.End();
            }

            scan.Execute(assetTypes);
            Response.End();
        }

        #endregion Control Event Handlers

        #endregion Events

        #region Web Form Designer generated code

        #region OnInit

        /// <summary>
        /// Raises the Init event to initialize the contained controls. 
        /// </summary>
        /// <param name="e">E.</param>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            btnScan.ServerClick += btnScan_ServerClick;
            Load += Page_Load;
        }

        #endregion OnInit

        #endregion Web Form Designer generated code
    }

    #endregion Classes
}
