<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.AssetManagement.Types" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Types" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" />
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server"><telerik:RadPageView ID="uxPageViewBasics" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageViewMaintWarranty" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageViewCustomNotifications" runat="server"></telerik:RadPageView></telerik:RadMultiPage>
<asp:Label ID="lblAssetName" runat="server" />
<asp:TextBox ID="txtAssetName" runat="server" />
<table><tr id="uxtr_Inventory" runat="server"><td>
<asp:Label ID="uxLabel_IsInventoryType" runat="server" />
<asp:RadioButtonList ID="uxRadioButtonList_IsInventoryType" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0" Selected="True">No</asp:ListItem></asp:RadioButtonList>
</td></tr></table>
<table id="tableLowItemInfo" runat="server"></table>
<asp:Label ID="lblLowItemWhoToNotify" runat="server" />
<asp:CheckBoxList ID="chkLowItemWhoToNotify" runat="server"><asp:ListItem Value="0">0</asp:ListItem><asp:ListItem Value="1">1</asp:ListItem></asp:CheckBoxList>
<asp:Label ID="lblOtherLowItemEmailRecips" runat="server" />
<asp:TextBox ID="txtOtherLowItemEmailRecips" runat="server" />
<asp:Label ID="lblLowItemThreshold" runat="server" />
<telerik:RadNumericTextBox ID="uxRadNumericTextBox_LowItemThreshold" runat="server" />
<asp:Label ID="lblPCAsset" runat="server" />
<asp:RadioButtonList ID="rblPCAsset" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0" Selected="True">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblUserName" runat="server" />
<asp:TextBox ID="txtUserName" runat="server" />
<asp:Label ID="lblPassword" runat="server" />
<asp:TextBox ID="txtPassword" runat="server" TextMode="Password" />
<div id="spnResetScanPassword" runat="server"></div>
<asp:HyperLink ID="hlAssetScanPassword" runat="server" Text="Asset Scan Password" />
<asp:Label ID="lblCommunity" runat="server" />
<asp:TextBox ID="txtCommunity" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:CheckBox ID="cbOwner" runat="server" Text="Owner" />
<asp:CheckBox ID="cbLocation" runat="server" Text="Location" />
<asp:CheckBox ID="cbModel" runat="server" Text="Model" />
<asp:CheckBox ID="cbManufacturer" runat="server" Text="Manufacturer" />
<asp:CheckBox ID="cbTagNumber" runat="server" Text="Tag Number" />
<asp:CheckBox ID="cbSerialNumber" runat="server" Text="Serial Number" />
<asp:CheckBox ID="cbPurchaseDate" runat="server" Text="Purchase Date" />
<asp:CheckBox ID="cbComments" runat="server" Text="Comments" />
<asp:Label ID="Label2" runat="server" />
<iframe id="ifraAssetTypes" runat="server" frameborder="0" src="../../../../Configuration/options/resources/CustomFieldsIframe.aspx?ID=0"></iframe>
<asp:Label ID="lblTrackMaintInfo" runat="server" />
<asp:RadioButtonList ID="rbTrackMaintInfo" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0" Selected="True">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblMaintWhoToNotify" runat="server" />
<asp:CheckBoxList ID="chkMaintWhoToNotify" runat="server"><asp:ListItem Value="0">0</asp:ListItem><asp:ListItem Value="1">1</asp:ListItem></asp:CheckBoxList>
<asp:Label ID="lblOtherMaintEmailRecips" runat="server" />
<asp:TextBox ID="txtOtherMaintEmailRecips" runat="server" />
<asp:Label ID="lblDefaultMaintInterval" runat="server" />
<asp:TextBox ID="txtDefaultMaintInterval" runat="server" />
<asp:Label ID="lblMaintExpirationThreshold" runat="server" />
<asp:TextBox ID="txtMaintExpirationThreshold" runat="server" />
<asp:Label ID="lblTrackWarrantyInfo" runat="server" />
<asp:RadioButtonList ID="rbTrackWarrantyInfo" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0" Selected="True">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblWarrantyWhoToNotify" runat="server" />
<asp:CheckBoxList ID="chkWarrantyWhoToNotify" runat="server"><asp:ListItem Value="0">0</asp:ListItem><asp:ListItem Value="1">1</asp:ListItem></asp:CheckBoxList>
<asp:Label ID="lblOtherWarrantyEmailRecips" runat="server" />
<asp:TextBox ID="txtOtherWarrantyEmailRecips" runat="server" />
<asp:Label ID="lblDefaultWarrantyInterval" runat="server" />
<asp:TextBox ID="txtDefaultWarrantyInterval" runat="server" />
<asp:Label ID="lblWarrantyExpirationThreshold" runat="server" />
<asp:TextBox ID="txtWarrantyExpirationThreshold" runat="server" />
<telerik:RadTreeView ID="uxTreeView_CustomNotifications" runat="server"><Nodes><telerik:RadTreeNode Text="Events" Expanded="true"><Nodes>
<telerik:RadTreeNode Text="Maintenance Expiration Reminder" Value="1"><Nodes><telerik:RadTreeNode Text="Owner" Value="1"><NodeTemplate><telerik:RadComboBox ID="uxDropDownList_CustomNotifications" runat="server" DataSourceID="uxObjectDataSource_CustomNotifications" DataTextField="Subject" DataValueField="Identifier" AppendDataBoundItems="true"><Items><telerik:RadComboBoxItem Text="None" Value="0" Selected="true" /></Items></telerik:RadComboBox></NodeTemplate></telerik:RadTreeNode><telerik:RadTreeNode Text="Other" Value="2"><NodeTemplate><telerik:RadComboBox ID="uxDropDownList_CustomNotifications" runat="server" DataSourceID="uxObjectDataSource_CustomNotifications" DataTextField="Subject" DataValueField="Identifier" AppendDataBoundItems="true"><Items><telerik:RadComboBoxItem Text="None" Value="0" Selected="true" /></Items></telerik:RadComboBox></NodeTemplate></telerik:RadTreeNode></Nodes></telerik:RadTreeNode>
<telerik:RadTreeNode Text="Warranty Expiration Reminder" Value="2"><Nodes><telerik:RadTreeNode Text="Owner" Value="1"><NodeTemplate><telerik:RadComboBox ID="uxDropDownList_CustomNotifications" runat="server" DataSourceID="uxObjectDataSource_CustomNotifications" DataTextField="Subject" DataValueField="Identifier" AppendDataBoundItems="true"><Items><telerik:RadComboBoxItem Text="None" Value="0" Selected="true" /></Items></telerik:RadComboBox></NodeTemplate></telerik:RadTreeNode><telerik:RadTreeNode Text="Other" Value="2"><NodeTemplate><telerik:RadComboBox ID="uxDropDownList_CustomNotifications" runat="server" DataSourceID="uxObjectDataSource_CustomNotifications" DataTextField="Subject" DataValueField="Identifier" AppendDataBoundItems="true"><Items><telerik:RadComboBoxItem Text="None" Value="0" Selected="true" /></Items></telerik:RadComboBox></NodeTemplate></telerik:RadTreeNode></Nodes></telerik:RadTreeNode>
<telerik:RadTreeNode Text="Low Unit Count Notification" Value="4"><Nodes><telerik:RadTreeNode Text="Owner" Value="1"><NodeTemplate><telerik:RadComboBox ID="uxDropDownList_CustomNotifications" runat="server" DataSourceID="uxObjectDataSource_CustomNotifications" DataTextField="Subject" DataValueField="Identifier" AppendDataBoundItems="true"><Items><telerik:RadComboBoxItem Text="None" Value="0" Selected="true" /></Items></telerik:RadComboBox></NodeTemplate></telerik:RadTreeNode><telerik:RadTreeNode Text="Other" Value="2"><NodeTemplate><telerik:RadComboBox ID="uxDropDownList_CustomNotifications" runat="server" DataSourceID="uxObjectDataSource_CustomNotifications" DataTextField="Subject" DataValueField="Identifier" AppendDataBoundItems="true"><Items><telerik:RadComboBoxItem Text="None" Value="0" Selected="true" /></Items></telerik:RadComboBox></NodeTemplate></telerik:RadTreeNode></Nodes></telerik:RadTreeNode>
</Nodes></telerik:RadTreeNode></Nodes></telerik:RadTreeView>
<asp:ObjectDataSource ID="uxObjectDataSource_CustomNotifications" TypeName="Fenvolia.Desktop.TabbedPages.Configuration.AssetManagement.Types" SelectMethod="uxObjectDataSource_CustomNotifications_Select" runat="server" />
<asp:Button ID="uxButton_Submit" runat="server" OnClick="uxButton_Submit_Click" Text="Submit" />
<div id="idDeleteButton" runat="server"></div>
<asp:Button ID="uxButton_Delete" runat="server" Text="Delete" OnClick="uxButton_Delete_Click" />
<input type="hidden" id="txtID" runat="server" />
<input type="hidden" id="txtCustFieldCollID" runat="server" value="0" />
</asp:Content>
