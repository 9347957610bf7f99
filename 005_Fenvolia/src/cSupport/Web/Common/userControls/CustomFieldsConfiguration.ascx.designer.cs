namespace Fenvolia.cSupport.Web.Common.userControls
{
    public partial class CustomFieldsConfiguration
    {
        protected global::Telerik.Web.UI.RadTabStrip uxRadTabStrip;
        protected global::Telerik.Web.UI.RadMultiPage uxRadMultiPage;

        protected global::Telerik.Web.UI.RadPageView uxPageViewIncident;
        protected global::System.Web.UI.WebControls.Label lblAddIncidentField;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor delIncidentCustomFields;
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaDataGrid viwIncidentCustomFields;

        protected global::Telerik.Web.UI.RadPageView uxPageViewProblem;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor delProblemCustomFields;
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaDataGrid viwProblemCustomFields;

        protected global::Telerik.Web.UI.RadPageView uxPageViewChange;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A1;
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaDataGrid viwChangeCustomFields;

        protected global::Telerik.Web.UI.RadPageView uxPageViewCustomer;
        protected global::System.Web.UI.WebControls.Label lblAddCustomerField;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor delCustomerCustomFields;
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaDataGrid viwCustomerCustomFields;

        protected global::Telerik.Web.UI.RadPageView uxPageViewCompany;
        protected global::System.Web.UI.WebControls.Label lblAddCompanyField;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor delCompanyCustomFields;
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaDataGrid viwCompanyCustomFields;

        protected global::Telerik.Web.UI.RadPageView uxPageViewAsset;
        protected global::System.Web.UI.WebControls.Label lblAddAssetField;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor delAssetCustomFields;
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaDataGrid viwAssetCustomFields;

        protected global::Telerik.Web.UI.RadPageView uxPageViewPurchase;
        protected global::System.Web.UI.WebControls.Label uxLabel_PurchaseCustomFields;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor delPurchaseCustomFields;
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaDataGrid viwPurchaseCustomFields;

        protected global::Telerik.Web.UI.RadPageView uxPageViewServiceContract;
        protected global::System.Web.UI.WebControls.Label uxLabel_ServiceContractCustomFields;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor delServiceContractCustomFields;
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaDataGrid viwServiceContractCustomFields;

        protected global::Telerik.Web.UI.RadPageView uxPageViewCMDB;
        protected global::System.Web.UI.WebControls.Label uxLabel_CMDBCustomFields;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor delCMDBCustomFields;
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaDataGrid viwCMDBCustomFields;

        protected global::Telerik.Web.UI.RadPageView uxPageViewKnowledgeEntry;
        protected global::System.Web.UI.WebControls.Label uxLabel_KnowledgeEntryCustomFields;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor delKnowledgeEntryCustomFields;
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaDataGrid viwKnowledgeEntryCustomFields;

        protected global::Telerik.Web.UI.RadPageView uxPageViewAdvanced;
        protected global::System.Web.UI.WebControls.RadioButtonList rbForceDatePicker;
        protected global::System.Web.UI.WebControls.Button btnSubmit;

        protected global::System.Web.UI.WebControls.Button btnPerformIncidentDelete;
        protected global::System.Web.UI.WebControls.Button btnPerformCustomerDelete;
        protected global::System.Web.UI.WebControls.Button btnPerformCompanyDelete;
        protected global::System.Web.UI.WebControls.Button btnPerformAssetDelete;
        protected global::System.Web.UI.WebControls.Button btnPerformProblemDelete;
        protected global::System.Web.UI.WebControls.Button btnPerformChangeDelete;
        protected global::System.Web.UI.WebControls.Button btnPerformPurchaseDelete;
        protected global::System.Web.UI.WebControls.Button btnPerformServiceContractDelete;
        protected global::System.Web.UI.WebControls.Button btnPerformCMDBDelete;
        protected global::System.Web.UI.WebControls.Button btnPerformKnowledgeEntryDelete;
    }
}
