namespace Fenvolia.cSupport.Web.UI.Configuration.Options
{
	public partial class CorrespondenceTemplatePreviewPage
	{
		protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
		protected global::System.Web.UI.HtmlControls.HtmlForm CorrespondenceTemplatePreview;
		protected global::System.Web.UI.ScriptManager ScriptManager;
		protected global::Fenvolia.cSupport.Web.UI.WebControls.Section basicsSection;
		protected global::System.Web.UI.WebControls.Label lblTitle;
		protected global::System.Web.UI.WebControls.TextBox txtTitle;
		protected global::System.Web.UI.WebControls.Label Label1;
		protected global::System.Web.UI.WebControls.TextBox txtFrom;
		protected global::System.Web.UI.WebControls.Label Label2;
		protected global::System.Web.UI.WebControls.Label lblModifiedByValue;
		protected global::System.Web.UI.WebControls.Label lblCC;
		protected global::System.Web.UI.WebControls.TextBox txtCC;
		protected global::System.Web.UI.WebControls.Label lblModifyDate;
		protected global::System.Web.UI.WebControls.Label lblModifyDateValue;
		protected global::System.Web.UI.WebControls.Label lblBCC;
		protected global::System.Web.UI.WebControls.TextBox txtBCC;
		protected global::System.Web.UI.WebControls.Label lblPriority;
		protected global::System.Web.UI.WebControls.Literal txtPriority;
		protected global::System.Web.UI.WebControls.Label lblSubject;
		protected global::System.Web.UI.WebControls.TextBox txtSubject;
		protected global::Telerik.Web.UI.RadTabStrip uxRadTabStrip;
		protected global::Telerik.Web.UI.RadMultiPage uxRadMultiPage;
		protected global::Telerik.Web.UI.RadPageView uxPageViewBody;
		protected global::Fenvolia.cSupport.Web.UI.Common.userControls.FENVOLIAEditor gwieMailBody;
		protected global::Telerik.Web.UI.RadPageView uxPageViewAttachments;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl ifraAttachments;
		protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtID;
		protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtTemplateGuid;
	}
}
