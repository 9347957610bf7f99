namespace Fenvolia.Common.userControls
{
    public partial class DateInfo
    {
        protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_StaticOpenedDate;
        protected global::System.Web.UI.WebControls.Label uxLabel_StaticOpenedLabel;
        protected global::System.Web.UI.WebControls.Label uxLabel_StaticOpened;
        protected global::System.Web.UI.WebControls.Label uxLabel_StaticOpenedBy;
        protected global::System.Web.UI.WebControls.Label uxLabel_DateTypeLabel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_DateInfo;
        protected global::System.Web.UI.WebControls.Label uxLabel_DateTimeLabel;
        protected global::System.Web.UI.WebControls.Image uxImage_DateMoreInfo;
        protected global::Telerik.Web.UI.RadToolTip uxRadToolTip_MoreInfo;
        protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_OpenDate;
        protected global::System.Web.UI.WebControls.Label uxLabel_MoreDateInfo_OpenedLabel;
        protected global::System.Web.UI.WebControls.Label uxLabel_MoreDateInfo_Opened;
        protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_ScheduledOpenDate;
        protected global::System.Web.UI.WebControls.Label uxLabel_MoreDateInfo_ScheduledOpenLabel;
        protected global::System.Web.UI.WebControls.Label uxLabel_MoreDateInfo_ScheduledOpen;
        protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_ModifiedDate;
        protected global::System.Web.UI.WebControls.Label uxLabel_MoreDateInfo_ModifiedLabel;
        protected global::System.Web.UI.WebControls.Label uxLabel_MoreDateInfo_Modified;
        protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_ClosedDate;
        protected global::System.Web.UI.WebControls.Label uxLabel_MoreDateInfo_ClosedLabel;
        protected global::System.Web.UI.WebControls.Label uxLabel_MoreDateInfo_Closed;
        protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_ExpiredDate;
        protected global::System.Web.UI.WebControls.Label uxLabel_MoreDateInfo_ExpiredLabel;
        protected global::System.Web.UI.WebControls.Label uxLabel_MoreDateInfo_Expired;
        protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_NextEscalation;
        protected global::System.Web.UI.WebControls.Label uxLabel_MoreDateInfo_NextEscalationLabel;
        protected global::System.Web.UI.WebControls.Label uxLabel_MoreDateInfo_NextEscalation;
    }
}
