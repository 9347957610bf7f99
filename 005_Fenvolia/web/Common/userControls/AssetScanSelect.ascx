<%@ Control Language="C#" Inherits="Fenvolia.Common.userControls.AssetScanSelect" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:UpdatePanel ID="uxUpdatePanel_AssetScanSelect" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:DropDownList ID="uxDropDownList_ScanFilterType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxDropDownList_ScanFilterType_SelectedIndexChanged" />
<asp:Panel ID="uxPanel_ScanSearch" runat="server">
<asp:DropDownList ID="uxDropDownList_ScanSearchColumn" runat="server"><asp:ListItem Value="Title">Title</asp:ListItem><asp:ListItem Value="MachineName">Machine Name</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="uxDropDownListScanSearchType" runat="server"><asp:ListItem Value="2">Starts With</asp:ListItem><asp:ListItem Value="1">Contains</asp:ListItem><asp:ListItem Value="3">Ends With</asp:ListItem><asp:ListItem Value="4">Is</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="uxTextBox_ScanSearch" runat="server" />
<asp:Button ID="uxButton_ScanSearch" runat="server" OnClick="uxButton_ScanSearch_Click" Text="Search" />
<asp:Button ID="uxButton_ScanShowAll" runat="server" OnClick="uxButton_ScanShowAll_Click" Text="Show All" />
<asp:CheckBox ID="uxCheckBox_SearchWithinResults" runat="server" Text="Search Within Results" />
</asp:Panel>
<div id="GridViewWrapper" runat="server">
<fw:FenvoliaGridView ID="uxGridView_Scans" DataSourceID="uxObjectDataSource_Scans" runat="server" OnDataBound="uxGridView_Scans_DataBound" OnSelectedIndexChanged="uxGridView_Scans_SelectedIndexChanged" DataKeyNames="Identifier" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:ButtonField DataTextField="Title" HeaderText="Scan" SortExpression="Title" CommandName="Select" />
<asp:BoundField DataField="MachineName" HeaderText="Machine" SortExpression="MachineName" />
<asp:BoundField DataField="ScanDate" HeaderText="Scanned" SortExpression="ScanDate" />
</Columns>
</fw:FenvoliaGridView>
</div>
<asp:HiddenField ID="uxHiddenField_LastSearch" runat="server" />
<asp:ObjectDataSource ID="uxObjectDataSource_Scans" TypeName="Fenvolia.Common.userControls.AssetScanSelect" SelectMethod="SelectScans" SortParameterName="sortExpression" runat="server" OnSelecting="Selecting">
<SelectParameters>
<asp:ControlParameter Name="searchColumn" ControlID="uxDropDownList_ScanSearchColumn" PropertyName="SelectedValue" />
<asp:ControlParameter Name="searchType" ControlID="uxDropDownListScanSearchType" PropertyName="SelectedValue" />
<asp:ControlParameter Name="searchText" ControlID="uxTextBox_ScanSearch" PropertyName="Text" ConvertEmptyStringToNull="false" />
<asp:ControlParameter Name="appendSearch" ControlID="uxCheckBox_SearchWithinResults" PropertyName="Checked" Type="Boolean" />
</SelectParameters>
</asp:ObjectDataSource>
