namespace Fenvolia.cSupport.Web.UI.AssetPages.UserControls
{
  public partial class PrintSoftwareLicenseControl
  {
    protected global::System.Web.UI.WebControls.Table tblDetails;
    protected global::System.Web.UI.WebControls.Label uxLable_Name;
    protected global::System.Web.UI.WebControls.Literal uxLiteral_Name;
    protected global::System.Web.UI.WebControls.Label uxLabel_Description;
    protected global::System.Web.UI.WebControls.Literal uxLiteral_Description;
    protected global::System.Web.UI.WebControls.Label uxLabel_Condition;
    protected global::System.Web.UI.WebControls.Literal uxLiteral_Condition;
    protected global::System.Web.UI.WebControls.Label uxLabel_Quantity;
    protected global::System.Web.UI.WebControls.Literal uxLiteral_Quantity;
    protected global::System.Web.UI.WebControls.Label uxLabel_ActualQuantity;
    protected global::System.Web.UI.WebControls.Literal uxLiteral_ActualQuantity;
    protected global::System.Web.UI.WebControls.Literal uxLitera_LastEvaluationDate;
    protected global::System.Web.UI.WebControls.Table tblSoftwareTitles;
    protected global::System.Web.UI.WebControls.Literal uxLiteral_SoftwareTitle;
    protected global::System.Web.UI.WebControls.Literal uxLiteral_SoftwarePublisher;
    protected global::System.Web.UI.WebControls.Literal uxLiteral_SoftwareVersion;
    protected global::System.Web.UI.WebControls.Table Table2;
    protected global::System.Web.UI.WebControls.Label Label7;
    protected global::System.Web.UI.WebControls.Literal uxLiteral_NotificationEnabled;
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.Literal uxLiteral_NotificationTo;
    protected global::System.Web.UI.WebControls.Label Label2;
    protected global::System.Web.UI.WebControls.Literal uxLiteral_NotificationCc;
    protected global::System.Web.UI.WebControls.Label Label3;
    protected global::System.Web.UI.WebControls.Literal uxLiteral_NotificationBcc;
    protected global::System.Web.UI.WebControls.Label Label4;
    protected global::System.Web.UI.WebControls.Literal uxLiteral_NotificationPriority;
    protected global::System.Web.UI.WebControls.Label Label5;
    protected global::System.Web.UI.WebControls.Literal uxLiteral_NotificationSubject;
    protected global::System.Web.UI.WebControls.Label Label6;
    protected global::System.Web.UI.WebControls.Literal uxLiteral_NotificationBody;
    protected global::System.Web.UI.WebControls.Label uxLabel_Comments;
    protected global::System.Web.UI.WebControls.Literal uxLiteral_Comments;
    protected global::System.Web.UI.WebControls.Literal txtAuditHistory;
  }
}
