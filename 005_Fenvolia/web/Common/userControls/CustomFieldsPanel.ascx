<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.CustomFieldsPanel" %>
<asp:UpdateProgress ID="xuUpdateProgress_CustomFieldsPanel" runat="server"><ProgressTemplate>Working...</ProgressTemplate></asp:UpdateProgress>
<asp:UpdatePanel ID="uxUpdatePanel_CustomFieldsPanel" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="uxLabel_ValidationSummary" runat="server" />
<asp:Table ID="uxTable_CustomFields" runat="server" />
<asp:Button ID="uxButton_Next" runat="server" OnClick="uxButton_Next_Click" />
<asp:Button ID="uxButton_Submit" runat="server" OnClick="uxButton_Submit_Click" Text="Submit" />
<asp:Button ID="uxButton_Click" runat="server" Text="Click" />
