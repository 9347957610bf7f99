/*
 * Edits one alert custom notification: its delivery priority, subject, HTML body and attachments.
 * The ID query value picks an existing notification, and CurrentCustomNotification loads it lazily
 * once per request, or builds a new one when there is no positive ID; if loading fails, the error
 * is published and the user is sent to an error page. On first load the page either fills the form
 * or, for a new notification, creates the Guid that ties the attachments frame to the record, then
 * wires the client scripts for tag selection and field expansion. Submit copies the form back and
 * saves, Delete removes by identifier, and both return to the alert custom notification list.
 */
namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.Notifications
{
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Services;
    using Fenvolia.cSupport.Web.UI;
    using Fenvolia.cSupport.Web.UI.Common.userControls;
    using Fenvolia.Exceptions;
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class AlertCustomNotificationPage : LicensedPageBase
    {
        /// <summary>
        /// Hides the base Identifier. It reads ID from the query string the first time it is needed
        /// and keeps it; without an ID it stays 0. int.Parse throws on a non-numeric ID.
        /// </summary>
        public new int Identifier
        {
            get
            {
                if (this.identifier == 0 && Request.QueryString["ID"] != null)
                {
                    this.identifier = int.Parse(Request.QueryString["ID"]);
                }

                return this.identifier;
            }
        }

        /// <summary>
        /// Each request builds a new page object, so a postback loads the notification again
        /// through the ID before using it.
        /// </summary>
        private AlertCustomNotification CurrentCustomNotification
        {
            get
            {
                //Make sure we have a new or existing custom notification
                if (this._currentCustomNotification == null)
                {
                    // Any exception from the service fetch or from the constructor lands in the
                    // catch below.
                    try
                    {
                        //Try and get the existing custom notification

                        if (this.Identifier > 0)
                        {
                            this._currentCustomNotification = AlertCustomNotificationService.Get(this.Identifier, new AlertCustomNotificationLoadSpan(true));
                        }
                        else
                            this._currentCustomNotification = new AlertCustomNotification(0, new AlertCustomNotificationLoadSpan(true));
                    }
                    catch (Exception ex)
                    {
                        //We could not get the specified custom notification, publish the error and show the error page.
                        FenvoliaException fenvoliaEx = new FenvoliaException("Unable to get the specified Custom Notification", ex);

                        // IsPostBack and, when an ID was given, the identifier travel with the
                        // published exception as extra context.
                        fenvoliaEx.AdditionalInformation.Add("IsPostBack", this.Page.IsPostBack.ToString());

                        if (Request.QueryString["ID"] != null)
                        {
                            fenvoliaEx.AdditionalInformation.Add("Custom Notification Identifier", this.Identifier.ToString());
                        }
                        ExceptionManager.Publish(fenvoliaEx);
                        // Passing true ends the response here, so the still-null field is never
                        // handed back to the caller.
                        this.Response.Redirect(@"~/ErrorPages/CustomError.aspx?Error=EntryNotFound", true);
                    }
                }

                return this._currentCustomNotification;
            }
            set
            {
                this._currentCustomNotification = value;
            }
        }
        protected ExpandField uxExpandField;
        protected Label uxLabel_DeliveryPriority;
        protected Label uxLabel_Subject;
        protected RadioButtonList uxRadioButtonList_DeliveryPriority;
        protected TextBox uxTextBox_Subject;
        protected ImageButton uxImageButton_SubjectSpellCheck;
        protected Telerik.Web.UI.RadSpell uxRadSpell_Subject;
        protected Telerik.Web.UI.RadTabStrip uxRadTabStrip;
        protected Telerik.Web.UI.RadMultiPage uxRadMultiPage1;
        protected Telerik.Web.UI.RadPageView uxPageViewBody;
        protected LinkButton uxLinkButton_Expand;
        protected LinkButton uxLinkButton_Includes;
        protected FENVOLIAEditor gwieMailBody;
        protected Telerik.Web.UI.RadPageView uxPageViewAttachments;
        protected HtmlGenericControl ifraAttachments;
        protected Button uxButton_Submit;
        protected Button uxButton_Delete;
        protected Button uxButton_Cancel;
        protected HtmlInputHidden txtNotificationGuid;

        /// <summary>
        /// Cache for Identifier; 0 means either not yet read or no ID in the query string.
        /// </summary>
        private int identifier = 0;
        /// <summary>
        /// Backing field for CurrentCustomNotification; null until first used in the request.
        /// </summary>
        private AlertCustomNotification _currentCustomNotification;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                ScriptManager.GetCurrent(this.Page).Scripts.Add(new ScriptReference(this.ResolveUrl("~/Desktop/UserControls/Configuration/Notifications/CustomNotification.ascx.js")));

                // Reading the property here triggers the load or creation, so a bad ID redirects
                // before any control is filled.
                if (!this.CurrentCustomNotification.IsNew)
                {
                    this.LoadFieldValues();
                }
                else
                {
                    // A new notification has nothing to delete yet. It gets a fresh Guid unless
                    // the hidden field already holds one.
                    uxButton_Delete.Visible = false;
                    if (string.IsNullOrEmpty(txtNotificationGuid.Value))
                        txtNotificationGuid.Value = Guid.NewGuid().ToString();
                }

                // The attachments frame is keyed by attachment type and Guid. Files added before
                // the first save therefore share the Guid that Submit later copies onto the
                // notification.
                ifraAttachments.Attributes["src"] = this.Request.ApplicationPath.TrimEnd('/') + @"/Common/Pages/Attachments.aspx?AttachmentType=" + (int)AttachmentTypes.AlertCustomNotification + @"&Guid=" + txtNotificationGuid.Value;
                // Opens the tag picker limited to alert tags; "return false" stops the link from
                // posting back.
                uxLinkButton_Includes.OnClientClick = @"javascript:cSupport.openWindow('../../../../Configuration/Options/dialogs/SelectNotificationTag.aspx?ShowAlertTags=True&Source=CustomNotification', 660, 350, 'winSelectNotifTag', false, false, true); return false;";
                // Relies on the client-side names expandField and radEditor to expand the body
                // editor.
                uxLinkButton_Expand.OnClientClick = "javascript:expandField.expandResults( 'Body', $find(radEditor), true, true); return false;";

                // Client function that opens the same tag picker from other controls; it is
                // registered below under the key showIncludeDialogFunction.
                string showIncludeFunction = @"function showIncludeDialog(expandField) {
                    cSupport.openWindow('../../../../Configuration/Options/dialogs/SelectNotificationTag.aspx?ShowAlertTags=True&Show{0}Tags=True&Source=CustomNotification&ShowUpdateDataTag={1}', 660, 350, 'winSelectNotifTag', false, false, true); 
                    return false;
                }";

                ScriptManager sm = ScriptManager.GetCurrent(this.Page);

                // Detects old client/non-ajax pages so we can still detect and wire up these functions
                if (sm == null)
                {
                    if (!this.Page.ClientScript.IsClientScriptBlockRegistered("hideMenuFunction"))
                        this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "showIncludeDialogFunction", showIncludeFunction, true);
                }
                else
                {
                    // With a ScriptManager present, the function is registered through it.
                    ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "showIncludeDialogFunction", showIncludeFunction, true);
                }
            }
        }

        /// <summary>
        /// Copies an existing notification into the form controls; Page_Load calls it only when the
        /// notification is not new.
        /// </summary>
        public void LoadFieldValues()
        {

            // Normal leaves the list's default selection alone. Any other priority replaces it
            // with the item whose value is the enum's integer, and that item must exist in the
            // list.
            if (CurrentCustomNotification.DeliveryPriority != EmailPriority.Normal)
            {
                this.uxRadioButtonList_DeliveryPriority.ClearSelection();
                this.uxRadioButtonList_DeliveryPriority.Items.FindByValue(((int)CurrentCustomNotification.DeliveryPriority).ToString()).Selected = true;
            }
            this.uxTextBox_Subject.Text = CurrentCustomNotification.Subject;
            this.gwieMailBody.Html = CurrentCustomNotification.Message;

            // Puts the stored Guid into the hidden field, so the attachments frame and Submit both
            // work with the existing record's Guid.
            this.txtNotificationGuid.Value = CurrentCustomNotification.Guid.ToString();

        }

        /// <summary>
        /// Loads the notification again for this postback, overwrites its fields from the form,
        /// saves it, and returns to the list.
        /// </summary>
        protected void uxButton_Submit_Click(object sender, EventArgs e)
        {
            // SelectedValue must be numeric; the number is cast directly to EmailPriority.
            CurrentCustomNotification.DeliveryPriority = (EmailPriority)int.Parse(uxRadioButtonList_DeliveryPriority.SelectedValue);
            CurrentCustomNotification.Message = gwieMailBody.Html;
            CurrentCustomNotification.Subject = this.uxTextBox_Subject.Text;
            // new Guid throws if the hidden field does not hold Guid text.
            CurrentCustomNotification.Guid = new Guid(this.txtNotificationGuid.Value);

            AlertCustomNotificationService.Save(CurrentCustomNotification);
            this.Response.Redirect(@"~/Desktop/TabbedPages/Configuration/ViewConfigDocuments.aspx?menuid=alertCustomNotifications");
        }

        protected void uxButton_Delete_Click(object sender, EventArgs e)
        {

            try
            {
                // Deletes by identifier only, passing a fresh entity that carries just the id.
                AlertCustomNotificationService.Delete(new AlertCustomNotification(CurrentCustomNotification.Identifier));
            }
            finally
            {
                // The redirect is in finally, so the user goes back to the list whether or not
                // Delete throws.
                this.Response.Redirect(@"~/Desktop/TabbedPages/Configuration/ViewConfigDocuments.aspx?menuid=alertCustomNotifications");
            }
        }
    }
}
