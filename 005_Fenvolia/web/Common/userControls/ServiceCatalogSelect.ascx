<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.userControls.ServiceCatalogSelect" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<telerik:RadComboBox ID="uxRadComboBox" runat="server" OnItemsRequested="uxRadComboBox_ItemsRequested" EnableLoadOnDemand="true" OnClientSelectedIndexChanged="ServiceCatalogSelect.SearchItemSelected" />
<div id="uxUl_ServiceCatalogs" runat="server"></div>
<asp:Label ID="uxLabel_CustomerHasNoAccess" runat="server" Text="* Customer has no access" />
<asp:HiddenField ID="uxHiddenField_SelectedValue" runat="server" OnValueChanged="uxHiddenField_SelectedValue_ValueChanged" />
<asp:HiddenField ID="uxHiddenField_Customer" runat="server" />
