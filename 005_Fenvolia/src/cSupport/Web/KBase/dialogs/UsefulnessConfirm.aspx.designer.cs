namespace Fenvolia.cSupport.Web.KBase.dialogs
{
    public partial class UsefulnessConfirm
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label lblUsefulnessQuestion;
        protected global::System.Web.UI.WebControls.Label lblComments;
        protected global::System.Web.UI.WebControls.TextBox txtComments;
        protected global::System.Web.UI.WebControls.Button btnYes;
        protected global::System.Web.UI.WebControls.Button btnNo;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtKbaseID;
    }
}
