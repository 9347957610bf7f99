namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.Administration
{
    public partial class EmailServerAccountsPage
    {
        protected global::Telerik.Web.UI.RadTabStrip uxRadTabStrip;
        protected global::Telerik.Web.UI.RadMultiPage uxRadMultiPage;
        protected global::Telerik.Web.UI.RadPageView PageViewEmail;
        protected global::System.Web.UI.UpdatePanel uxUpdatePanel_Accounts;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_addAccount;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_deleteAccount;
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaDataGrid emailAccounts;
        protected global::Telerik.Web.UI.RadPageView PageViewRules;
        protected global::System.Web.UI.UpdatePanel uxUpdatePanel_Rules;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_addRule;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_deleteRule;
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaDataGrid templatedRuleList;
        protected global::System.Web.UI.WebControls.Button uxHiddenField_RuleUpdated;
    }
}
