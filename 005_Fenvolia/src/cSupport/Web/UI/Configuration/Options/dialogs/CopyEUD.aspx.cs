/*
 * Copies an existing end-user desktop configuration under a new URL. On first load the drop-down
 * is filled with every desktop, showing its URL and keeping its Identifier as the value. On a
 * valid save, the selected desktop is duplicated with the trimmed URL and saved to get a new
 * identifier. The source desktop's enabled custom-field access is then copied to the new desktop,
 * and the window closes and reloads its opener.
 */
using System;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Services;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using System.Web.UI.WebControls;
using Fenvolia.Data;
using Fenvolia.Data.Access;
using System.Data;
using System.Collections.Generic;
using Fenvolia.cSupport.Data.Proxy;

namespace Fenvolia.cSupport.Web.UI.Configuration.Options.dialogs
{
    public class CopyEUD : LicensedPageBase
    {
        #region Auto generated code

        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.ScriptManager ScriptManager1;
        protected ValidationSummary uxValidationSummary;
        protected Label Label1;
        protected TextBox txtNewURL;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected CustomValidator eudURLValidator;
        protected DropDownList dllExistingEudList;
        protected System.Web.UI.HtmlControls.HtmlInputSubmit btnSave;

        #endregion

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Binding only on the first request keeps the user's selection across postbacks;
            // rebinding would reset the selection before the save handler reads it.
            if (!IsPostBack)
            {
                dllExistingEudList.DataSource = EndUserDesktopService.GetAll();

                dllExistingEudList.DataTextField = "URL";
                dllExistingEudList.DataValueField = "Identifier";
                dllExistingEudList.DataBind();
            }
        }

        protected void btnSave_ServerClick(object sender, System.EventArgs e)
        {
            // IsValid covers the required-field check and eudURLValidator_ServerValidate, so a URL
            // found by FindByURL never reaches the duplication.
            if (IsValid)
            {
                string strNewURL = txtNewURL.Text.Trim();

                if (strNewURL.EndsWith("/"))
                {
                    strNewURL = strNewURL.Substring(0, strNewURL.Length - 1);
                }

                try
                {
                    //fist duplicate the EUD config
                    Fenvolia.cSupport.DomainObjects.EndUserDesktop newEud = EndUserDesktopService.DuplicateEUD
                                    (
                                        Convert.ToInt32(dllExistingEudList.SelectedValue), strNewURL
                                    );

                    // The identifier returned by Save is what the custom-field access is attached
                    // to, so the copy must be saved before that step.
                    int newEudIdentifier = EndUserDesktopService.Save(newEud);

                    using (CustomFieldProxyService proxy = new CustomFieldProxyService())
                    {
                        // Access rows are read for the source desktop selected in the list, not
                        // for the new one.
                        DataSet eudCustomFields = proxy.GetCustomFieldsByEudAccess(Int32.Parse(dllExistingEudList.SelectedValue));

                        if (DataAccessHelper.DataSetContainsRows(eudCustomFields))
                        {
                            List<int> customFields = new List<int>();

                            foreach (DataRow row in eudCustomFields.Tables[0].Rows)
                            {
                                // Only rows with ENABLED true are copied; for example, rows with
                                // ID 4 enabled and ID 9 disabled give an array holding just 4.
                                if ((bool)row["ENABLED"])
                                {
                                    customFields.Add(Int32.Parse(row["ID"].ToString()));
                                }
                            }

                            proxy.SaveEudCustomFieldAccess(newEudIdentifier, customFields.ToArray());
                        }
                    }

                    // Registered as a script block, so it runs as the page is parsed: the dialog
                    // closes and the opener reloads only if it is still open.
                    this.Page.ClientScript.RegisterClientScriptBlock(GetType(), "SaveAndCloseWindow", "<script language=\"JavaScript\">self.close(); if (window.opener && !window.opener.closed) { window.opener.location.reload(); } </script>");
                }
                catch (DuplicateEntryException dex)
                {
                    // Single quotes in the message become %27 so they cannot end the JavaScript
                    // string literal; unescape turns them back into quotes before the alert shows
                    // the text.
                    this.Page.ClientScript.RegisterStartupScript(GetType(), "duplicateEntryJS", "<script language=\"JavaScript\">alert(unescape('" + dex.Message.Replace("'", "%27") + "'))</script>");
                    
                }
            }
        }

        protected void eudURLValidator_ServerValidate(object source, ServerValidateEventArgs args)
        {
            try
            {
                // A missing desktop can show up either as a null result or as
                // EntryNotFoundException; both leave the argument valid, and only a found desktop
                // fails validation and triggers the alert.
                Fenvolia.cSupport.DomainObjects.EndUserDesktop eud = EndUserDesktopService.FindByURL(args.Value.Trim());

                if (eud != null)
                {
                    args.IsValid = false;
                    this.Page.ClientScript.RegisterStartupScript(GetType(), "DuplicateEUDURL", "<script language=\"JavaScript\">alert(unescape('The New End User Desktop URL already exists. Enter a unique URL.'))</script>");
                }
            }
            catch (EntryNotFoundException)
            {
                args.IsValid = true;
            }
        }
    }
}
