<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.GroupSelect" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:Panel ID="uxCustomersOnlyPanel" runat="server" />
<asp:Label ID="uxCustomersOnlyLabel" runat="server" />
<asp:Panel ID="uxPanel_RepsOnly" runat="server" />
<asp:Label ID="uxLabel_RepsOnly" runat="server" />
<asp:RadioButtonList ID="uxRadioButtonList_SelectionType" runat="server" OnSelectedIndexChanged="uxRadioButtonList_SelectionType_SelectedIndexChanged" />
<iframe id="uxDiv_GridFrame" runat="server" frameborder="0"></iframe>
<fw:FenvoliaGridView ID="uxGridView_Groups" runat="server" OnRowDataBound="uxGridView_Groups_RowDataBound" />
<asp:ObjectDataSource ID="uxObjectDataSource_CustomerGroups" runat="server" />
<asp:ObjectDataSource ID="uxObjectDataSource_RepGroups" runat="server" />
