<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine.Viewer" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<div id="uxDiv_AccessDenied" runat="server"></div>
<telerik:RadSplitter ID="uxRadSplitter" runat="server">
<telerik:RadPane ID="uxRadPane_Categories" runat="server">
<asp:PlaceHolder ID="uxPlaceHolder_CategoriesPaneContent" runat="server">
<asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate>
<asp:PlaceHolder ID="uxPlaceHolder_CategoryCommands" runat="server">
<asp:ImageButton ID="uxImageButton_Refresh" runat="server" AlternateText="Refresh" OnClick="uxButton_Refresh_Click" />
<asp:ImageButton ID="uxImageButton_CancelSearch" runat="server" AlternateText="Cancel Search" OnClick="uxImageButton_CancelSearch_Click" />
<asp:ImageButton ID="uxImageButton_Export" runat="server" AlternateText="Export" OnClientClick="return openExportOptions();" /></asp:PlaceHolder>
<telerik:RadTreeView ID="uxRadTreeView_Categories" runat="server" OnNodeClick="uxRadTreeView_Categories_NodeClick" OnNodeExpand="uxRadTreeView_Categories_NodeExpand" />
</ContentTemplate></asp:UpdatePanel></asp:PlaceHolder></telerik:RadPane>
<telerik:RadSplitBar ID="uxRadSplitBar" runat="server" />
<telerik:RadPane ID="uxRadPane_Grid" runat="server">
<asp:UpdatePanel ID="UpdatePanel2" runat="server" UpdateMode="Conditional"><ContentTemplate>
<telerik:RadGrid ID="uxRadGrid_Results" runat="server" AllowPaging="true" AllowCustomPaging="true" OnNeedDataSource="radGrid_NeedDataSource" OnItemDataBound="radGrid_ItemDataBound" OnDataBound="radGrid_DataBound" />
</ContentTemplate></asp:UpdatePanel></telerik:RadPane>
</telerik:RadSplitter>
<script type="text/javascript">
// The export options dialog gets the view's page size, record count and current page; its Submit
// fills the ExportOption fields below and clicks Export, whose handler leaves the settings in the
// session and calls exportResults, which opens the export of the view.
function openExportOptions() {
	var pageSize = document.getElementById("<%= uxHiddenField_PageSize.ClientID %>").value;
	var recordCount = document.getElementById("<%= uxHiddenField_TotalRecordCount.ClientID %>").value;
	window.open("<%= ResolveUrl("~/Desktop/dialogs/ExportOptions.aspx") %>?PageSize=" + pageSize + "&RecordCount=" + recordCount + "&CurrentPageIndex=0", "ExportOptions", "width=400,height=300");
	return false;
}
function exportResults() {
	window.open("<%= ResolveUrl("~/Desktop/dialogs/ExportView.aspx") %>", "ExportView");
}
</script>
<asp:HiddenField ID="uxHiddenField_QueryPickerId" runat="server" />
<asp:HiddenField ID="uxHiddenField_SID" runat="server" />
<asp:UpdatePanel ID="UpdatePanel3" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Button ID="uxButton_Export" runat="server" OnClick="uxButton_Export_Click" Text="Export" style="display:none" />
<asp:Button ID="uxButton_Refresh" runat="server" OnClick="uxButton_Refresh_Click" Text="Refresh" style="display:none" />
<asp:Button ID="uxButton_CancelSearch" runat="server" OnClick="uxImageButton_CancelSearch_Click" Text="Cancel Search" style="display:none" />
<asp:HiddenField ID="uxHiddenField_TotalRecordCount" runat="server" />
<asp:HiddenField ID="uxHiddenField_ExportOption_StartPageIndex" runat="server" />
<asp:HiddenField ID="uxHiddenField_ExportOption_RecordCount" runat="server" />
<asp:HiddenField ID="uxHiddenField_ExportOption_Format" runat="server" />
<asp:HiddenField ID="uxHiddenField_ExportOption_ExportedFromTreeView" runat="server" />
<asp:HiddenField ID="uxHiddenField_PageSize" runat="server" />
<asp:HiddenField ID="uxHiddenField_SelectedQueryId" runat="server" />
<asp:HiddenField ID="uxHiddenField_SelectedQueryLastModifiedDate" runat="server" />
<asp:HiddenField ID="uxHiddenField_LastColumnWidth" runat="server" />
<asp:HiddenField ID="uxHiddenField_IsPreview" runat="server" />
