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
<asp:Image ID="uxImage_Configuration" runat="server" AlternateText="Configuration" />
<asp:UpdatePanel ID="uxupn_Knowledge" runat="server"><ContentTemplate>
<asp:Panel ID="uxPanel_Search" runat="server" DefaultButton="uxbtn_SearchButton">
<asp:TextBox ID="uxtb_SearchTerm" runat="server" />
<ajax:TextBoxWatermarkExtender ID="uxtbwe_SearchTerm" runat="server" TargetControlID="uxtb_SearchTerm" WatermarkText="Enter a search term." />
<asp:Button ID="uxbtn_SearchButton" runat="server" OnClick="uxbtn_SearchButton_Click" Text="Search" />
<asp:Label ID="uxlbl_NoResults" runat="server" Text="No knowledge entries match the search." Visible="false" />
<fw:FenvoliaGridView ID="uxggv_Knowledge" runat="server" DataSourceID="uxObjectDataSource_Knowledge" DataKeyNames="Identifier" AutoGenerateColumns="false" AllowPaging="true" PageSize="5" OnDataBound="uxggv_Knowledge_DataBound" OnRowDataBound="uxggv_Knowledge_RowDataBound">
<Columns>
<asp:TemplateField HeaderText="Number"><ItemTemplate><asp:LinkButton ID="uxlb_Number" runat="server" Text='<%# Eval("Number") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="Problem"><ItemTemplate><asp:Label ID="uxLabel_ProblemItemTemplate" runat="server" Text='<%# Eval("Problem") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="Created"><ItemTemplate><asp:Label ID="uxLabel_CreatedDateItemTemplate" runat="server" Text='<%# Eval("CreatedDate") %>' /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="AverageRating" HeaderText="Rating" DataFormatString="{0:0.0}" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_Knowledge" TypeName="Fenvolia.Desktop.ComponentPages.KnowledgeSearch" SelectMethod="Select" runat="server" OnSelecting="uxObjectDataSource_Knowledge_Selecting" />
</asp:Panel>
<asp:Button ID="uxButton_Configuration" runat="server" OnClick="uxButton_Configuration_Click" Text="Configuration" style="display:none" />
<input type="hidden" id="uxHidden_PortalId" runat="server" />
<asp:Button ID="uxbtn_Refresh" runat="server" OnClick="uxbtn_Refresh_Click" Text="Refresh" style="display:none" />
<uc:PortalComponentConfiguration ID="uxConfiguration" runat="server" Visible="false" />
</ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
