<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.ProductPages.ProductPage" %>
<%@ Register Src="~/Common/userControls/FENVOLIAEditor.ascx" TagPrefix="uc" TagName="FENVOLIAEditor" %>
<%@ Register Src="~/Common/userControls/ProductVendorViewer.ascx" TagPrefix="uc" TagName="ProductVendorViewer" %>
<%@ Register Src="~/Common/userControls/ExpandField.ascx" TagPrefix="uc" TagName="ExpandField" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Product Page</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager" runat="server" EnablePartialRendering="true" />
<asp:UpdatePanel ID="updatePanel_MenuAndToolbar" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<div id="uxToolbar_Save" runat="server" onclick="WorkItem.HandleSave('false');">Save...</div>
<div id="uxToolbar_SaveAndClose" runat="server" onclick="WorkItem.HandleSave('true');">Save and Close Window...</div>
<div id="uxToolbar_NewProduct" runat="server" onclick="window.open('default.aspx');">Product...</div>
<asp:UpdatePanel ID="updatePanel_MainContent" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<div id="uxDiv_MainContent" runat="server"></div>
<asp:Label ID="uxLabel_ProductName" runat="server" Text="Product Name:" />
<asp:TextBox ID="uxTextBox_ProductName" runat="server" />
<asp:Label ID="uxLabel_AvailableToEud" runat="server" Text="Available To EUD:" />
<asp:CheckBox ID="uxCheckBox_AvailableToEud" runat="server" Text="Available To EUD" />
<asp:Label ID="uxLabel_AssetType" runat="server" Text="Asset Type:" />
<asp:DropDownList ID="uxDropDownList_AssetType" runat="server" DataSourceID="uxObjectDataSource_AssetTypes" DataTextField="Type" DataValueField="Identifier" />
<asp:ObjectDataSource ID="uxObjectDataSource_AssetTypes" runat="server" TypeName="Fenvolia.cSupport.Web.UI.ProductPages.ProductPage" SelectMethod="uxObjectDataSource_SelectAssetTypes" />
<asp:Label ID="uxLabel_AllowPartialQuantities" runat="server" Text="Allow Partial Quantities:" />
<asp:CheckBox ID="uxCheckBox_AllowPartialQuantities" runat="server" Text="Allow Partial Quantities" />
<asp:Label ID="uxLabel_Description" runat="server" Text="Description:" />
<asp:ImageButton ID="imgSpellDescription" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxFenvoliaEditor_Description');" />
<uc:FENVOLIAEditor ID="uxFenvoliaEditor_Description" runat="server" />
<uc:ProductVendorViewer ID="uxProductVendorViewer" runat="server" />
<uc:ExpandField ID="uxExpandField" runat="server" />
<asp:UpdatePanel ID="uxUpdatePanel_HiddenFields" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:HiddenField ID="uxHiddenField_Identifier" runat="server" />
<asp:Button ID="uxButton_Save" runat="server" OnClick="uxButton_Save_Click" Text="Save" />
<asp:Button ID="uxButton_SaveAndClose" runat="server" OnClick="uxButton_SaveAndClose_Click" Text="Save And Close" />
<asp:Button ID="uxButton_Delete" runat="server" OnClick="uxButton_Delete_Click" Text="Delete" />
<cs:FenvoliaRadMenu ID="uxRadMenu" runat="server" />
</form>
</body>
</html>
