namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
	public partial class AssociatedConfigurationItems
	{
		protected global::System.Web.UI.UpdatePanel uxUpdatePanel_AssociatedConfigurationItems;

		protected global::System.Web.UI.WebControls.Panel uxPanel_AssociatedItemsViewer;

		protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_AddAssociatedItems;

		protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_RemoveAssociatedItems;

		protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_AssociatedConfigurationItems;

		protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_AssociatedConfigurationItems;

		protected global::System.Web.UI.WebControls.Panel uxPanel_AddAssociatedItems;

		protected ConfigurationItemSelect uxConfigurationItemSelect;

		protected global::System.Web.UI.WebControls.Button uxButton_OK;

		protected global::System.Web.UI.WebControls.Button uxButton_Cancel;

		protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_CurrentConfigurationItems;
	}
}
