namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public partial class ConfigurationItemContactSelect
    {
        protected global::System.Web.UI.WebControls.Panel uxPanel_CIContactSearch;
        protected global::System.Web.UI.WebControls.DropDownList uxDropDownList_CIContactSearchColumn;
        protected global::System.Web.UI.WebControls.DropDownList uxDropDownListCIContactSearchType;
        protected global::System.Web.UI.WebControls.TextBox uxTextBox_CIContactSearch;
        protected global::System.Web.UI.WebControls.Button uxButton_CIContactSearch;
        protected global::System.Web.UI.WebControls.Button uxButton_CIContactShowAll;
        protected global::System.Web.UI.WebControls.CheckBox uxCheckBox_SearchWithinResults;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_Link;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_ConfigurationItem;
        protected global::Telerik.Web.UI.RadTreeView uxTreeView_ConfigurationItems;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_Label;
        protected global::System.Web.UI.WebControls.Label uxLabel_ConfigurationItem;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_GridViewWrapper;
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_CIContacts;
        protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_CIContacts;
    }
}
