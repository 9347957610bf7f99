<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.AssetPages.UserControls.PrintAssetControl" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<asp:Table ID="tblDetails" runat="server" />
<asp:Label ID="lblDetailsName" runat="server" Text="Name:" />
<asp:Literal ID="txtDetailsName" runat="server" />
<asp:Label ID="lblDetailsType" runat="server" Text="Type:" />
<asp:Literal ID="txtDetailsType" runat="server" />
<asp:Table ID="uxTable_Items" runat="server" />
<asp:Label ID="uxLabel_UnitCount" runat="server" Text="Unit Count:" />
<asp:Label ID="uxLabel_UnitCountValue" runat="server" />
<asp:Label ID="uxLabel_UnitLabel" runat="server" Text="Unit Label:" />
<asp:Label ID="uxLabel_UnitLabelValue" runat="server" />
<asp:Label ID="uxLabel_ItemCostPrice" runat="server" Text="Item Cost Price:" />
<asp:Label ID="uxLabel_ItemCostPriceValue" runat="server" />
<asp:Label ID="uxLabel_ItemListPrice" runat="server" Text="Item List Price:" />
<asp:Label ID="uxLabel_ItemListPriceValue" runat="server" />
<asp:Table ID="tblComments" runat="server" />
<asp:Label ID="lblDetailsComments" runat="server" Text="Comments:" />
<asp:Literal ID="txtDetailsComments" runat="server" />
<asp:Table ID="tblSource" runat="server" />
<asp:Label ID="lblSource" runat="server" Text="Source:" />
<asp:Literal ID="txtSource" runat="server" />
<asp:TableRow ID="uxTableRow_SourceSpacer" runat="server" />
<asp:Table ID="tblAssociatedConfigurationItem" runat="server" />
<asp:Label ID="lblAssociatedConfigurationItem" runat="server" Text="Associated Configuration Item:" />
<asp:Literal ID="txtAssociatedConfigurationItem" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_ServiceContracts" runat="server" Visible="false">
<asp:Table ID="uxTable_ServiceContracts" runat="server" />
</asp:PlaceHolder>
<table id="tblCustomFields" runat="server"><tr><td><table>
<asp:PlaceHolder ID="phCustomFields" runat="server" />
</table></td></tr></table>
<asp:Literal ID="literalGroupMembership" runat="server" />
<table id="Table1" runat="server"></table>
<cs:HistoryGrid ID="historyGrid" runat="server" />
<asp:Table ID="tblInventoryScans" runat="server" />
<asp:Label ID="Label1" runat="server" Text="Inventory Scan Source:" />
<asp:Literal ID="txtInventoryScanSource" runat="server" />
<asp:Table ID="tblDynamicScans" runat="server" />
<asp:Label ID="lblDetailsOwner" runat="server" />
<asp:Literal ID="txtDetailsOwner" runat="server" />
<asp:Label ID="lblDetailsModel" runat="server" />
<asp:Literal ID="txtDetailsModel" runat="server" />
<asp:Label ID="lblDetailsManufacturer" runat="server" />
<asp:Literal ID="txtDetailsManufacturer" runat="server" />
<asp:Label ID="lblDetailsPurchaseDate" runat="server" />
<asp:Literal ID="txtDetailsPurchaseDate" runat="server" />
<asp:Label ID="lblDetailsTagNum" runat="server" />
<asp:Literal ID="txtDetailsTagNum" runat="server" />
<asp:Label ID="lblDetailsMED" runat="server" />
<asp:Literal ID="txtDetailsMED" runat="server" />
<asp:Label ID="lblDetailsSerNum" runat="server" />
<asp:Literal ID="txtDetailsSerNum" runat="server" />
<asp:Label ID="lblDetailsLocation" runat="server" />
<asp:Literal ID="txtDetailsLocation" runat="server" />
<asp:Label ID="lblDetailsWED" runat="server" />
<asp:Literal ID="txtDetailsWED" runat="server" />
