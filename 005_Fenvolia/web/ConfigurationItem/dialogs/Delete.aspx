<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.ConfigurationItemPages.dialogs.Delete" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Delete</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<asp:Label ID="uxLabel_Confirmation" runat="server" />
<asp:Panel ID="uxPanel_Relationships" runat="server" />
<table><tr id="uxTableRow_ItemSelectorRow" runat="server"><td></td></tr></table>
<asp:Label ID="uxLabel_ItemSelector" runat="server" Text="Item:" />
<asp:DropDownList ID="uxDropDownList_ItemSelector" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxDropDownList_ItemSelector_SelectedIndexChanged" />
<asp:Label ID="uxLabel_Relationships" runat="server" Text="Relationships:" />
<fw:FenvoliaGridView ID="uxGridView_Relationships" DataSourceID="uxObjectDataSource_Relationships" runat="server" />
<asp:ObjectDataSource ID="uxObjectDataSource_Relationships" TypeName="Fenvolia.cSupport.Web.UI.ConfigurationItemPages.dialogs.Delete" SelectMethod="uxObjectDataSource_Relationships_Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_Relationships_Selecting" />
<asp:Button ID="uxButton_Continue" runat="server" OnClick="uxButton_Continue_Click" Text="Continue" />
<asp:Button ID="uxButton_Cancel" runat="server" Text="Cancel" />
<asp:HiddenField ID="txtSelectedIdentifiers" runat="server" />
<asp:HiddenField ID="uxHiddenField_Identifier" runat="server" />
</form>
</body>
</html>
