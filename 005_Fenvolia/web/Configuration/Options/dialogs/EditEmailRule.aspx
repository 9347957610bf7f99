<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Configuration.Options.Dialogs.EditEmailRule" AutoEventWireup="false" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Edit Email Rule</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<input type="button" id="btnSubmit" runat="server" value="Submit" />
<div id="idDeleteButton" runat="server"></div>
<input type="hidden" id="ruleID" runat="server" />
<input type="hidden" id="actionID" runat="server" value="0" />
<input type="hidden" id="actionGuid" runat="server" />
<asp:Label ID="lblEmailAddress" runat="server" Text="Email Address:" />
<asp:TextBox ID="txtName" runat="server" />
<asp:TextBox ID="txtDescription" runat="server" />
<asp:RadioButtonList ID="templateChoices" runat="server" AutoPostBack="true" RepeatDirection="Horizontal"><asp:ListItem Value="0" Selected="True">Incident template</asp:ListItem><asp:ListItem Value="1">Workflow template</asp:ListItem></asp:RadioButtonList>
<asp:RadioButtonList ID="ruleActive" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1" Selected="True">Active</asp:ListItem><asp:ListItem Value="0">Inactive</asp:ListItem></asp:RadioButtonList>
<asp:DropDownList ID="ruleOrderList" runat="server" />
<asp:Label ID="lblTemplate" runat="server" Text="Template:" />
<asp:ListBox ID="ddlTemplates" runat="server" AutoPostBack="true" Rows="6" />
<input type="button" id="Submit" runat="server" value="Submit" />
<fw:FenvoliaDataGrid ID="conditionList" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" runat="server" />
<cs:RuleConditionSelector ID="selector" runat="server" />
<asp:Button ID="btnAdd" runat="server" Text="Add" />
<asp:Button ID="btnClear" runat="server" Text="Clear" />
<asp:TextBox ID="tbValue" runat="server" />
<asp:RadioButton ID="rbAnd" runat="server" Text="And" GroupName="LogicalOperator" Checked="true" />
<asp:RadioButton ID="rbOr" runat="server" Text="Or" GroupName="LogicalOperator" />
<asp:DropDownList ID="ddlFieldType" runat="server"><asp:ListItem Value="0">To</asp:ListItem><asp:ListItem Value="1">From</asp:ListItem><asp:ListItem Value="2">Subject</asp:ListItem><asp:ListItem Value="3">Body</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="ddlMatchingType" runat="server"><asp:ListItem Value="0">Contains</asp:ListItem><asp:ListItem Value="1">Does not contain</asp:ListItem><asp:ListItem Value="2">Is</asp:ListItem><asp:ListItem Value="3">Is not</asp:ListItem><asp:ListItem Value="4">Starts with</asp:ListItem><asp:ListItem Value="5">Ends with</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="ddlOrder" runat="server" />
</form>
</body>
</html>
