namespace Fenvolia.cSupport.Web.UI.ProductPages
{
    public partial class ProductPage
    {
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.ScriptManager ScriptManager;
		protected System.Web.UI.UpdatePanel updatePanel_MenuAndToolbar;
		protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_Save;
		protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_SaveAndClose;
		protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_NewProduct;
		protected System.Web.UI.UpdatePanel updatePanel_MainContent;
		protected System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_MainContent;
		protected System.Web.UI.WebControls.Label uxLabel_ProductName;
		protected System.Web.UI.WebControls.TextBox uxTextBox_ProductName;
		protected System.Web.UI.WebControls.Label uxLabel_AvailableToEud;
		protected System.Web.UI.WebControls.CheckBox uxCheckBox_AvailableToEud;
		protected System.Web.UI.WebControls.Label uxLabel_AssetType;
		protected System.Web.UI.WebControls.DropDownList uxDropDownList_AssetType;
		protected System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_AssetTypes;
		protected System.Web.UI.WebControls.Label uxLabel_AllowPartialQuantities;
		protected System.Web.UI.WebControls.CheckBox uxCheckBox_AllowPartialQuantities;
		protected System.Web.UI.WebControls.Label uxLabel_Description;
		protected System.Web.UI.WebControls.ImageButton imgSpellDescription;
		protected Fenvolia.cSupport.Web.UI.Common.userControls.FENVOLIAEditor uxFenvoliaEditor_Description;
		protected Fenvolia.cSupport.Web.UI.Common.UserControls.ProductVendorViewer uxProductVendorViewer;
		protected Fenvolia.cSupport.Web.UI.Common.userControls.ExpandField uxExpandField;
		protected System.Web.UI.UpdatePanel uxUpdatePanel_HiddenFields;
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_Identifier;
		protected System.Web.UI.WebControls.Button uxButton_Save;
		protected System.Web.UI.WebControls.Button uxButton_SaveAndClose;
		protected System.Web.UI.WebControls.Button uxButton_Delete;
    }
}
