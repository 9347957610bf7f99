<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.DesktopPages.Dialogs.SearchView" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Search View</title>

</head>
<body>
<form id="ViewSearch" runat="server">
<asp:ScriptManager ID="uxScriptManager" runat="server" EnablePartialRendering="true" />
<cs:Section ID="advancedSearchSection" runat="server" />
<table>
<tr id="uxtr_AdvancedSearch1" runat="server"><td></td><td><asp:DropDownList ID="ddlSearchColumn1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSearchColumn_SelectedIndexChanged" /></td><td><asp:DropDownList ID="ddlSearchOperator1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSearchOperator_SelectedIndexChanged" /></td><td><asp:TextBox ID="txtSearchString1" runat="server" /><img id="imgDatePicker1" runat="server" visible="false" alt="Calendar" onclick="cSupport.openDatePicker('../../Common', document.getElementById('txtSearchString1'))" /><asp:DropDownList ID="ddlSearchString1" runat="server" Visible="false" /><asp:Label ID="lblSearchBetweenString1" runat="server" Text=" and " Visible="false" /><asp:TextBox ID="txtSearchString1val2" runat="server" Visible="false" /><img id="imgDatePicker1val2" runat="server" visible="false" alt="Calendar" onclick="cSupport.openDatePicker('../../Common', document.getElementById('txtSearchString1val2'))" /></td><td><asp:LinkButton ID="lbtnAdd1" runat="server" Text="Add" OnClick="AddCondition" /> <asp:LinkButton ID="lbtnRemove1" runat="server" Text="Remove" OnClick="RemoveCondition" /></td></tr>
<tr id="uxtr_AdvancedSearch2" runat="server" visible="false"><td><asp:DropDownList ID="ddlSearchCombination2" runat="server"><asp:ListItem Value="0">And</asp:ListItem><asp:ListItem Value="1">Or</asp:ListItem></asp:DropDownList></td><td><asp:DropDownList ID="ddlSearchColumn2" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSearchColumn_SelectedIndexChanged" /></td><td><asp:DropDownList ID="ddlSearchOperator2" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSearchOperator_SelectedIndexChanged" /></td><td><asp:TextBox ID="txtSearchString2" runat="server" /><img id="imgDatePicker2" runat="server" visible="false" alt="Calendar" onclick="cSupport.openDatePicker('../../Common', document.getElementById('txtSearchString2'))" /><asp:DropDownList ID="ddlSearchString2" runat="server" Visible="false" /><asp:Label ID="lblSearchBetweenString2" runat="server" Text=" and " Visible="false" /><asp:TextBox ID="txtSearchString2val2" runat="server" Visible="false" /><img id="imgDatePicker2val2" runat="server" visible="false" alt="Calendar" onclick="cSupport.openDatePicker('../../Common', document.getElementById('txtSearchString2val2'))" /></td><td><asp:LinkButton ID="lbtnAdd2" runat="server" Text="Add" OnClick="AddCondition" /> <asp:LinkButton ID="lbtnRemove2" runat="server" Text="Remove" OnClick="RemoveCondition" /></td></tr>
<tr id="uxtr_AdvancedSearch3" runat="server" visible="false"><td><asp:DropDownList ID="ddlSearchCombination3" runat="server"><asp:ListItem Value="0">And</asp:ListItem><asp:ListItem Value="1">Or</asp:ListItem></asp:DropDownList></td><td><asp:DropDownList ID="ddlSearchColumn3" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSearchColumn_SelectedIndexChanged" /></td><td><asp:DropDownList ID="ddlSearchOperator3" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSearchOperator_SelectedIndexChanged" /></td><td><asp:TextBox ID="txtSearchString3" runat="server" /><img id="imgDatePicker3" runat="server" visible="false" alt="Calendar" onclick="cSupport.openDatePicker('../../Common', document.getElementById('txtSearchString3'))" /><asp:DropDownList ID="ddlSearchString3" runat="server" Visible="false" /><asp:Label ID="lblSearchBetweenString3" runat="server" Text=" and " Visible="false" /><asp:TextBox ID="txtSearchString3val2" runat="server" Visible="false" /><img id="imgDatePicker3val2" runat="server" visible="false" alt="Calendar" onclick="cSupport.openDatePicker('../../Common', document.getElementById('txtSearchString3val2'))" /></td><td><asp:LinkButton ID="lbtnRemove3" runat="server" Text="Remove" OnClick="RemoveCondition" /></td></tr>
</table>
<asp:CheckBox ID="chkSearchWithinResults" runat="server" Text="Search Within Results" Visible="false" />
<asp:Button ID="uxButton_Search" runat="server" OnClick="uxButton_Search_Click" Text="Search" />
<input type="hidden" id="txtSQLQuery" runat="server" />
</form>
</body>
</html>
