namespace Fenvolia.cSupport.Web.UI.Common.dialogs
{
    public partial class MultipleSelectCustomerOrRep
    {
        protected global::Fenvolia.cSupport.Web.UI.Common.UserControls.CustomerAndRepSelect uxAddresseeSelect;
        protected global::System.Web.UI.WebControls.Button uxButton_OK;
        protected global::System.Web.UI.WebControls.Button uxButton_Cancel;
        protected global::System.Web.UI.HtmlControls.HtmlTitle uxTitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager;
        protected global::System.Web.UI.WebControls.Label uxLabel_Header;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_ServiceContractContactType;
    }
}
