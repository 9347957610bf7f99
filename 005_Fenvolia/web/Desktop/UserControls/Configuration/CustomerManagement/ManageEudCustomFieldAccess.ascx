<%@ Control Language="C#" Inherits="Fenvolia.Desktop.UserControls.Configuration.CustomerManagement.ManageEudCustomFieldAccess" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:UpdatePanel ID="uxUpdatePanel_ManageCustomFieldAccess" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="uxLabel_EudSelection" runat="server" Text="End User Desktop:" />
<asp:DropDownList ID="uxDropDownList_Eud" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxDropDownList_Eud_SelectedIndexChanged" />
<asp:Label ID="uxLabel_CustomFieldDisclaimer" runat="server" />
<fw:FenvoliaGridView ID="uxGridView_CustomFields" DataSourceID="uxObjectDataSource_CustomFields" DataKeyNames="ID,ENABLED" RowSelectorDataKeyName="ID" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true" runat="server">
<Columns>
<asp:BoundField DataField="LABEL" HeaderText="Custom Field" SortExpression="LABEL" />
<asp:BoundField DataField="TYPE_DISPLAY" HeaderText="Type" SortExpression="TYPE_DISPLAY" />
<asp:BoundField DataField="SOURCE" HeaderText="Source" SortExpression="SOURCE" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_CustomFields" TypeName="Fenvolia.Desktop.UserControls.Configuration.CustomerManagement.ManageEudCustomFieldAccess" SelectMethod="uxObjectDataSource_CustomFields_Select" SortParameterName="sortExpression" runat="server"><SelectParameters><asp:ControlParameter Name="selectedEudId" ControlID="uxDropDownList_Eud" PropertyName="SelectedValue" Type="String" /></SelectParameters></asp:ObjectDataSource>
<asp:Button ID="uxButton_ApplyChanges" runat="server" OnClick="uxButton_ApplyChanges_Click" Text="Apply Changes" />
<asp:Button ID="uxButton_Cancel" runat="server" Text="Cancel" />
