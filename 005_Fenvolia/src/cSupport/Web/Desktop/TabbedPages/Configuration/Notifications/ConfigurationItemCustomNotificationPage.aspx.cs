/*
 * Edits a configuration-item custom notification. It loads the notification named by the ID query
 * value, or starts a blank one, fills the priority, subject, body and attachment controls, and
 * then saves or deletes the notification before returning to the notifications list. The entity is
 * fetched lazily and cached in a field, so every handler in one request works on the same
 * instance. A GUID kept in a hidden field links the notification to its attachments; a new
 * notification gets one on first load so the attachments dialog has it before the first save.
 */
using System;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

using Fenvolia.Exceptions;
using Telerik.Web.UI;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Fenvolia.cSupport.Entities.Generated;

namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.Notifications
{
    public partial class ConfigurationItemCustomNotificationPage : LicensedPageBase
    {

        /// <summary>
        /// Parsed from the ID query value on first read. It stays 0 when the value is absent, a
        /// parsed 0 is parsed again on every read, and int.Parse throws on non-numeric text.
        /// </summary>
        private int identifier;
        public int Identifier
        {
            get
            {
                if (identifier == 0 && Request.QueryString["ID"] != null) identifier = int.Parse(Request.QueryString["ID"]);
                return identifier;
            }
        }

        private ConfigurationItemCustomNotification _currentCustomNotification;
        /// <summary>
        /// An identifier above 0 loads the stored notification with its related data, while 0 or
        /// less yields a new unsaved entity. Any failure is published along with the postback flag
        /// and the identifier, and the user is then redirected to the not-found error page with the
        /// response ended.
        /// </summary>
        private ConfigurationItemCustomNotification CurrentCustomNotification
        {
            get
            {
                if (this._currentCustomNotification == null)
                {
                    try
                    {
                        if (Identifier > 0)
                        {
                            this._currentCustomNotification = ConfigurationItemCustomNotificationService.Get(Identifier, new ConfigurationItemCustomNotificationLoadSpan(true));
                        }
                        else
                        {
                            this._currentCustomNotification = new ConfigurationItemCustomNotification(0, new ConfigurationItemCustomNotificationLoadSpan(true));
                        }
                    }
                    catch (Exception ex)
                    {
                        FenvoliaException fenvoliaEx = new FenvoliaException("Unable to get the specified Custom Notification", ex);
                        fenvoliaEx.AdditionalInformation.Add("IsPostBack", this.Page.IsPostBack.ToString());
                        if (Request.QueryString["ID"] != null) fenvoliaEx.AdditionalInformation.Add("Custom Notification Identifier", this.Identifier.ToString());
                        ExceptionManager.Publish(fenvoliaEx);
                        Response.Redirect("~/ErrorPages/CustomError.aspx?Error=EntryNotFound", true);
                    }
                }
                return this._currentCustomNotification;
            }

            set
            {
                this._currentCustomNotification = value;
            }
        }

        protected void Page_Load( object sender, EventArgs e )
        {

            // Setup runs only on the first request; on postbacks the controls keep their posted
            // values.
            if ( !this.IsPostBack )
            {
                ScriptManager.GetCurrent( this.Page ).Scripts.Add( new ScriptReference( this.ResolveUrl( "~/Desktop/UserControls/Configuration/Notifications/CustomNotification.ascx.js" ) ) );

                // Field values, including the GUID, must be set before the attachments URL below
                // is built, because that URL carries the GUID.
                if ( !this.CurrentCustomNotification.IsNew ) LoadFieldValues();
                else
                {
                    uxButton_Delete.Visible = false;
                    if (string.IsNullOrEmpty(txtNotificationGuid.Value))
                        txtNotificationGuid.Value = System.Guid.NewGuid().ToString(); // this is important for additional attachments to be included - we need to have a guid before save

                }

                // setup the attachments dialog
                ifraAttachments.Attributes["src"] = this.Request.ApplicationPath.TrimEnd('/') + "/Common/Pages/Attachments.aspx?AttachmentType=" + ((int)AttachmentTypes.ConfigurationItemCustomNotification).ToString() + "&Guid=" + txtNotificationGuid.Value;

                // Both client handlers end with return false so that clicking the link does not
                // post back.
                uxLinkButton_Includes.OnClientClick = "javascript:cSupport.openWindow('../../../../Configuration/Options/dialogs/SelectNotificationTag.aspx?ShowConfigurationItemTags=True&Source=CustomNotification', 660, 350, 'winSelectNotifTag', false, false, true); return false;";
                uxLinkButton_Expand.OnClientClick = "javascript:expandField.expandResults( 'Body', $find(radEditor), true, true); return false;";

                string js;
                // Defines showIncludeDialog in the browser, registered under a fixed key so that
                // repeated registrations are ignored.
                js = @"function showIncludeDialog(expandField) {
                    cSupport.openWindow('../../../../Configuration/Options/dialogs/SelectNotificationTag.aspx?ShowConfigurationItemTags=True&Show{0}Tags=True&Source=CustomNotification&ShowUpdateDataTag={1}', 660, 350, 'winSelectNotifTag', false, false, true); 
                    return false;
                }";

                // Uses ScriptManager when one is on the page, so the script also reaches
                // partial-page updates; otherwise falls back to ClientScript.
                ScriptManager currentScriptManager = ScriptManager.GetCurrent(this.Page);
                if (currentScriptManager == null)
                {
                    if (!this.Page.ClientScript.IsClientScriptBlockRegistered("hideMenuFunction"))
                    {
                        this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "showIncludeDialogFunction", js, true);
                    }
                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showIncludeDialogFunction", js, true);
                }
            }
        }

        /// <summary>
        /// Copies the stored notification into the controls. Priority items are looked up by the
        /// enum's integer value as text, so each radio item's value must match an EmailPriority
        /// number; a Null priority leaves the default selection unchanged.
        /// </summary>
        public void LoadFieldValues()
        {
            if ( CurrentCustomNotification.DeliveryPriority != EmailPriority.Null ) {
                uxRadioButtonList_DeliveryPriority.ClearSelection();
                uxRadioButtonList_DeliveryPriority.Items.FindByValue(((int)CurrentCustomNotification.DeliveryPriority).ToString()).Selected = true;
            }

            uxTextBox_Subject.Text = CurrentCustomNotification.Subject;
            gwieMailBody.Html = CurrentCustomNotification.Message;
            txtNotificationGuid.Value = CurrentCustomNotification.Guid.ToString(); // equipment notifcations have a guid assigned at create time
            checkAttach.Checked = CurrentCustomNotification.IncludeAttachments;
        }

        /// <summary>
        /// Reads every control back into the cached entity, then saves and redirects. A priority
        /// must be selected and the hidden field must hold a valid GUID; otherwise int.Parse or the
        /// Guid constructor throws.
        /// </summary>
        protected void uxButton_Submit_Click( object sender, EventArgs e )
        {
            CurrentCustomNotification.DeliveryPriority = ( EmailPriority ) int.Parse(uxRadioButtonList_DeliveryPriority.SelectedValue );

            CurrentCustomNotification.Message = gwieMailBody.Html;
            CurrentCustomNotification.Subject = uxTextBox_Subject.Text;
            CurrentCustomNotification.IncludeAttachments = checkAttach.Checked;
            CurrentCustomNotification.Guid = new Guid(txtNotificationGuid.Value);

            ConfigurationItemCustomNotificationService.Save( CurrentCustomNotification );
            this.Response.Redirect("~/Desktop/TabbedPages/Configuration/ViewConfigDocuments.aspx?menuid=cmdbCustomNotifications");
        }

        /// <summary>
        /// Deletes by identifier, using a new entity that carries only that identifier. Because the
        /// redirect sits in finally, the user is sent back to the list whether or not the delete
        /// succeeds.
        /// </summary>
        protected void uxButton_Delete_Click( object sender, EventArgs e )
        {
            try
            {
                ConfigurationItemCustomNotificationService.Delete( new ConfigurationItemCustomNotification(CurrentCustomNotification.Identifier) );
            }
            finally
            {
                this.Response.Redirect("~/Desktop/TabbedPages/Configuration/ViewConfigDocuments.aspx?menuid=cmdbCustomNotifications");
            }
        }

    }
}
