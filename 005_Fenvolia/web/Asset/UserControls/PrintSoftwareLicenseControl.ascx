<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.AssetPages.UserControls.PrintSoftwareLicenseControl" %>
<asp:Table ID="tblDetails" runat="server" />
<asp:Label ID="uxLable_Name" runat="server" Text="Name:" />
<asp:Literal ID="uxLiteral_Name" runat="server" />
<asp:Label ID="uxLabel_Description" runat="server" Text="Description:" />
<asp:Literal ID="uxLiteral_Description" runat="server" />
<asp:Label ID="uxLabel_Condition" runat="server" Text="Condition:" />
<asp:Literal ID="uxLiteral_Condition" runat="server" />
<asp:Label ID="uxLabel_Quantity" runat="server" Text="Quantity:" />
<asp:Literal ID="uxLiteral_Quantity" runat="server" />
<asp:Label ID="uxLabel_ActualQuantity" runat="server" Text="Actual Quantity:" />
<asp:Literal ID="uxLiteral_ActualQuantity" runat="server" />
<asp:Literal ID="uxLitera_LastEvaluationDate" runat="server" />
<asp:Table ID="tblSoftwareTitles" runat="server" />
<asp:Literal ID="uxLiteral_SoftwareTitle" runat="server" />
<asp:Literal ID="uxLiteral_SoftwarePublisher" runat="server" />
<asp:Literal ID="uxLiteral_SoftwareVersion" runat="server" />
<asp:Table ID="Table2" runat="server" />
<asp:Label ID="Label7" runat="server" Text="Notification Enabled:" />
<asp:Literal ID="uxLiteral_NotificationEnabled" runat="server" />
<asp:Label ID="Label1" runat="server" Text="Notification To:" />
<asp:Literal ID="uxLiteral_NotificationTo" runat="server" />
<asp:Label ID="Label2" runat="server" Text="Notification Cc:" />
<asp:Literal ID="uxLiteral_NotificationCc" runat="server" />
<asp:Label ID="Label3" runat="server" Text="Notification Bcc:" />
<asp:Literal ID="uxLiteral_NotificationBcc" runat="server" />
<asp:Label ID="Label4" runat="server" Text="Notification Priority:" />
<asp:Literal ID="uxLiteral_NotificationPriority" runat="server" />
<asp:Label ID="Label5" runat="server" Text="Notification Subject:" />
<asp:Literal ID="uxLiteral_NotificationSubject" runat="server" />
<asp:Label ID="Label6" runat="server" Text="Notification Body:" />
<asp:Literal ID="uxLiteral_NotificationBody" runat="server" />
<asp:Label ID="uxLabel_Comments" runat="server" Text="Comments:" />
<asp:Literal ID="uxLiteral_Comments" runat="server" />
<asp:Literal ID="txtAuditHistory" runat="server" />
