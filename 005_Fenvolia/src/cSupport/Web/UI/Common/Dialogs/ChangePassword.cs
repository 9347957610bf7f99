/*
 * Runs a dialog page that takes a new password typed twice and, on postback, saves it to whichever
 * store the "type" query value names, reporting each outcome by writing a JavaScript alert script
 * into the response. For most types Page_Load checks the entry itself against the optional
 * "numChars" query value and then calls UpdatePassword. The three email types skip that check, and
 * inside UpdatePassword they run HanldleErrorCases instead. UpdatePassword switches on "type",
 * reads the record id through GetId, and passes the password to a proxy service, an entity service
 * or config storage, for some types hashed or Base64-encoded first.
 */
namespace Fenvolia.cSupport.Web.UI.Common.Dialogs
{
	using System;
	using System.Data;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using Fenvolia.cSupport.Data.Proxy;
	using Fenvolia.cSupport.Web.UI;
    using System.Text;

	using Entities = Fenvolia.cSupport.Entities;
	using Framework = global::mivaTix.Framework.Web;
	using Services = Fenvolia.cSupport.Services;

    public partial class ChangePassword : LicensedPageBase
    {
        #region Page
        protected HtmlInputButton btnOK;
        /// <summary>
        /// On postback tbPassword supplies the value that gets saved, and tbPasswordValidate holds
        /// the confirmation copy compared against it.
        /// </summary>
        protected TextBox tbPassword;
        protected TextBox tbPasswordValidate;
        protected Label lblPassword;
        protected Label lblPasswordValidate;

        /// <summary>
        /// Does nothing on the first render. On postback, exactly one of its two blocks runs,
        /// because the second block's condition is the exact opposite of the first's.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            // On the email path these stay empty, so UpdatePassword receives "". The email cases
            // read tbPassword.Text directly rather than the argument.
            string inputText = string.Empty;
            string inputTextValidation = string.Empty;
            // Execute the following logic for Post Backs only
            if (IsPostBack)
            {
                // The email types are validated later, by HanldleErrorCases inside UpdatePassword,
                // so this block is skipped for them.
                if (!IsEmailInboundCase() && !IsEmailOutboundCase() && !IsDefaultOutboundEmailCase())
                {
                    // Determine number of characters for validation
                    int numChars = 0;
                    // With "numChars" absent or empty the minimum stays 0, so any length passes. A
                    // value int.Parse cannot read throws out of Page_Load.
                    string strNumChars = Request.QueryString["numChars"];
                    if (strNumChars != null && strNumChars != string.Empty)
                    {
                        numChars = int.Parse(strNumChars);
                    }
                    // The length checks and the saved value use trimmed text, but the match test
                    // below compares the untrimmed Text. So "abc " against "abc" is rejected as
                    // not valid.
                    inputText = this.tbPassword.Text.Trim();
                    inputTextValidation = this.tbPasswordValidate.Text.Trim();

                    // Example: numChars=8 and "secret1" (7 characters) gives the alert and stops.
                    // The message says "must be 8", but any length of 8 or more passes.
                    if (inputText.Length < numChars)
                    {
                        Response.Write(@"<script type=""text/javascript"" language=""Javascript"">alert('Password must be " + numChars + " characters in length.');</script>");
                        return;
                    }
                    else if (inputTextValidation.Length == 0 && numChars > 0)
                    {
                        Response.Write("<script type=\"text/javascript\" language=\"Javascript\">alert('Your entry must be validated.');</script>");
                        return;
                    }
                    else if (this.tbPassword.Text == this.tbPasswordValidate.Text)
                    {
                        // Both the success and failure alerts also close the window. The mismatch
                        // alert below leaves it open for another try.
                        bool status = UpdatePassword(inputText);
                        if (status)
                        {
                            Response.Write("<script type=\"text/javascript\" language=\"Javascript\">alert('Password successfully reset.');self.close();</script>");
                        }
                        else
                        {
                            Response.Write("<script type=\"text/javascript\" language=\"Javascript\">alert('Password unsuccessfully reset.');self.close();</script>");
                        }
                    }
                    else
                    {
                        Response.Write("<script type=\"text/javascript\" language=\"Javascript\">alert('Your entry was not valid.  Re-enter.');</script>");
                        return;
                    }
                }

                // Only success writes an alert here. A validation failure has already been
                // reported by HanldleErrorCases, and a failed save by the catch blocks in
                // UpdatePassword, so neither adds anything at this point.
                if (IsEmailInboundCase() || IsEmailOutboundCase() || IsDefaultOutboundEmailCase())
                {
                    {
                        bool status = UpdatePassword(inputText);
                        if (status)
                        {
                            Response.Write("<script type=\"text/javascript\" language=\"Javascript\">alert('Password successfully reset.');self.close();</script>");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The comparison is exact and case-sensitive. A missing "type" gives null, which matches
        /// nothing, so each of these three helpers returns false.
        /// </summary>
        public bool IsEmailInboundCase()
        {
            string strType =  Request.QueryString.Get("type");
            if (strType == "EmailAccountInboundPassword")
            {
                return true;
            }
            return false;
        }

        public bool IsEmailOutboundCase()
        {
            string strType = Request.QueryString.Get("type");
            if (strType == "EmailAccountOutboundPassword")
            {
                return true;
            }
            return false;
        }

        public bool IsDefaultOutboundEmailCase()
        {
            string strType = Request.QueryString.Get("type");
            if (strType == "DefaultOutboundPassword")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Repeats Page_Load's checks but returns false instead of stopping the page, and true when
        /// the entry may be saved. Its mismatch message differs from Page_Load's.
        /// </summary>
        public bool HanldleErrorCases()
        {
            string inputText = string.Empty;
            string inputTextValidation = string.Empty;

            // Same rule as Page_Load: a missing or empty "numChars" means no minimum, and a
            // non-numeric value throws.
            int numChars = 0;
            string strNumChars = Request.QueryString["numChars"];
            if (strNumChars != null && strNumChars != string.Empty)
            {
                numChars = int.Parse(strNumChars);
            }
            inputText = this.tbPassword.Text.Trim();
            inputTextValidation = this.tbPasswordValidate.Text.Trim();

            if (inputText.Length < numChars)
            {
                Response.Write(@"<script type=""text/javascript"" language=""Javascript"">alert('Password must be " + numChars + " characters in length.');</script>");
                return false;
            }
            else if (inputTextValidation.Length == 0 && numChars > 0)
            {
                Response.Write("<script type=\"text/javascript\" language=\"Javascript\">alert('Your entry must be validated.');</script>");
                return false;
            }
            else if (this.tbPassword.Text != this.tbPasswordValidate.Text)
            {
                Response.Write("<script type=\"text/javascript\" language=\"Javascript\">alert('Your entries did not match.  Re-enter.');</script>");
                return false;
            }

            return true;
        }
        #endregion

        /// <summary>
        /// Returns true only when the case for "type" saved the password. An unknown type, or an id
        /// the case rejects, returns false without writing anything here. Cases backed by a proxy
        /// return whatever the proxy reports; entity-service cases return true unless Save throws.
        /// </summary>
        public bool UpdatePassword(string password)
        {
            bool success = false;
            int id;
            Fenvolia.cSupport.Data.Proxy.DataProxyService dataProxyService = null;
            string passwordToSave = null;
            string passwordEncrpted = null;

            //variables for being used in email scenario
            bool isOutBoundEmailPasswordValidated;
            bool isDefaultOutboundEmailPasswordValidated;

            try
            {
                // There is no default branch, so an unmatched or missing "type" leaves success
                // false.
                switch (Request.QueryString.Get("type"))
                {
                    case "CustEUDPassword":
                        dataProxyService = new CustomerProxyService();
                        id = GetId();
                        if (id != 0)
                        {
                            // Stores the MD5 digest that HashPasswordForStoringInConfigFile
                            // produces (an uppercase hex string), not the password text.
                            success = ((CustomerProxyService)dataProxyService).UpdatePassword(id.ToString(), System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(password, "md5"));
                        }

                        break;
                    case "RepLoginPassword":
                        dataProxyService = new RepProxyService();
                        id = GetId();
                        if (id != 0)
                        {
                            // Unlike the customer case, the password is passed through as given,
                            // with no hashing in this method.
                            success = ((RepProxyService)dataProxyService).UpdatePassword(id, password);
                        }
                        break;
                    case "EmailAccountInboundPassword":
                        // This call is the only validation the email types get. Any alert about
                        // length or mismatch comes from it, and a false result skips the save.
                        isOutBoundEmailPasswordValidated = this.HanldleErrorCases();
                        id = GetId();
                        if (isOutBoundEmailPasswordValidated && id > 0)
                        {
                            #region Email account inbound Password
                            // Reads the raw, untrimmed box text, because the password argument is
                            // empty on this path.
                            passwordToSave = tbPassword.Text;
                            // Base64 of the UTF-8 bytes, so "abc" is stored as "YWJj".
                            passwordEncrpted = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(passwordToSave)); 
                            var account = new Entities.EmailServerAccount(id);
                            account.Password = passwordEncrpted;
                            try
                            {
                                // Set before Save so that a throw is the only way it ends up
                                // false, via the catch.
                                success = true;
                                Services.EmailServerAccountService.Save(account); 
                            }
                            catch
                            {
                                success = false;
                                // Page_Load writes nothing further when success is false, so this
                                // is the only failure message for the email types.
                                Response.Write("<script type=\"text/javascript\" language=\"Javascript\">alert('Password unsuccessfully reset.');self.close();</script>");
                            }
                            #endregion
                        }
                        break;
                    case "EmailAccountOutboundPassword":
                        isOutBoundEmailPasswordValidated = this.HanldleErrorCases();
                        id = GetId();
                        if (isOutBoundEmailPasswordValidated && id > 0)
                        {
                            #region Email account outbound Password
                            passwordToSave = tbPassword.Text;
                            passwordEncrpted = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(passwordToSave));
                            // Same flow as the inbound case, but the value goes to
                            // OutboundPassword.
                            var account = new Entities.EmailServerAccount(id);
                            account.OutboundPassword = passwordEncrpted;
                            try
                            {
                                success = true;
                                Services.EmailServerAccountService.Save(account);
                            }
                            catch
                            {
                                success = false;
                                Response.Write("<script type=\"text/javascript\" language=\"Javascript\">alert('Password unsuccessfully reset.');self.close();</script>");
                            }
                            #endregion
                        }
                        break;
                    case "DefaultOutboundPassword":
                        isDefaultOutboundEmailPasswordValidated = this.HanldleErrorCases();
                        // Needs no id, because it writes a single system setting.
                        if (isDefaultOutboundEmailPasswordValidated)
                        {
                            #region Default Outbound Password
                            dataProxyService = new Fenvolia.cSupport.Data.Proxy.ConfigProxyService();
                            success = ((ConfigProxyService)dataProxyService).SaveConfigPassword(PasswordType.SMTPServerPassword, this.tbPassword.Text);
                            // Runs after every validated save attempt in this case, whatever
                            // SaveConfigPassword returned.
                            Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Refresh(); 
                            #endregion
                        }
                        break;
                    case "AssetScanPassword":

                        dataProxyService = new AssetTypeProxyService();
                        id = GetId();
                        if (id != 0)
                        {
                            success = ((AssetTypeProxyService)dataProxyService).UpdatePassword(id, password);
                        }
                        break;
                    case "WmiAuthPassword":
                        #region WMI Authentication Password

                        // An id that is present but not numeric passes this test, then GetId turns
                        // it into 0 and the save is skipped.
                        if (Request.QueryString.Get("id") != null && Request.QueryString.Get("id") != string.Empty)
                        {
                            var password_encoded = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(password));

                            id = GetId();
                            if (id > 0)
                            {
                                var scanDefinition = new Entities.InventoryScanDefinition(id);
                                scanDefinition.WMIPassword = password_encoded;
                                try
                                {
                                    // Save comes before success = true, so a throw leaves success
                                    // false and reports through the catch.
                                    Fenvolia.cSupport.Services.InventoryScanDefinitionService.Save(scanDefinition);
                                    success = true;
                                }
                                catch
                                {
                                    success = false;
                                    Response.Write("<script type=\"text/javascript\" language=\"Javascript\">alert('Password unsuccessfully reset.');self.close();</script>");
                                }
                            }
                        }
                        
                        #endregion

                        break;
                    case "AdAuthPassword":
                        #region AD Authentication Password

                        if (Request.QueryString.Get("id") != null && Request.QueryString.Get("id") != string.Empty)
                        {
                            // Encoded the same way as the WMI password: Base64 of the UTF-8 bytes
                            // of the trimmed text from Page_Load.
                            var passwordEncrypted = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(password));

                            id = GetId();
                            if (id > 0)
                            {
                                var defination = new Entities.InventoryScanDefinition(id);
                                defination.ADPassword = passwordEncrypted;

                                try
                                {
                                    Services.InventoryScanDefinitionService.Save(defination);
                                    success = true;
                                }
                                catch
                                {
                                    success = false;
                                    Response.Write("<script type=\"text/javascript\" language=\"Javascript\">alert('Password unsuccessfully reset.');self.close();</script>");
                                }
                            }
                        }

                        #endregion
                        break;
                    case "ADSyncPassword":
                        #region AD Sync Password
                        dataProxyService = new Fenvolia.cSupport.Data.Proxy.ConfigProxyService();
                        id = GetId();
                        // Here id != 0 is the test, so a negative id is passed on, whereas the
                        // email and scan-definition cases require id > 0.
                        if (id != 0)
                        {
                            success = ((ConfigProxyService)dataProxyService).SaveConfigPassword(PasswordType.ADSyncPassword, password, id);
                        }
                        #endregion
                        break;
                    case "LdapSyncPassword":
                        #region LDAP Sync Password
                        dataProxyService = new Fenvolia.cSupport.Data.Proxy.ConfigProxyService();
                        id = GetId();
                        if (id != 0)
                        {
                            success = ((ConfigProxyService)dataProxyService).SaveConfigPassword(PasswordType.LdapSyncPassword, password, id);
                        }
                        #endregion
                        break;
                    case "NABSyncPassword":
                        #region NAB Sync Password
                        dataProxyService = new Fenvolia.cSupport.Data.Proxy.ConfigProxyService();
                        // NAB and both CRM passwords are single settings saved without an id.
                        success = ((ConfigProxyService)dataProxyService).SaveConfigPassword(PasswordType.NABSyncPassword, password);
                        #endregion
                        break;
                    case "CRMSQLPassword":
                        #region CRM SQL Password
                        dataProxyService = new Fenvolia.cSupport.Data.Proxy.ConfigProxyService();
                        success = ((ConfigProxyService)dataProxyService).SaveConfigPassword(PasswordType.CRMSqlPassword, password);
                        #endregion
                        break;
                    case "CRMUserPassword":
                        #region CRM User Password
                        dataProxyService = new Fenvolia.cSupport.Data.Proxy.ConfigProxyService();
                        success = ((ConfigProxyService)dataProxyService).SaveConfigPassword(PasswordType.CRMUserPassword, password);
                        #endregion
                        break;
                    #region Asset Integration Password
                    case "AssetIntegrationPassword":
                        // The span is built with false, and only its Password part is switched on
                        // before Get.
                        var p1 = new Entities.LoadSpans.AssetRDBIntegrationDefinitionLoadSpan(false);
                        p1.Password.Load = true;
                        // This case has no id check and no catch. GetId's 0 goes straight to Get,
                        // and an exception from Get or Save leaves the method through the finally
                        // block and reaches Page_Load uncaught.
                        var definition = Services.AssetRDBIntegrationDefinitionService.Get(GetId(), p1);
                        definition.Password = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(password));
                        Services.AssetRDBIntegrationDefinitionService.Save(definition);
                        success = true;
                        break;
                    #endregion
                }
            }
            finally
            {
                // Only the proxy-backed cases set dataProxyService. Entity-service cases leave it
                // null, so nothing is disposed for them.
                if (dataProxyService != null) { dataProxyService.Dispose(); }
            }
            return success;
        }

        /// <summary>
        /// Returns 0 for a missing, empty, non-numeric or out-of-range "id", because
        /// Convert.ToInt32 throws for the last two and the catch maps that to 0. Example: "42"
        /// gives 42, "12a" gives 0. Callers treat 0 as "no record".
        /// </summary>
        private int GetId()
        {
            int id = 0;
            string strId = Request.QueryString.Get("id");
            if (strId != null && strId.Length > 0)
            {
                try
                {
                    id = System.Convert.ToInt32(strId);
                }
                catch
                {
                    id = 0;
                }
            }
            return id;
        }

        #region Web Form Designer generated code
        /// <summary>
        /// InitializeComponent attaches Page_Load to Load before base.OnInit runs, so the handler
        /// is in place before the page reaches its Load stage.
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
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {    
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
