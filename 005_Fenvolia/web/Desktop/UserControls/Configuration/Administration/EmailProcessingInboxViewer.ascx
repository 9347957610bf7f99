<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.UserControls.Configuration.Administration.EmailProcessingInboxViewer" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<fw:FenvoliaGridView ID="uxGridView_InboxMessages" DataSourceID="uxObjectDataSource_InboxMessages" runat="server" />
<asp:ObjectDataSource ID="uxObjectDataSource_InboxMessages" TypeName="Fenvolia.cSupport.Web.Desktop.UserControls.Configuration.Administration.EmailProcessingInboxViewer" SelectMethod="uxObjectDataSource_InboxMessages_Select" runat="server" OnSelecting="uxObjectDataSource_InboxMessages_Selecting" />
<asp:Button ID="uxButton_Close" runat="server" OnClick="uxButton_Close_Click" Text="Close" />
