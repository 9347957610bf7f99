<%@ Control Language="C#" Inherits="Fenvolia.Desktop.UserControls.Configuration.Purchasing.VendorProductImport" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:UpdatePanel ID="uxUpdatePanel_Vendors" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:DropDownList ID="uxDropDownList_VendorType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxDropDownList_VendorType_SelectedIndexChanged"><asp:ListItem Value="2">Company</asp:ListItem><asp:ListItem Value="1">Customer</asp:ListItem><asp:ListItem Value="8">Support Representative</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="uxDropDownList_Vendors" runat="server" DataTextField="DisplayName" DataValueField="Identifier" AppendDataBoundItems="true" />
<asp:Label ID="uxLabel_VendorMessage" runat="server" Text="Select the vendor whose products are imported." />
<asp:Label ID="uxLabel_FileUpload" runat="server" Text="File Upload:" />
<input type="file" id="uxInput_FileUpload" runat="server" />
<asp:Button ID="uxButton_LoadFile" runat="server" OnClick="uxButton_LoadFile_Click" Text="Load File" />
<asp:Label ID="uxLabel_FileWarning" runat="server" Text="Only Excel 97-2003 (.xls) files can be loaded." />
<asp:UpdatePanel ID="uxUpdatePanel_Products" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:HiddenField ID="uxHiddenField_FileName" runat="server" />
<asp:Label ID="uxLabel_Worksheet" runat="server" Text="Worksheet:" />
<asp:DropDownList ID="uxDropDownList_Worksheets" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxDropDownList_Worksheets_SelectedIndexChanged" />
<asp:PlaceHolder ID="uxPlaceHolder_MappingMessage" runat="server">
<asp:Label ID="uxLabel_MappingMessage" runat="server" />
</asp:PlaceHolder>
<asp:Label ID="uxLabel_ExcelColumns" runat="server" Text="Excel Columns:" />
<asp:ListBox ID="uxListBox_ExcelColumns" runat="server" />
<asp:Label ID="uxLabel_cSupportColumns" runat="server" Text="c.Support Columns:" />
<asp:ListBox ID="uxListBox_cSupportColumns" runat="server" />
<asp:ImageButton ID="uxImageButton_PushRight" runat="server" AlternateText="Add &gt;" OnClick="uxImageButton_PushRight_Click" />
<asp:ImageButton ID="uxImageButton_PushLeft" runat="server" AlternateText="&lt; Remove" OnClick="uxImageButton_PushLeft_Click" />
<asp:Label ID="uxLabel_MappedColumns" runat="server" Text="Mapped Columns:" />
<asp:ListBox ID="uxListBox_MappedColumns" runat="server" />
<asp:Button ID="uxButton_Populate" runat="server" OnClick="uxButton_Populate_Click" Text="Populate" />
<asp:Button ID="uxButton_Import" runat="server" OnClick="uxButton_Import_Click" Text="Import" />
<div id="uxDiv_ProcessingMessage" runat="server" style="display:none">Importing the products...</div>
<fw:FenvoliaGridView ID="uxFenvoliaGridView_Import" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundField DataField="ProductName" HeaderText="Name" />
<asp:BoundField DataField="ProductDescription" HeaderText="Description" />
<asp:BoundField DataField="FormattedRate" HeaderText="Rate" />
<asp:BoundField DataField="AssetTypeName" HeaderText="Asset Type" />
<asp:CheckBoxField DataField="AvailableToEud" HeaderText="Available to EUD" />
<asp:CheckBoxField DataField="AllowPartialQuantities" HeaderText="Allow Decimals in Quantities" />
</Columns>
</fw:FenvoliaGridView>
<asp:Button ID="uxButton_Cancel" runat="server" OnClick="uxButton_Cancel_Click" Text="Cancel" />
