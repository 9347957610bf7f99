<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.AssociatedConfigurationItems" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Src="~/Common/userControls/ConfigurationItemSelect.ascx" TagPrefix="uc" TagName="ConfigurationItemSelect" %>
<asp:UpdatePanel ID="uxUpdatePanel_AssociatedConfigurationItems" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="uxPanel_AssociatedItemsViewer" runat="server">
<asp:LinkButton ID="uxLinkButton_AddAssociatedItems" runat="server" OnClick="uxLinkButton_AddAssociatedItems_Click" Text="Add Associated Items" />
<asp:LinkButton ID="uxLinkButton_RemoveAssociatedItems" runat="server" OnClick="uxLinkButton_RemoveAssociatedItems_Click" Text="Remove Associated Items" />
<fw:FenvoliaGridView ID="uxGridView_AssociatedConfigurationItems" DataSourceID="uxObjectDataSource_AssociatedConfigurationItems" runat="server" />
<asp:ObjectDataSource ID="uxObjectDataSource_AssociatedConfigurationItems" TypeName="Fenvolia.cSupport.Web.UI.Common.UserControls.AssociatedConfigurationItems" SelectMethod="Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_AssociatedConfigurationItems_Selecting" />
</asp:Panel>
<asp:Panel ID="uxPanel_AddAssociatedItems" runat="server" Visible="false">
<uc:ConfigurationItemSelect ID="uxConfigurationItemSelect" runat="server" MultipleSelect="true" SearchSettingsCookieName="ConfigurationItemSearchSettings" />
<asp:Button ID="uxButton_OK" runat="server" OnClick="uxButton_OK_Click" Text="OK" />
<asp:Button ID="uxButton_Cancel" runat="server" OnClick="uxButton_Cancel_Click" Text="Cancel" />
</asp:Panel>
<asp:HiddenField ID="uxHiddenField_CurrentConfigurationItems" runat="server" />
