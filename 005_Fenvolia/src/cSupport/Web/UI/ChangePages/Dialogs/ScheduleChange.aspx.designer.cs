namespace Fenvolia.cSupport.Web.UI.ChangePages.Dialogs
{
    public partial class ScheduleChange
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::Fenvolia.cSupport.Web.UI.Common.userControls.ScheduleSetup uxScheduleSetup1;
        protected global::System.Web.UI.WebControls.Button uxButtonOk;
        protected global::System.Web.UI.WebControls.Button uxButtonCancel;
    }
}
