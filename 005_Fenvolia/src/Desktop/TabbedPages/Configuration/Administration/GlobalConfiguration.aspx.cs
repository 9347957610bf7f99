/*
 * Serves the administration page that edits global configuration. On first load it copies stored
 * settings from SysConfig into toggles, text boxes and lists, and hides feature rows that the
 * license type does not cover. On submit it gathers the controls into a GlobalConfigData, saves it
 * through ConfigProxyService and refreshes SysConfig. If incident approvals are being turned off
 * while incidents, changes or purchases still await approval, the save stops and a client script
 * is called instead. The cancel-approvals button then cancels every pending item and re-runs the
 * submit handler with a flag that skips that check. The custom spelling dictionary moves between a
 * text file and a comma-separated hidden field.
 */
#region using

using System;
using System.IO;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Telerik.Web.UI;
using Fenvolia.cSupport.Web.UI;
using System.Collections;
using Fenvolia.cSupport.Data.Proxy;
using System.Web.UI;
using Fenvolia.Desktop.UserControls.Configuration;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

#endregion

namespace Fenvolia.Desktop.TabbedPages.Configuration.Administration
{
    /// <summary>
    /// Page code-behind for the global settings form; the license checks and SysConfig access it
    /// uses come from LicensedPageBase.
    /// </summary>
    public class GlobalConfiguration : LicensedPageBase
    {
        #region private properties

        /// <summary>
        /// ViewState key under which ValuePath keeps its string between postbacks.
        /// </summary>
        private const string valuePathConstant = "valuePath";

        /// <summary>
        /// Lives only for one request because a new page instance serves each request.
        /// uxButton_CancelApprovals_Click sets it just before calling the submit handler, so that
        /// call skips the pending-approval check it has already dealt with.
        /// </summary>
        private bool alreadyCancelled;

        #endregion

        #region controls

        /// <summary>
        /// Control fields bound by ID to the page markup. Placeholders wrap rows that Page_Load
        /// hides by license type, and toggles use the On property for their boolean state.
        /// </summary>
        protected RadTabStrip uxRadTabStrip;
        protected RadMultiPage uxRadMultiPage;
        protected RadPageView uxPageViewBasics;
        protected System.Web.UI.WebControls.Label uxLabel_TechURL;
        protected System.Web.UI.WebControls.TextBox uxTextBox_TechURL;
        protected System.Web.UI.WebControls.Label uxLabel_LoginTimeOut;
        protected System.Web.UI.WebControls.TextBox uxTextBox_LoginTimeOut;
        protected System.Web.UI.WebControls.Label uxLabel_CustomDict;
        protected System.Web.UI.WebControls.TextBox uxTextBox_CurWord;
        protected System.Web.UI.WebControls.ListBox uxListBox_Words;
        protected System.Web.UI.WebControls.Label uxLabel_EmailNotifyAddress;
        protected System.Web.UI.WebControls.TextBox uxTextBox_EmailNotifyAddress;
        protected System.Web.UI.WebControls.Label uxLabel_UseLocalIISSMTP;
        protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_UseLocalIISSMTP;
        protected System.Web.UI.WebControls.Label uxLabel_OutboundMailServer;
        protected System.Web.UI.WebControls.TextBox uxTextBox_OutboundMailServer;
        protected System.Web.UI.WebControls.Label uxLabel_OutboundMailPortNumber;
        protected System.Web.UI.WebControls.TextBox uxTextBox_OutboundMailPortNumber;
        protected System.Web.UI.WebControls.Label uxLabel_OutboundMailUseSMTPAuthentication;
        protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_OutboundMailUseSMTPAuthentication;
        protected System.Web.UI.WebControls.Label uxLabel_OutboundMailUserName;
        protected System.Web.UI.WebControls.TextBox uxTextBox_OutboundMailUserName;
        protected System.Web.UI.WebControls.Label uxLabel_OutboundMailPassword;
        protected System.Web.UI.WebControls.HyperLink uxHyperLink_OutboundMailPassword;
        protected System.Web.UI.WebControls.Label uxLabel_OutboundMailConnectionEncryptionType;
        protected System.Web.UI.WebControls.RadioButtonList uxRadioButtonList_OutboundMailConnectionEncryptionType;
        protected RadPageView uxPageViewFunctionality;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_MobileDesktop;
        protected System.Web.UI.WebControls.Label uxLabel_UseMobileDesktop;
        protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_UseMobileDesktop;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_MobileOptions;
        protected System.Web.UI.WebControls.Label uxLabel_MobileDesktopUrl;
        protected System.Web.UI.WebControls.TextBox uxTextBox_MobileDesktopUrl;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_EndUserDesktop;
        protected System.Web.UI.WebControls.Label uxLabel_UseEUD;
        protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_UseEUD;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_EUDOptions;
        protected System.Web.UI.WebControls.Label uxLabel_EUDURL;
        protected System.Web.UI.WebControls.TextBox uxTextBox_EUDURL;
        protected System.Web.UI.WebControls.Label uxLabel_UsePermissions;
        protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_UsePermissions;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Categories;
        protected System.Web.UI.WebControls.Label uxLabel_UseCategories;
        protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_UseCategories;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_CategoryOptions;
        protected System.Web.UI.WebControls.Label uxLabel_CategoryDepth;
        protected System.Web.UI.WebControls.DropDownList uxDropDownList_CategoryDepth;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_CMDB;
        protected System.Web.UI.WebControls.Label uxLabel_UseCMDB;
        protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_UseCMDB;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_ServiceCatalogs;
        protected System.Web.UI.WebControls.Label uxLabel_UseServiceCatalogs;
        protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_UseServiceCatalogs;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Asset;
        protected System.Web.UI.WebControls.Label uxLabel_UseAsset;
        protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_UseAsset;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Purchasing;
        protected System.Web.UI.WebControls.Label uxLabel_UsePurchasing;
        protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_UsePurchasing;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Survey;
        protected System.Web.UI.WebControls.Label uxLabel_UseSurvey;
        protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_UseSurvey;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_SurveyOptions;
        protected System.Web.UI.WebControls.Label uxLabel_SurveyURL;
        protected System.Web.UI.WebControls.TextBox uxTextBox_SurveyURL;
        protected System.Web.UI.WebControls.Label uxLabel_SurveyExistingQuestionsEdit;
        protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_SurveyExistingQuestionsEdit;
        protected System.Web.UI.WebControls.Label uxLabel_OthersToNotifyQuestion;
        protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_OthersToNotifyQuestion;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Approvals;
        protected System.Web.UI.WebControls.Label uxLabel_IncidentApprovals;
        protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_IncidentApprovals;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_ServiceDeskFeatures;
        protected System.Web.UI.WebControls.Label uxLabel_ProblemManagement;
        protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_ProblemManagement;
        protected System.Web.UI.WebControls.Label uxLabel_ChangeManagement;
        protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_ChangeManagement;
        protected System.Web.UI.WebControls.Label uxLabel_UseSilverlightCharts;
        protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_UseSilverlightCharts;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_ServiceContracts;
        protected System.Web.UI.WebControls.Label uxLabel_UseServiceContracts;
        protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_UseServiceContracts;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_MultiLevelCompanies;
        protected System.Web.UI.WebControls.Label uxLabel_UseMultiLevelCompanies;
        protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_UseMultiLevelCompanies;
        protected System.Web.UI.WebControls.Button uxButton_Submit;
        /// <summary>
        /// Carries the custom dictionary as one comma-separated string, filled by LoadDictWords and
        /// read back by SaveDictWords.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_DictionaryWords;
        /// <summary>
        /// These three hidden fields carry counts of service catalog entries linked to change
        /// templates, purchase templates and configuration items; Page_Load fills them.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_SCEWithChangeTemplateCount;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_SCEWithPurchaseTemplateCount;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_SCEWithConfigurationItemCount;
        /// <summary>
        /// Its click runs uxButton_CancelApprovals_Click, which cancels pending approvals and then
        /// saves.
        /// </summary>
        protected System.Web.UI.WebControls.Button uxButton_CancelApprovals;

        #endregion

        #region page events

        /// <summary>
        /// Fills the controls from stored configuration only on the first request. On postbacks the
        /// controls keep their posted values and only the local SMTP toggle is recomputed.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (this.Page.IsPostBack)
            {
                // Runs before the click handlers in the page lifecycle, so the submit handler sees
                // the local SMTP toggle derived from the posted server text. Blank or
                // whitespace-only text turns local SMTP on.
                uxToggleButton_UseLocalIISSMTP.On = uxTextBox_OutboundMailServer.Text.Trim() == "";
            }
            else
            {
                #region page being loaded first time

                // adjust display for license type
                if (SysConfig.License.LicenseType != LicenseProvider.LicenseTypes.Full)
                {
                    // Any license other than Full hides the service desk feature, purchasing and
                    // CMDB rows. The toggles below are still loaded and later submitted.
                    uxPlaceHolder_ServiceDeskFeatures.Visible = false;
                    uxPlaceHolder_Purchasing.Visible = false;
                    uxPlaceHolder_CMDB.Visible = false;
                }
                if (SysConfig.License.LicenseType == LicenseProvider.LicenseTypes.Limited)
                {
                    // Limited licenses also hide the mobile row. Because this branch skips the
                    // mobile load below, the mobile toggle and URL keep their markup defaults
                    // here.
                    uxPlaceHolder_MobileDesktop.Visible = false;
                }
                else if (SysConfig.License.LicenseType == LicenseProvider.LicenseTypes.AssetManagement)
                {
                    // The AssetManagement license hides most feature rows on top of the non-Full
                    // ones.
                    uxPlaceHolder_MobileDesktop.Visible = false;
                    uxPlaceHolder_EndUserDesktop.Visible = false;
                    uxPlaceHolder_Categories.Visible = false;
                    uxPlaceHolder_Approvals.Visible = false;
                    uxPlaceHolder_ServiceContracts.Visible = false;
                    uxPlaceHolder_MultiLevelCompanies.Visible = false;
                    uxPlaceHolder_Asset.Visible = false;
                    uxPlaceHolder_Survey.Visible = false;
                }
                else
                {
                    // Mobile settings are read into the controls only for license types that are
                    // neither Limited nor AssetManagement.
                    uxToggleButton_UseMobileDesktop.On = SysConfig.Global.MobileDesktopEnabled;
                    InitUIComponent(uxTextBox_MobileDesktopUrl, SysConfig.Global.MobileDesktopURL);
                }

                InitUIComponent(uxTextBox_TechURL, SysConfig.Global.TechClientURL);
                InitUIComponent(uxTextBox_EUDURL, SysConfig.Global.UserClientURL);

                InitUIComponent(uxTextBox_EmailNotifyAddress, SysConfig.Global.DefaultOutboundEmailAccount.OutboundReplyToAddress);

                uxToggleButton_UseCategories.On = SysConfig.Incident.Categories.Enabled;
                // Stored depth is one-based and the dropdown index is zero-based; for example,
                // depth 2 selects index 1, the second item. The dropdown's items must be in depth
                // order.
                uxDropDownList_CategoryDepth.SelectedIndex = SysConfig.Incident.Categories.Depth - 1;
                uxToggleButton_UseEUD.On = SysConfig.Global.EUDEnabled;
                uxToggleButton_UseAsset.On = SysConfig.Asset.Enabled;
                uxToggleButton_UsePurchasing.On = SysConfig.Global.UsePurchasingDatabaseValue;
                uxTextBox_LoginTimeOut.Text = SysConfig.Global.LoginTimeOut.ToString();
                uxToggleButton_UsePermissions.On = SysConfig.Global.PermissionsEnabled;
                uxToggleButton_UseSurvey.On = SysConfig.Survey.Enabled;
                uxToggleButton_SurveyExistingQuestionsEdit.On = SysConfig.Survey.QuestionEditEnabled;
                InitUIComponent(uxTextBox_SurveyURL, SysConfig.Global.SurveyClientURL);
                uxToggleButton_OthersToNotifyQuestion.On = SysConfig.Global.OthersToNotifyEnabled;
                uxToggleButton_IncidentApprovals.On = SysConfig.Incident.Approvals.Enabled;
                uxToggleButton_ProblemManagement.On = SysConfig.Global.UseProblemManagementDatabaseValue;
                uxToggleButton_ChangeManagement.On = SysConfig.Global.UseChangeManagementDatabaseValue;
                uxToggleButton_UseSilverlightCharts.On = SysConfig.Global.UseSilverlightCharts;
                uxToggleButton_UseServiceContracts.On = SysConfig.Global.UseServiceContracts;
                uxToggleButton_UseCMDB.On = SysConfig.Global.UseCMDBDatabaseValue;
                uxToggleButton_UseServiceCatalogs.On = SysConfig.Global.UseServiceCatalogsDatabaseValue;
                uxToggleButton_UseMultiLevelCompanies.On = SysConfig.Global.UseMultiLevelCompanies;

                //outbound email settings
                if (SysConfig.Global.DefaultOutboundEmailAccount.OutboundMailServer == "")
                {
                    uxToggleButton_UseLocalIISSMTP.On = true;
                    uxRadioButtonList_OutboundMailConnectionEncryptionType.SelectedValue = "0";
                    uxToggleButton_OutboundMailUseSMTPAuthentication.On = false;
                }
                else
                {
                    uxToggleButton_UseLocalIISSMTP.On = false;
                    uxTextBox_OutboundMailServer.Text = SysConfig.Global.DefaultOutboundEmailAccount.OutboundMailServer;
                }
                uxToggleButton_OutboundMailUseSMTPAuthentication.On = SysConfig.Global.DefaultOutboundEmailAccount.OutboundUseSMTPAuthentication;
                // Clears any earlier selection first, so only the item that matches the stored
                // encryption type ends up selected.
                uxRadioButtonList_OutboundMailConnectionEncryptionType.ClearSelection();
                // List item values are the encryption enum's integer values written as strings, so
                // the stored enum is cast to int before matching.
                uxRadioButtonList_OutboundMailConnectionEncryptionType.SelectedValue = ((int)SysConfig.Global.DefaultOutboundEmailAccount.OutboundMailConnectionEncryptionType).ToString();
                InitUIComponent(uxTextBox_OutboundMailUserName, SysConfig.Global.DefaultOutboundEmailAccount.OutboundUsername);
                InitUIComponent(uxTextBox_OutboundMailPortNumber, SysConfig.Global.DefaultOutboundEmailAccount.OutboundPortNumber);

                // Fills the dictionary hidden field from the dictionary file, if that file exists.
                LoadDictWords();

                // The counts are queried only when service catalogs are on. Otherwise each field
                // is "0" and no query runs.
                if (uxToggleButton_UseServiceCatalogs.On)
                {
                    uxHiddenField_SCEWithChangeTemplateCount.Value = ServiceCatalogEntryService.GetEntriesWithChangeTemplateCount().ToString();
                    uxHiddenField_SCEWithPurchaseTemplateCount.Value = ServiceCatalogEntryService.GetEntriesWithPurchaseTemplateCount().ToString();
                    uxHiddenField_SCEWithConfigurationItemCount.Value = ServiceCatalogEntryService.GetEntriesWithConfigurationItemCount().ToString();
                }
                else
                {
                    uxHiddenField_SCEWithChangeTemplateCount.Value = "0";
                    uxHiddenField_SCEWithPurchaseTemplateCount.Value = "0";
                    uxHiddenField_SCEWithConfigurationItemCount.Value = "0";
                }

                #endregion
            }

        }

        #endregion

        #region controlevents
        /// <summary>
        /// Builds the full settings object from the controls. It then either stops to have the
        /// client confirm cancelling pending approvals, or writes the dictionary file and saves and
        /// reloads the configuration.
        /// </summary>
        protected void uxButton_Submit_Click(object sender, EventArgs e)
        {

            // save changes
            GlobalConfigData configToSubmit = new GlobalConfigData();
            ConfigProxyService prox = new ConfigProxyService();

            // * GlobalConfigData Properties *

            //GlobalData
            configToSubmit.TechURL.Value = uxTextBox_TechURL.Text;
            // The mobile and end-user URLs are read from their text boxes even when license rules
            // hid those rows.
            configToSubmit.MobileURL.Value = uxTextBox_MobileDesktopUrl.Text;
            configToSubmit.EndUserURL.Value = uxTextBox_EUDURL.Text;
            configToSubmit.SurveyEndUserURL = uxTextBox_SurveyURL.Text;
            configToSubmit.EmailReplyTo.Value = uxTextBox_EmailNotifyAddress.Text;
            configToSubmit.CategoriesEnabled.Value = uxToggleButton_UseCategories.On;
            // Sends the selected item's value string, not its index, so the value of each dropdown
            // item must be the depth itself.
            configToSubmit.CategorizationDepth = uxDropDownList_CategoryDepth.SelectedItem.Value;
            configToSubmit.AssetEnabled = uxToggleButton_UseAsset.On;
            // int.Parse throws FormatException for blank or non-numeric text. This handler does
            // not catch it, so the request ends before anything is saved.
            configToSubmit.LoginTimeOut = int.Parse(uxTextBox_LoginTimeOut.Text);
            configToSubmit.PermissionsEnabled = uxToggleButton_UsePermissions.On;
            configToSubmit.MobileEnabled.Value = uxToggleButton_UseMobileDesktop.On;
            // Can force the end-user desktop off and queue an alert when the license does not
            // allow it.
            configToSubmit.EUDEnabled.Value = ValidateEUDUsage();
            configToSubmit.SurveyEnabled = uxToggleButton_UseSurvey.On;
            configToSubmit.OthersToNotifyEnabled = uxToggleButton_OthersToNotifyQuestion.On;
            // Not shown on this page: the stored setting is saved again as it is.
            configToSubmit.AllowImageUploads = SysConfig.Global.AllowImageUploads;
            configToSubmit.ApprovalsEnabled.Value = uxToggleButton_IncidentApprovals.On;
            configToSubmit.UseProblemManagement.Value = uxToggleButton_ProblemManagement.On;
            configToSubmit.UseChangeManagement.Value = uxToggleButton_ChangeManagement.On;
            configToSubmit.UseSilverlightCharts.Value = uxToggleButton_UseSilverlightCharts.On;
            configToSubmit.UseServiceContracts.Value = uxToggleButton_UseServiceContracts.On;
            configToSubmit.UseCMDB.Value = uxToggleButton_UseCMDB.On;
            configToSubmit.UseServiceCatalogs.Value = uxToggleButton_UseServiceCatalogs.On;
            configToSubmit.UseMultiLevelCompanies.Value = uxToggleButton_UseMultiLevelCompanies.On;

            // ch 1279 - check for approvals pending if approvals are being turned off
            if (!alreadyCancelled && SysConfig.Incident.Approvals.Enabled && !configToSubmit.ApprovalsEnabled.Value)
            {
                // if approvals are pending then a confirmation will be popped and the 'already cancelled' flag set
                bool needToConfirm = false;
                bool incidentPending = false;
                bool changePending = false;
                bool purchasePending = false;

                // Loads pending incidents with a load span built with false, and uses only the
                // count of the result.
                IncidentLoadSpan iLs = new IncidentLoadSpan(false);
                IncidentCollection incidentsPendingApproval = Fenvolia.cSupport.Services.IncidentCollectionService.GetIncidentsPendingApproval(iLs);
                if (incidentsPendingApproval.Count > 0)
                {
                    needToConfirm = true;
                    incidentPending = true;
                }

                // Changes and purchases are checked only when the stored configuration has those
                // modules on. The values submitted on the form play no part in this check.
                if (SysConfig.Global.UseChangeManagement)
                {
                    ChangeLoadSpan cLs = new ChangeLoadSpan(false);
                    ChangeCollection changesPendingApproval = Fenvolia.cSupport.Services.ChangeCollectionService.GetChangesPendingApproval(cLs);
                    if (changesPendingApproval.Count > 0)
                    {
                        needToConfirm = true;
                        changePending = true;
                    }
                }

                if (SysConfig.Global.UsePurchasing)
                {
                    PurchaseLoadSpan pLs = new PurchaseLoadSpan(false);
                    PurchaseCollection purchasesPendingApproval = Fenvolia.cSupport.Services.PurchaseCollectionService.GetPurchasesPendingApproval(pLs);
                    if (purchasesPendingApproval.Count > 0)
                    {
                        needToConfirm = true;
                        purchasePending = true;
                    }
                }

                // confirm the trigger to cancel
                if (needToConfirm)
                {
                    // Hands the three flags to the client function as "True" or "False" strings.
                    // For example, pending incidents only gives
                    // handleApprovalChange('True','False','False').
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "approvalWarning", string.Format("handleApprovalChange('{0}','{1}','{2}');", incidentPending.ToString(), changePending.ToString(), purchasePending.ToString()), true);
                    // Returns before any save and before the dictionary is written, so nothing
                    // from this submit is kept until the client goes on to the cancel-approvals
                    // path.
                    return;
                }
            }   // end ch 1279

            // survey
            if (configToSubmit.SurveyEnabled)
            {
                // Question editing is submitted only while surveys are on. Otherwise the toggle is
                // switched off on the page and SurveyQuestionEditEnabled is not assigned.
                configToSubmit.SurveyQuestionEditEnabled = uxToggleButton_SurveyExistingQuestionsEdit.On;
            }
            else
            {
                uxToggleButton_SurveyExistingQuestionsEdit.On = false;
            }

            //asset
            if (configToSubmit.AssetEnabled)
            {
                // Purchasing is taken from its toggle only when asset management is on. Otherwise
                // the toggle is reset and UsePurchasing is not assigned.
                configToSubmit.UsePurchasing.Value = uxToggleButton_UsePurchasing.On;
            }
            else
            {
                uxToggleButton_UsePurchasing.On = false;
            }

            //outbound email
            if (uxToggleButton_UseLocalIISSMTP.On)
            {
                // Local SMTP sends blank server and user name, no authentication, no encryption
                // and port 25, the standard SMTP port. The controls are reset to match.
                configToSubmit.OutboundMailServer.Value = "";
                configToSubmit.OutboundMailUserName.Value = "";
                configToSubmit.OutboundMailUseSMTPAuthentication.Value = false;
                configToSubmit.OutboundMailConnectionEncryptionType.Value = OutboundEmailConnectionEncryptionTypes.None;
                configToSubmit.OutboundMailPortNumber.Value = 25;

                uxToggleButton_OutboundMailUseSMTPAuthentication.On = false;
                uxRadioButtonList_OutboundMailConnectionEncryptionType.SelectedValue = "0";
            }
            else
            {
                // Server and user name are trimmed. The encryption value comes from the list's
                // integer string, for example "0" casts back to the enum value 0.
                configToSubmit.OutboundMailServer.Value = uxTextBox_OutboundMailServer.Text.Trim();
                configToSubmit.OutboundMailUserName.Value = uxTextBox_OutboundMailUserName.Text.Trim();
                configToSubmit.OutboundMailUseSMTPAuthentication.Value = uxToggleButton_OutboundMailUseSMTPAuthentication.On;
                configToSubmit.OutboundMailConnectionEncryptionType.Value = (OutboundEmailConnectionEncryptionTypes)int.Parse(uxRadioButtonList_OutboundMailConnectionEncryptionType.SelectedValue);
                // A blank or non-numeric port throws here, as the login timeout parse does.
                configToSubmit.OutboundMailPortNumber.Value = int.Parse(uxTextBox_OutboundMailPortNumber.Text);
                // Without SMTP authentication, encryption is always submitted as None, whatever
                // the list showed, and the list is reset to "0".
                if (!uxToggleButton_OutboundMailUseSMTPAuthentication.On)
                {
                    uxRadioButtonList_OutboundMailConnectionEncryptionType.SelectedValue = "0";
                    configToSubmit.OutboundMailConnectionEncryptionType.Value = OutboundEmailConnectionEncryptionTypes.None;
                }
            }

            // keep track of any changed configuration values that require further updates
            //   this could change to a more generic method if necessary
            if (SysConfig.Global.LoginTimeOut != configToSubmit.LoginTimeOut)
            {
                // The timestamp is stamped on SysConfig.Global only when the timeout really
                // changes, and before the save and refresh below.
                SysConfig.Global.LoginTimeOutLastUpdated = DateTime.Now;
            }
            // The permissions timestamp moves only on an off-to-on switch. Turning permissions off
            // does not touch it.
            if (!SysConfig.Global.PermissionsEnabled && configToSubmit.PermissionsEnabled)
            {
                SysConfig.Global.PermissionsLastUpdated = DateTime.Now;
            }

            //save dict
            SaveDictWords();

            // save all, reload and indicate to the client
            try
            {
                // The save can throw. The finally block still disposes the proxy, but the refresh
                // and the success alert are then skipped. The dictionary file has already been
                // written by this point.
                prox.SaveGlobalConfigSettings(configToSubmit);
                // Reloads SysConfig so that later reads of SysConfig see the values just saved.
                SysConfig.Refresh();
                // The startup script shows the saved message and sets the client variable
                // handleChange to false.
                ScriptManager.RegisterStartupScript(this, this.GetType(), "confirmSubmitJS", string.Format("alert('Your configuration changes have been saved and will take effect immediately.');handleChange = false;"), true);
            }
            finally
            {
                prox.Dispose();
            }

        }

        /// <summary>
        /// Runs the cancel steps for items that the submit handler found pending approval, then
        /// saves. It repeats the same module checks, so the items cancelled here match the ones
        /// counted there.
        /// </summary>
        protected void uxButton_CancelApprovals_Click(object sender, EventArgs e)
        {
            // ch 1279 - global config cancel approvals processing

            // set already cancelled to true
            alreadyCancelled = true;

            // for each incident pending approval, do the cancel processing (set the incident to closed, send deny notification, adjust history)
            IncidentLoadSpan iLs = new IncidentLoadSpan(false);
            // Unlike the count-only query in the submit handler, this load span also loads status
            // type, closed date, source and current workflow group for each incident before it is
            // passed to CancelApproval.
            iLs.Status.Type.Load = true;
            iLs.ClosedDate.Load = true;
            iLs.Source.Load = true;
            iLs.CurrentWorkflowGroup.Load = true;
            IncidentCollection incidentsPendingApproval = Fenvolia.cSupport.Services.IncidentCollectionService.GetIncidentsPendingApproval(iLs);
            foreach (var inc in incidentsPendingApproval)
            {
                // Each item is cancelled with a new SupportRepresentative and a fixed reason text.
                IncidentService.CancelApproval(inc, new SupportRepresentative(), "Incident approval functionality disabled in Global Configuration.");
            }

            // for each change pending approval, do the cancel processing
            if (SysConfig.Global.UseChangeManagement)
            {
                ChangeLoadSpan cLs = new ChangeLoadSpan(false);
                cLs.Status.Type.Load = true;
                cLs.ClosedDate.Load = true;
                cLs.CurrentWorkflowGroup.Load = true;
                ChangeCollection changesPendingApproval = Fenvolia.cSupport.Services.ChangeCollectionService.GetChangesPendingApproval(cLs);
                foreach (var ch in changesPendingApproval)
                {
                    ChangeService.CancelApproval(ch, new SupportRepresentative(), "Change approval functionality disabled in Global Configuration.");
                }
            }

            // for each purchase pending approval, do the cancel processing
            if (SysConfig.Global.UsePurchasing)
            {
                PurchaseLoadSpan pLs = new PurchaseLoadSpan(false);
                pLs.Status.Type.Load = true;
                pLs.ClosedDate.Load = true;
                pLs.CurrentWorkflowGroup.Load = true;
                PurchaseCollection purchasesPendingApproval = Fenvolia.cSupport.Services.PurchaseCollectionService.GetPurchasesPendingApproval(pLs);
                foreach (var p in purchasesPendingApproval)
                {
                    PurchaseService.CancelApproval(p, new SupportRepresentative(), "Purchase approval functionality disabled in Global Configuration.");
                }
            }

            //submit
            uxButton_Submit_Click(sender, e);

            // end ch 1279
        }
        #endregion

        #region protected properties

        /// <summary>
        /// String kept in ViewState under valuePathConstant. The first read with nothing stored
        /// writes an empty string there and returns it, so later reads find a value.
        /// </summary>
        public string ValuePath
        {
            get
            {
                var value = string.Empty;

                if (this.ViewState[valuePathConstant] == null)
                {
                    this.ViewState[valuePathConstant] = value;
                }
                else
                {
                    value = (string)this.ViewState[valuePathConstant];
                }

                return value;
            }
            set
            {
                this.ViewState[valuePathConstant] = value;
            }
        }

        /// <summary>
        /// Reads the dictionary file beside the configuration data, one word per line, and joins
        /// the words with commas into the hidden field. For example, lines "alpha" and "beta"
        /// become "alpha,beta,", and the trim makes that "alpha,beta".
        /// </summary>
        private void LoadDictWords()
        {
            // A relative path given to Server.MapPath resolves against the current page's folder,
            // so it depends on where this page sits in the site.
            var path = Server.MapPath(@"../../../../Configuration/data");
            path = Path.Combine(path, "en-US-CustomDictionary.txt");

            try {
                // If the file is missing, the hidden field keeps its markup value.
                if (File.Exists(path)) {
                    var sr = new StreamReader(path);
                    uxHiddenField_DictionaryWords.Value = "";
                    // The list box is emptied here but not filled in this method.
                    uxListBox_Words.Items.Clear();

                    string line;
                    while ((line = sr.ReadLine()) != null) {
                        uxHiddenField_DictionaryWords.Value += line + ",";
                    }

                    uxHiddenField_DictionaryWords.Value = uxHiddenField_DictionaryWords.Value.TrimEnd(',');

                    sr.Close();
                }
            }
            catch (Exception error) {
                // Backslashes are escaped first so that the backslashes added for quotes and line
                // breaks are not doubled. The result is then safe to place inside a single-quoted
                // JavaScript alert.
                string errMsg = error.Message.Replace(@"\", @"\\");
                errMsg = errMsg.Replace(@"'", @"\'").Replace("\r", @"\r").Replace("\n", @"\n");
                string jserrDictload = "alert('" + errMsg + "');";
                ScriptManager.RegisterStartupScript(this, this.GetType(), "jserrDictload", jserrDictload, true);
            }
        }

        /// <summary>
        /// Splits the hidden field on commas, sorts the words and overwrites the dictionary file
        /// with one word per line. It then rewrites the hidden field in the same sorted order.
        /// </summary>
        private void SaveDictWords()
        {
            ArrayList newDictArray = new ArrayList();
            var path = Server.MapPath(@"../../../../Configuration/data");
            path = Path.Combine(path, "en-US-CustomDictionary.txt");
            StreamWriter sw;

            // The comma split keeps empty pieces. An empty value gives a single empty word, which
            // is written as one blank line.
            if (uxHiddenField_DictionaryWords.Value != null) {
                var _arrCapsDict = uxHiddenField_DictionaryWords.Value.Split(',');
                foreach (string key in _arrCapsDict) {
                    newDictArray.Add(key);
                }

                // Default string comparison. For example, "pear,apple" is written as apple then
                // pear, and the hidden field becomes "apple,pear".
                newDictArray.Sort();
                
                try {
                    if (!File.Exists(path)) {
                        // Makes sure the file exists before the writer opens it.
                        File.Create(path).Close();
                    }

                    // append false replaces the whole file, so words missing from the hidden field
                    // are dropped from the dictionary.
                    sw = new StreamWriter(path, false);

                    uxHiddenField_DictionaryWords.Value = "";
                    foreach (var word in newDictArray) {
                        sw.WriteLine(word);
                        uxHiddenField_DictionaryWords.Value += word + ",";
                    }

                    uxHiddenField_DictionaryWords.Value = uxHiddenField_DictionaryWords.Value.TrimEnd(',');

                    sw.Flush();
                    sw.Close();
                }
                catch (Exception error) {
                    // Same escaping order as in LoadDictWords, but under its own script key so the
                    // two alerts do not replace each other.
                    string errMsg = error.Message.Replace(@"\", @"\\");
                    errMsg = errMsg.Replace(@"'", @"\'").Replace("\r", @"\r").Replace("\n", @"\n");
                    string jserrDict = "alert('" + errMsg + "');";
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "jserrDict", jserrDict, true);
                }
            }
        }

        /// <summary>
        /// Returns the value to submit for the end-user desktop. If the license does not allow it,
        /// the result is false, the toggle is switched off and an alert is queued; otherwise it is
        /// the toggle's state.
        /// </summary>
        private bool ValidateEUDUsage()
        {
            if (!SysConfig.License.EudUsagePermitted)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "eudUsageDeniedJS", "alert(\"The current iSupport license does not permit usage of end user functionality.\");", true);
                uxToggleButton_UseEUD.On = false;
                return false;
            }
            return uxToggleButton_UseEUD.On;
        }

        #endregion
    }
}
