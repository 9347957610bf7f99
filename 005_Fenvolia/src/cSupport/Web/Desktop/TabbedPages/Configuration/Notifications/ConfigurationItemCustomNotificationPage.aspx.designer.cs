namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.Notifications
{
    public partial class ConfigurationItemCustomNotificationPage
    {
        protected global::Fenvolia.cSupport.Web.UI.Common.userControls.ExpandField uxExpandField;
        protected global::System.Web.UI.WebControls.Label uxLabel_DeliveryPriority;
        protected global::System.Web.UI.WebControls.Label uxLabel_Subject;
        protected global::System.Web.UI.WebControls.RadioButtonList uxRadioButtonList_DeliveryPriority;
        protected global::System.Web.UI.WebControls.TextBox uxTextBox_Subject;
        protected global::System.Web.UI.WebControls.ImageButton uxImageButton_SubjectSpellCheck;
        protected global::System.Web.UI.WebControls.CheckBox checkAttach;
        protected global::Telerik.Web.UI.RadSpell uxRadSpell_Subject;
        protected global::Telerik.Web.UI.RadTabStrip uxRadTabStrip;
        protected global::Telerik.Web.UI.RadMultiPage uxRadMultiPage1;
        protected global::Telerik.Web.UI.RadPageView uxPageViewBody;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_Expand;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_Includes;
        protected global::Fenvolia.cSupport.Web.UI.Common.userControls.FENVOLIAEditor gwieMailBody;
        protected global::Telerik.Web.UI.RadPageView uxPageViewAttachments;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ifraAttachments;
        protected global::System.Web.UI.WebControls.Button uxButton_Submit;
        protected global::System.Web.UI.WebControls.Button uxButton_Delete;
        protected global::System.Web.UI.WebControls.Button uxButton_Cancel;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtNotificationGuid;
    }
}
