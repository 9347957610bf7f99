namespace Fenvolia.cSupport.Web.UI.IncidentPages.Dialogs
{
  public partial class AssignCustomerToIncident
  {
    protected global::System.Web.UI.HtmlControls.HtmlForm frmAssignCustomerToIncident;

    protected global::System.Web.UI.ScriptManager uxScriptManager;

    protected global::System.Web.UI.WebControls.RadioButton rbNo;

    protected global::System.Web.UI.WebControls.RadioButton rbReplace;

    protected global::System.Web.UI.WebControls.RadioButton rbAddAdditional;

    protected global::System.Web.UI.HtmlControls.HtmlInputButton btnAddAdditionalCustomer;

    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtTicketNumber;

    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtCustomerID;
  }
}
