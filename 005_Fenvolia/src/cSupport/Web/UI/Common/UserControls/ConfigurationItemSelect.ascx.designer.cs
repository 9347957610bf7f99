namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public partial class ConfigurationItemSelect
    {
        protected global::System.Web.UI.WebControls.Panel uxPanel_ConfigurationItemSearch;

        protected global::System.Web.UI.WebControls.DropDownList uxDropDownList_ConfigurationItemSearchColumn;

        protected global::System.Web.UI.WebControls.DropDownList uxDropDownListConfigurationItemSearchType;

        protected global::System.Web.UI.WebControls.TextBox uxTextBox_ConfigurationItemSearch;

        protected global::System.Web.UI.WebControls.Button uxButton_ConfigurationItemSearch;

        protected global::System.Web.UI.WebControls.Button uxButton_ConfigurationItemShowAll;

        protected global::System.Web.UI.WebControls.CheckBox uxCheckBox_SearchWithinResults;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_GridViewWrapper;

        protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_ConfigurationItems;

        protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_ConfigurationItems;
    }
}
