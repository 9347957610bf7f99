namespace Fenvolia.cSupport.Web.UI.KBasePages.Dialogs
{
	public partial class Feedback
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm form1;
		protected global::System.Web.UI.ScriptManager scriptManager;
		protected global::Fenvolia.cSupport.Web.UI.Common.userControls.ExpandField uxExpandField;
		protected global::System.Web.UI.UpdatePanel updatePanel_Feedback;
		protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_AddFeedback;
		protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_ManageFeedback;
		protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_DeleteFeedback;
		protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_Finish;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_Rated;
		protected global::System.Web.UI.WebControls.Label uxLabel_Average;
		protected global::System.Web.UI.WebControls.Label uxLabel_Total;
		protected global::System.Web.UI.WebControls.Label uxLabel_Votes;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_Unrated;
		protected global::System.Web.UI.WebControls.Panel uxPanel_Feedback;
		protected global::System.Web.UI.WebControls.Label uxLabel_Feedback;
		protected global::System.Web.UI.WebControls.ImageButton uxImageButton_FeedBackSpellCheck;
		protected global::Telerik.Web.UI.RadSpell uxRadSpell_FeedBack;
		protected global::AjaxControlToolkit.Rating uxRating_Kbase;
		protected global::System.Web.UI.WebControls.Label uxLabel_Rating;
		protected global::System.Web.UI.WebControls.TextBox uxTextBox_Feedback;
		protected global::System.Web.UI.WebControls.Button uxButton_AddFeedback;
		protected global::System.Web.UI.WebControls.Button uxButton_CancelFeedback;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_GridFrame;
		protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_FeedBack;
		protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_ManageFeedBack;
		protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_FeedBack;
		protected global::System.Web.UI.HtmlControls.HtmlInputButton btnClose;
	}
}
