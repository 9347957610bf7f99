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
<asp:DropDownList ID="SearchCombination" runat="server" />
<asp:DropDownList ID="SearchColumn" runat="server" />
<asp:DropDownList ID="SearchOperator" runat="server" />
<asp:TextBox ID="SearchString1" runat="server" />
<asp:TextBox ID="SearchString2" runat="server" />
<asp:PlaceHolder ID="DatePicker1" runat="server" />
<asp:PlaceHolder ID="DatePicker2" runat="server" />
<asp:Label ID="SearchBetweenString" runat="server" />
<cs:Section ID="advancedSearchSection" runat="server" />
<table><tr id="uxtr_AdvancedSearch1" runat="server"><td></td></tr></table>
<asp:DropDownList ID="ddlSearchColumn1" runat="server" />
<asp:DropDownList ID="ddlSearchOperator1" runat="server" />
<asp:TextBox ID="txtSearchString1" runat="server" />
<img id="imgDatePicker1" runat="server" alt="" />
<asp:DropDownList ID="ddlSearchString1" runat="server" />
<asp:Label ID="lblSearchBetweenString1" runat="server" />
<asp:TextBox ID="txtSearchString1val2" runat="server" />
<img id="imgDatePicker1val2" runat="server" alt="" />
<asp:LinkButton ID="lbtnAdd1" runat="server" Text="tn Add1" />
<asp:LinkButton ID="lbtnRemove1" runat="server" Text="tn Remove1" />
<table><tr id="uxtr_AdvancedSearch2" runat="server"><td></td></tr></table>
<asp:DropDownList ID="ddlSearchCombination2" runat="server" />
<asp:DropDownList ID="ddlSearchColumn2" runat="server" />
<asp:DropDownList ID="ddlSearchOperator2" runat="server" />
<asp:TextBox ID="txtSearchString2" runat="server" />
<img id="imgDatePicker2" runat="server" alt="" />
<asp:DropDownList ID="ddlSearchString2" runat="server" />
<asp:Label ID="lblSearchBetweenString2" runat="server" />
<asp:TextBox ID="txtSearchString2val2" runat="server" />
<img id="imgDatePicker2val2" runat="server" alt="" />
<asp:LinkButton ID="lbtnAdd2" runat="server" Text="tn Add2" />
<asp:LinkButton ID="lbtnRemove2" runat="server" Text="tn Remove2" />
<table><tr id="uxtr_AdvancedSearch3" runat="server"><td></td></tr></table>
<asp:DropDownList ID="ddlSearchCombination3" runat="server" />
<asp:DropDownList ID="ddlSearchColumn3" runat="server" />
<asp:DropDownList ID="ddlSearchOperator3" runat="server" />
<asp:TextBox ID="txtSearchString3" runat="server" />
<img id="imgDatePicker3" runat="server" alt="" />
<asp:DropDownList ID="ddlSearchString3" runat="server" />
<asp:Label ID="lblSearchBetweenString3" runat="server" />
<asp:TextBox ID="txtSearchString3val2" runat="server" />
<img id="imgDatePicker3val2" runat="server" alt="" />
<asp:LinkButton ID="lbtnRemove3" runat="server" Text="tn Remove3" />
<asp:CheckBox ID="chkSearchWithinResults" runat="server" Text="Search Within Results" />
<asp:Button ID="uxButton_Search" runat="server" OnClick="uxButton_Search_Click" Text="Search" />
<input type="hidden" id="txtSQLQuery" runat="server" />
</form>
</body>
</html>
