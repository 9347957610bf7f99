<%@ Control Language="C#" Inherits="Fenvolia.Desktop.UserControls.Configuration.Purchasing.CostCenterPage" %>
<asp:UpdatePanel ID="uxUpdatePanel_CostCenter" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="uxLabel_Name" runat="server" Text="Name:" />
<asp:TextBox ID="uxTextBox_Name" runat="server" />
<asp:Label ID="uxLabel_JobFunctions" runat="server" Text="Job Functions:" />
<asp:CheckBoxList ID="uxCheckBoxList_JobFunctions" runat="server" DataTextField="Name" DataValueField="Identifier" />
<asp:PlaceHolder ID="uxPlaceHolder_CustomFields" runat="server">
<asp:Label ID="uxLabel_CustomFields" runat="server" Text="Custom Fields:" />
<iframe id="ifrCustomFields" runat="server" frameborder="0"></iframe>
</asp:PlaceHolder>
<asp:Button ID="uxButton_Submit" runat="server" OnClick="uxButton_Submit_Click" Text="Submit" />
<asp:Button ID="uxButton_Delete" runat="server" OnClick="uxButton_Delete_Click" Text="Delete" />
<asp:Button ID="uxButton_Cancel" runat="server" OnClick="uxButton_Cancel_Click" Text="Cancel" />
<input type="hidden" id="txtCustFieldCollID" runat="server" />
