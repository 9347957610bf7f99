namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public partial class OthersToNotify
    {
        protected global::System.Web.UI.UpdatePanel uxUpdatePanel;

        protected global::System.Web.UI.WebControls.Panel uxPanel_OTN;

        protected global::System.Web.UI.WebControls.Panel optionsPanel;

        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_AddOtn;

        protected global::System.Web.UI.HtmlControls.HtmlTableCell uxTd_Remove;

        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_RemoveOtn;

        protected global::System.Web.UI.HtmlControls.HtmlTableCell uxTd_AllowShowAll;

        protected global::System.Web.UI.WebControls.RadioButton uxRadioButton_Local;

        protected global::System.Web.UI.WebControls.RadioButton uxRadioButton_All;

        protected global::System.Web.UI.HtmlControls.HtmlTableCell uxTd_Company;

        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_SelectCompany;

        protected global::System.Web.UI.WebControls.Label uxLabel_Company;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_GridFrame;

        protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_OthersToNotify;

        protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_OthersToNotify;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtNewOtnCustomers;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtNewOtnSupportRepresentatives;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtCurrentCustomers;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtCurrentSupportRepresentatives;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtIsOtnListDirty;

        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_CompanyId;

        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_AssociateCompanyCustomers;

        protected global::System.Web.UI.WebControls.Button uxButton_Update;
    }
}
