namespace Fenvolia.cSupport.Web.UI.Configuration.Options.Dialogs
{
	public partial class EditCustomField
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm frmDialog;
		protected global::System.Web.UI.ScriptManager uxScriptManager;
		protected global::System.Web.UI.WebControls.Label lblRow;
		protected global::System.Web.UI.WebControls.DropDownList ddlRow;
		protected global::System.Web.UI.WebControls.Label lblLabel;
		protected global::System.Web.UI.WebControls.TextBox txtLabel;
		protected global::System.Web.UI.WebControls.Label lblRequiredOnSave;
		protected global::System.Web.UI.WebControls.RadioButtonList rbRequiredOnSave;
		protected global::System.Web.UI.WebControls.PlaceHolder phRequiredOnClose;
		protected global::System.Web.UI.WebControls.Label lblRequiredOnClose;
		protected global::System.Web.UI.WebControls.RadioButtonList rbRequiredOnClose;
		protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_AvailableToCustomers;
		protected global::System.Web.UI.WebControls.Label Label1;
		protected global::System.Web.UI.WebControls.RadioButtonList uxRadioButtonList_AvailableToCustomers;
		protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_EditAccess;
		protected global::System.Web.UI.WebControls.Label lblType;
		protected global::System.Web.UI.WebControls.DropDownList ddlType;
		protected global::System.Web.UI.WebControls.Label lblOptions;
		protected global::System.Web.UI.WebControls.TextBox txtOptions;
		protected global::System.Web.UI.WebControls.Label lblTextAreaDefaultValue;
		protected global::System.Web.UI.WebControls.TextBox txtAreaDefaultValue;
		protected global::System.Web.UI.WebControls.Label lblTextDefaultValue;
		protected global::System.Web.UI.WebControls.TextBox txtDefaultValue;
		protected global::System.Web.UI.WebControls.Label lblComboDefaultValue;
		protected global::System.Web.UI.WebControls.DropDownList ddlDefaultValue;
		protected global::System.Web.UI.WebControls.Label lblDateTimeDefaultValue;
		protected global::System.Web.UI.WebControls.TextBox txtDateTimeDefaultValue;
		protected global::System.Web.UI.HtmlControls.HtmlImage DatePicker;
		protected global::System.Web.UI.WebControls.Label lblListDefaultValue;
		protected global::System.Web.UI.WebControls.ListBox lbDefaultValue;
		protected global::System.Web.UI.WebControls.Label lblCurrencyDefaultValue;
		protected global::System.Web.UI.WebControls.Label lblCurrencySymbol;
		protected global::System.Web.UI.WebControls.TextBox txtCurrencyDefaultValue;
		protected global::System.Web.UI.WebControls.Label lblNumberOnlyDefaultValue;
		protected global::System.Web.UI.WebControls.TextBox txtNumberOnlyDefaultValue;
		protected global::System.Web.UI.WebControls.Label lblDefaultTextValue;
		protected global::System.Web.UI.WebControls.TextBox txtDefaultTextValue;
		protected global::System.Web.UI.WebControls.Label lblDefaultUrlValue;
		protected global::System.Web.UI.WebControls.TextBox txtDefaultUrlValue;
		protected global::System.Web.UI.HtmlControls.HtmlInputButton Submit1;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl idDeleteButton;
		protected global::System.Web.UI.WebControls.CheckBoxList uxCheckBoxList_EudAccess;
		protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtID;
		protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtCustFieldCollID;
		protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSubmit;
		protected global::System.Web.UI.HtmlControls.HtmlInputButton btnDeleteEntry;
	}
}
