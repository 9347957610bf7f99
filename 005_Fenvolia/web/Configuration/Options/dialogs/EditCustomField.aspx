<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Configuration.Options.Dialogs.EditCustomField" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Edit Custom Field</title>

</head>
<body>
<form id="frmDialog" runat="server">
<asp:ScriptManager ID="uxScriptManager" runat="server" EnablePartialRendering="true" />
<asp:Label ID="lblRow" runat="server" />
<asp:DropDownList ID="ddlRow" runat="server" />
<asp:Label ID="lblLabel" runat="server" />
<asp:TextBox ID="txtLabel" runat="server" />
<asp:Label ID="lblRequiredOnSave" runat="server" />
<asp:RadioButtonList ID="rbRequiredOnSave" runat="server" />
<asp:PlaceHolder ID="phRequiredOnClose" runat="server" />
<asp:Label ID="lblRequiredOnClose" runat="server" />
<asp:RadioButtonList ID="rbRequiredOnClose" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_AvailableToCustomers" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:RadioButtonList ID="uxRadioButtonList_AvailableToCustomers" runat="server" />
<asp:LinkButton ID="uxLinkButton_EditAccess" runat="server" Text="Edit Access" />
<asp:Label ID="lblType" runat="server" />
<asp:DropDownList ID="ddlType" runat="server"><asp:ListItem Value="2">2</asp:ListItem><asp:ListItem Value="5">5</asp:ListItem><asp:ListItem Value="3">3</asp:ListItem><asp:ListItem Value="4">4</asp:ListItem><asp:ListItem Value="0">0</asp:ListItem><asp:ListItem Value="1">1</asp:ListItem><asp:ListItem Value="8">8</asp:ListItem><asp:ListItem Value="9">9</asp:ListItem><asp:ListItem Value="6">6</asp:ListItem><asp:ListItem Value="7">7</asp:ListItem><asp:ListItem Value="10">10</asp:ListItem></asp:DropDownList>
<asp:Label ID="lblOptions" runat="server" />
<asp:TextBox ID="txtOptions" runat="server" />
<asp:Label ID="lblTextAreaDefaultValue" runat="server" />
<asp:TextBox ID="txtAreaDefaultValue" runat="server" />
<asp:Label ID="lblTextDefaultValue" runat="server" />
<asp:TextBox ID="txtDefaultValue" runat="server" />
<asp:Label ID="lblComboDefaultValue" runat="server" />
<asp:DropDownList ID="ddlDefaultValue" runat="server" />
<asp:Label ID="lblDateTimeDefaultValue" runat="server" />
<asp:TextBox ID="txtDateTimeDefaultValue" runat="server" />
<img id="DatePicker" runat="server" alt="" />
<asp:Label ID="lblListDefaultValue" runat="server" />
<asp:ListBox ID="lbDefaultValue" runat="server" />
<asp:Label ID="lblCurrencyDefaultValue" runat="server" />
<asp:Label ID="lblCurrencySymbol" runat="server" />
<asp:TextBox ID="txtCurrencyDefaultValue" runat="server" />
<asp:Label ID="lblNumberOnlyDefaultValue" runat="server" />
<asp:TextBox ID="txtNumberOnlyDefaultValue" runat="server" />
<asp:Label ID="lblDefaultTextValue" runat="server" />
<asp:TextBox ID="txtDefaultTextValue" runat="server" />
<asp:Label ID="lblDefaultUrlValue" runat="server" />
<asp:TextBox ID="txtDefaultUrlValue" runat="server" />
<input type="button" id="Submit1" runat="server" value="Submit1" />
<div id="idDeleteButton" runat="server"></div>
<asp:CheckBoxList ID="uxCheckBoxList_EudAccess" runat="server" />
<input type="hidden" id="txtID" runat="server" />
<input type="hidden" id="txtCustFieldCollID" runat="server" />
<input type="button" id="btnSubmit" runat="server" value="Submit" />
<input type="button" id="btnDeleteEntry" runat="server" value="Delete Entry" />
</form>
</body>
</html>
