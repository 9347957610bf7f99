<%@ Control Language="C#" Inherits="Fenvolia.Common.userControls.AssetScanSelect" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:UpdatePanel ID="uxUpdatePanel_AssetScanSelect" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:DropDownList ID="uxDropDownList_ScanFilterType" runat="server" OnSelectedIndexChanged="uxDropDownList_ScanFilterType_SelectedIndexChanged" />
<asp:Panel ID="uxPanel_ScanSearch" runat="server" />
<asp:DropDownList ID="uxDropDownList_ScanSearchColumn" runat="server"><asp:ListItem Value="Title">Title</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="uxDropDownListScanSearchType" runat="server" />
<asp:TextBox ID="uxTextBox_ScanSearch" runat="server" />
<asp:Button ID="uxButton_ScanSearch" runat="server" OnClick="uxButton_ScanSearch_Click" Text="Scan Search" />
<asp:Button ID="uxButton_ScanShowAll" runat="server" OnClick="uxButton_ScanShowAll_Click" Text="Scan Show All" />
<asp:CheckBox ID="uxCheckBox_SearchWithinResults" runat="server" Text="Search Within Results" />
<div id="GridViewWrapper" runat="server"></div>
<fw:FenvoliaGridView ID="uxGridView_Scans" DataSourceID="uxObjectDataSource_Scans" runat="server" OnDataBound="uxGridView_Scans_DataBound" OnSelectedIndexChanged="uxGridView_Scans_SelectedIndexChanged" />
<asp:HiddenField ID="uxHiddenField_LastSearch" runat="server" />
<asp:ObjectDataSource ID="uxObjectDataSource_Scans" TypeName="Fenvolia.Common.userControls.AssetScanSelect" SelectMethod="SelectScans" SortParameterName="sortExpression" runat="server" OnSelecting="Selecting">
<SelectParameters>
<asp:ControlParameter Name="searchColumn" ControlID="uxDropDownList_ScanSearchColumn" PropertyName="SelectedValue" />
<asp:ControlParameter Name="searchType" ControlID="uxDropDownListScanSearchType" PropertyName="SelectedValue" />
<asp:ControlParameter Name="searchText" ControlID="uxTextBox_ScanSearch" PropertyName="Text" />
<asp:ControlParameter Name="appendSearch" ControlID="uxCheckBox_SearchWithinResults" PropertyName="Checked" Type="Boolean" />
</SelectParameters>
</asp:ObjectDataSource>
