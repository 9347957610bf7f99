namespace Fenvolia.cSupport.Web.UI.ProblemPages.Dialogs
{
    public partial class DataOverrideProblem
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm frmDataOverride;
        protected global::System.Web.UI.ScriptManager ScriptManager;
        protected global::Fenvolia.cSupport.Web.UI.WebControls.FenvoliaRadMenu uxRadMenu;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl txtHead;
        protected global::Telerik.Web.UI.RadTabStrip uxRadTabStripTop;
        protected global::Telerik.Web.UI.RadMultiPage uxRadMultiPageTop;
        protected global::Telerik.Web.UI.RadPageView uxPageView_Details;
        protected global::System.Web.UI.UpdatePanel uxUpdatePanel_Details;
        protected global::System.Web.UI.WebControls.Label lblNumber;
        protected global::System.Web.UI.WebControls.TextBox txtTicketNumber;
        protected global::System.Web.UI.WebControls.Label lblStatus;
        protected global::Fenvolia.cSupport.Web.UI.WebControls.ProblemStatusDropDownList ddlStatus;
        protected global::Fenvolia.Common.userControls.UrgencyImpactPrioritySelect uxUIP_Select;
        protected global::Fenvolia.Common.userControls.CategorySelect uxCategorySelect;
        protected global::Telerik.Web.UI.RadPageView uxPageView_Assets;
        protected global::Fenvolia.cSupport.Web.Common.userControls.AssetViewer uxAssetViewer;
        protected global::Telerik.Web.UI.RadTabStrip RadTabStripBottom;
        protected global::Telerik.Web.UI.RadMultiPage uxRadMultiPageBottom;
        protected global::Telerik.Web.UI.RadPageView uxPageView_Issue;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_ShortDescription;
        protected global::System.Web.UI.WebControls.Label uxLabel_ShortDescription;
        protected global::System.Web.UI.WebControls.ImageButton uxImageButton_ShortDescriptionSpellCheck;
        protected global::Telerik.Web.UI.RadSpell uxRadSpell_ShortDescription;
        protected global::System.Web.UI.WebControls.TextBox uxTextBox_ShortDescription;
        protected global::System.Web.UI.WebControls.Label lblDescription;
        protected global::System.Web.UI.WebControls.ImageButton imgSpellBody;
        protected global::Fenvolia.cSupport.Web.UI.Common.userControls.FENVOLIAEditor radIssueDescription;
        protected global::System.Web.UI.WebControls.Label lblWorkaround;
        protected global::System.Web.UI.WebControls.ImageButton imgSpellWorkAround;
        protected global::Fenvolia.cSupport.Web.UI.Common.userControls.FENVOLIAEditor radWorkAround;
        protected global::System.Web.UI.WebControls.Label lblRootCause;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton3;
        protected global::Fenvolia.cSupport.Web.UI.Common.userControls.FENVOLIAEditor radRootCause;
        protected global::System.Web.UI.WebControls.Label lblResolution;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
        protected global::Fenvolia.cSupport.Web.UI.Common.userControls.FENVOLIAEditor radIssueResolution;
        protected global::Fenvolia.cSupport.Web.UI.Common.userControls.ExpandField uxExpandField;
        protected global::Telerik.Web.UI.RadPageView uxPageView_History;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.Button hiddenHistoryRefreshButton;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::Fenvolia.cSupport.Web.UI.Common.userControls.HistoryViewer uxHistoryViewer;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtSaveAndClose;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSubmit;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtID;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_Identifier;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtPreStatus;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtHasChildTickets;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtIsInWorkflow;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtChildTicketResolutions;
        protected global::System.Web.UI.WebControls.Button uxButton_StatusChange;
    }
}
