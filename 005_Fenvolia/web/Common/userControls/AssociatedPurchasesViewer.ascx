<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.AssociatedPurchasesViewer" %>
<asp:GridView ID="uxGridView_Purchases" runat="server" AutoGenerateColumns="false" DataKeyNames="Identifier" OnSelectedIndexChanged="uxGridView_Purchases_SelectedIndexChanged">
<Columns>
<asp:CommandField ShowSelectButton="true" />
<asp:BoundField DataField="Title" HeaderText="Type" />
<asp:BoundField DataField="Number" HeaderText="Number" />
<asp:BoundField DataField="Status" HeaderText="Status" />
</Columns>
</asp:GridView>
<asp:HiddenField ID="uxHiddenField_EntityType" runat="server" />
<asp:HiddenField ID="uxHiddenField_EntityId" runat="server" />
<asp:HiddenField ID="uxHiddenField_EntityNumber" runat="server" />
