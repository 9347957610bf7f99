<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.Common.userControls.AssetScanViewer" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<asp:HyperLink ID="uxHyperLink_NewScan" runat="server" Text="New Scan" />
<asp:RadioButtonList ID="uxRadioButtonList_DisplayType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxRadioButtonList_DisplayType_SelectedIndexChanged"><asp:ListItem Value="1" Text="Most Recent" /><asp:ListItem Value="0" Text="All" Selected="True" /></asp:RadioButtonList>
<iframe id="idViewFrame" runat="server" frameborder="0"></iframe>
<cs:cSupportDataGrid ID="dgScans" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" ViewKey="DYNAMIC_ASSET_SCANS" runat="server" />
<asp:HiddenField ID="uxHiddenField_ContainerType" runat="server" />
<asp:HiddenField ID="uxHiddenField_WorkItemNumber" runat="server" />
<asp:HiddenField ID="uxHiddenField_AssetGuids" runat="server" />
<asp:HiddenField ID="uxHiddenField_AssetTypeIds" runat="server" />
<asp:HiddenField ID="uxHiddenField_InventoryAssetID" runat="server" />
<asp:Button ID="uxButton_Reload" runat="server" OnClick="uxButton_Reload_Click" Text="Reload" />
