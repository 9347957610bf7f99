<%@ Page Language="C#" Inherits="Fenvolia.Desktop.ComponentPages.KnowledgeSearch" %>
<%@ Register Src="~/Desktop/UserControls/PortalComponentConfiguration.ascx" TagPrefix="uc" TagName="PortalComponentConfiguration" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Knowledge Search</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true" />
<asp:UpdatePanel ID="uxupn_Knowledge" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Image ID="uxImage_Configuration" runat="server" />
<asp:Panel ID="uxPanel_Search" runat="server" />
<asp:TextBox ID="uxtb_SearchTerm" runat="server" />
<ajax:TextBoxWatermarkExtender ID="uxtbwe_SearchTerm" runat="server" TargetControlID="uxtb_SearchTerm" />
<asp:Button ID="uxbtn_SearchButton" runat="server" OnClick="uxbtn_SearchButton_Click" Text="Search Button" />
<asp:Label ID="uxlbl_NoResults" runat="server" />
<fw:FenvoliaGridView ID="uxggv_Knowledge" runat="server" OnDataBound="uxggv_Knowledge_DataBound" OnRowDataBound="uxggv_Knowledge_RowDataBound" />
<asp:ObjectDataSource ID="uxObjectDataSource_Knowledge" TypeName="Fenvolia.Desktop.ComponentPages.KnowledgeSearch" SelectMethod="Select" runat="server" OnSelecting="uxObjectDataSource_Knowledge_Selecting" />
<asp:Button ID="uxButton_Configuration" runat="server" OnClick="uxButton_Configuration_Click" Text="Configuration" />
<input type="hidden" id="uxHidden_PortalId" runat="server" />
<asp:Button ID="uxbtn_Refresh" runat="server" OnClick="uxbtn_Refresh_Click" Text="Refresh" />
<uc:PortalComponentConfiguration ID="uxConfiguration" runat="server" Visible="false" />
</form>
</body>
</html>
