namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public partial class CompanyStructureDialog
    {
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaDialog uxFenvoliaDialog_CompanyStructure;

        protected global::System.Web.UI.UpdatePanel uxUpdatePanel_Details;

        protected global::Telerik.Web.UI.RadTreeView uxRadTreeView_CompanyStructure;

        protected global::System.Web.UI.WebControls.Button uxButton_Close;
    }
}
