<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.OthersToNotify" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:UpdatePanel ID="uxUpdatePanel" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="uxPanel_OTN" runat="server" />
<asp:Panel ID="optionsPanel" runat="server">
<asp:LinkButton ID="uxLinkButton_AddOtn" runat="server" OnClientClick="window.cSupportReturn = handleOtnReturn; addOtn(); return false;" Text="Add Others to Notify" />
<table><tr><td id="uxTd_Remove" runat="server">
<asp:LinkButton ID="uxLinkButton_RemoveOtn" runat="server" OnClick="uxLinkButton_RemoveOtn_Click" Text="Remove Others to Notify" />
</td></tr></table>
<table><tr><td id="uxTd_AllowShowAll" runat="server">
<asp:RadioButton ID="uxRadioButton_Local" runat="server" GroupName="OtnView" AutoPostBack="true" Checked="true" OnCheckedChanged="uxRadioButton_Local_CheckedChanged" />
<asp:RadioButton ID="uxRadioButton_All" runat="server" GroupName="OtnView" AutoPostBack="true" OnCheckedChanged="uxRadioButton_All_CheckedChanged" Text="All" />
</td></tr></table>
<table><tr><td id="uxTd_Company" runat="server">
<asp:LinkButton ID="uxLinkButton_SelectCompany" runat="server" OnClientClick="window.cSupportReturn = handleCompanyReturn; selectCompany(); return false;" Text="Select Company" />
<asp:Label ID="uxLabel_Company" runat="server" />
</td></tr></table>
</asp:Panel>
<iframe id="uxDiv_GridFrame" runat="server" frameborder="0"></iframe>
<fw:FenvoliaGridView ID="uxGridView_OthersToNotify" DataSourceID="uxObjectDataSource_OthersToNotify" runat="server" DataKeyNames="OthersToNotifyTypeAndId" RowSelectorDataKeyName="OthersToNotifyTypeAndId" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateField HeaderText="First Name" SortExpression="FirstName"><ItemTemplate><asp:LinkButton ID="uxLinkButton_Select" runat="server" Text='<%# Eval("FirstName") %>' CommandArgument='<%# Eval("Identifier") %>' OnCommand="uxLinkButton_Select_Command" Enabled='<%# (int)Eval("TypeToNotify") == Fenvolia.cSupport.Entities.EntityTypes.Customer %>' /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="LastName" HeaderText="Last Name" SortExpression="LastName" />
<asp:BoundField DataField="EmailAddress" HeaderText="E-mail" SortExpression="EmailAddress" />
<asp:BoundField DataField="CompanyName" HeaderText="Company" SortExpression="CompanyName" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_OthersToNotify" TypeName="Fenvolia.cSupport.Web.UI.Common.UserControls.OthersToNotify" SelectMethod="Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_OthersToNotify_Selecting" />
<input type="hidden" id="txtNewOtnCustomers" runat="server" />
<input type="hidden" id="txtNewOtnSupportRepresentatives" runat="server" />
<input type="hidden" id="txtCurrentCustomers" runat="server" />
<input type="hidden" id="txtCurrentSupportRepresentatives" runat="server" />
<input type="hidden" id="txtIsOtnListDirty" runat="server" />
<asp:HiddenField ID="uxHiddenField_CompanyId" runat="server" OnValueChanged="uxHiddenField_CompanyId_ValueChanged" />
<asp:HiddenField ID="uxHiddenField_AssociateCompanyCustomers" runat="server" />
<asp:Button ID="uxButton_Update" runat="server" OnClick="uxButton_Update_Click" Text="Update" />
