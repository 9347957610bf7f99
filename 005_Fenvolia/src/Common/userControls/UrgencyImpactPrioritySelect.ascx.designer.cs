namespace Fenvolia.Common.userControls
{
    public partial class UrgencyImpactPrioritySelect
    {
        protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_ImpactUrgencyFields;

        protected global::System.Web.UI.WebControls.Label uxLabel_Impact;

        protected global::System.Web.UI.WebControls.DropDownList uxDropDownList_Impact;

        protected global::System.Web.UI.WebControls.Label uxLabel_Urgency;

        protected global::System.Web.UI.WebControls.DropDownList uxDropDownList_Urgency;

        protected global::System.Web.UI.WebControls.Label uxLabel_Priority;

        protected global::System.Web.UI.WebControls.DropDownList uxDropDownList_Priority;
    }
}
