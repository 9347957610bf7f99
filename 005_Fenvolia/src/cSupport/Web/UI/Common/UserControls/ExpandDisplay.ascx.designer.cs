namespace Fenvolia.cSupport.Web.UI.Common.userControls
{
    public partial class ExpandDisplay
    {
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaDialog uxFenvoliaDialog_ExpandDisplay;

        protected global::System.Web.UI.UpdatePanel uxUpdatePanel_Details;

        protected global::System.Web.UI.WebControls.Label uxLabel_Content;

        protected global::System.Web.UI.WebControls.Button uxButton_Close;
    }
}
