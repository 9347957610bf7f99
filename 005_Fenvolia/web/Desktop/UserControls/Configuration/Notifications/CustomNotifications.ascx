<%@ Control Language="C#" Inherits="Fenvolia.Desktop.UserControls.Configuration.Notifications.CustomNotifications" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:UpdatePanel ID="uxPanel_CustomNotifications" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<telerik:RadTreeView ID="uxTreeView_IncidentCustomNotifications" runat="server" />
<telerik:RadTreeView ID="uxTreeView_ChangeCustomNotifications" runat="server" />
<telerik:RadTreeView ID="uxTreeView_ProblemCustomNotifications" runat="server" />
<telerik:RadTreeView ID="uxTreeView_PurchaseCustomNotifications" runat="server" />
<telerik:RadTreeView ID="uxTreeView_ServiceContractCustomNotifications" runat="server" />
<asp:UpdatePanel ID="uxup_CustomNotificationsContent" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:LinkButton ID="uxLinkButton_All" runat="server" OnClick="uxLinkButton_All_Click" Text="All" />
<asp:LinkButton ID="uxLinkButton_New" runat="server" Text="New" />
<asp:LinkButton ID="uxLinkButton_Delete" runat="server" OnClick="uxLinkButton_Delete_Click" Text="Delete" />
<fw:FenvoliaGridView ID="uxGridView_CustomNotifications" DataSourceID="uxObjectDataSource_CustomNotifications" runat="server" OnDataBound="uxGridView_CustomNotifications_DataBound" />
<asp:ObjectDataSource ID="uxObjectDataSource_CustomNotifications" TypeName="Fenvolia.Desktop.UserControls.Configuration.Notifications.CustomNotifications" SelectMethod="uxObjectDataSource_CustomNotifications_Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_CustomNotifications_Selecting" />
<asp:HiddenField ID="uxHiddenField_CustomNotification" runat="server" OnValueChanged="uxHiddenField_CustomNotification_ValueChanged" />
<asp:Button ID="uxButton_ClearGrid" runat="server" OnClick="uxButton_ClearGrid_Click" Text="Clear Grid" />
