<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.AssetManagement.Types" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Types" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage" SelectedIndex="0"><Tabs><telerik:RadTab Text="Basics" PageViewID="uxPageViewBasics" /><telerik:RadTab Text="Maintenance/Warranty" PageViewID="uxPageViewMaintWarranty" /><telerik:RadTab Text="Custom Notifications" PageViewID="uxPageViewCustomNotifications" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server" SelectedIndex="0"><telerik:RadPageView ID="uxPageViewBasics" runat="server">
<asp:Label ID="lblAssetName" runat="server" Text="Asset Type:" />
<asp:TextBox ID="txtAssetName" runat="server" />
<table><tr id="uxtr_Inventory" runat="server"><td>
<asp:Label ID="uxLabel_IsInventoryType" runat="server" Text="Is Inventory Type:" />
<asp:RadioButtonList ID="uxRadioButtonList_IsInventoryType" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0" Selected="True">No</asp:ListItem></asp:RadioButtonList>
</td></tr></table>
<table id="tableLowItemInfo" runat="server"><tr><td>
<asp:Label ID="lblLowItemWhoToNotify" runat="server" Text="Low Item Who To Notify:" />
<asp:CheckBoxList ID="chkLowItemWhoToNotify" runat="server"><asp:ListItem Value="0">Owner</asp:ListItem><asp:ListItem Value="1">Other</asp:ListItem></asp:CheckBoxList>
<asp:Label ID="lblOtherLowItemEmailRecips" runat="server" Text="Other Low Item Email Recipients:" />
<asp:TextBox ID="txtOtherLowItemEmailRecips" runat="server" />
<asp:Label ID="lblLowItemThreshold" runat="server" Text="Low Item Threshold:" />
<telerik:RadNumericTextBox ID="uxRadNumericTextBox_LowItemThreshold" runat="server" />
</td></tr></table>
<asp:Label ID="lblPCAsset" runat="server" Text="PC Asset:" />
<asp:RadioButtonList ID="rblPCAsset" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0" Selected="True">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblUserName" runat="server" Text="User Name:" />
<asp:TextBox ID="txtUserName" runat="server" />
<asp:Label ID="lblPassword" runat="server" Text="Password:" />
<asp:TextBox ID="txtPassword" runat="server" TextMode="Password" />
<div id="spnResetScanPassword" runat="server" style="display:none">
<asp:HyperLink ID="hlAssetScanPassword" runat="server" Text="Asset Scan Password" />
</div>
<asp:Label ID="lblCommunity" runat="server" Text="Community:" />
<asp:TextBox ID="txtCommunity" runat="server" />
<asp:Label ID="Label1" runat="server" Text="Optional Fields:" />
<asp:CheckBox ID="cbOwner" runat="server" Text="Owner" />
<asp:CheckBox ID="cbLocation" runat="server" Text="Location" />
<asp:CheckBox ID="cbModel" runat="server" Text="Model" />
<asp:CheckBox ID="cbManufacturer" runat="server" Text="Manufacturer" />
<asp:CheckBox ID="cbTagNumber" runat="server" Text="Tag Number" />
<asp:CheckBox ID="cbSerialNumber" runat="server" Text="Serial Number" />
<asp:CheckBox ID="cbPurchaseDate" runat="server" Text="Purchase Date" />
<asp:CheckBox ID="cbComments" runat="server" Text="Comments" />
<asp:Label ID="Label2" runat="server" Text="Custom Fields:" />
<iframe id="ifraAssetTypes" runat="server" frameborder="0" src="../../../../Configuration/options/resources/CustomFieldsIframe.aspx?ID=0"></iframe>
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewMaintWarranty" runat="server">
<asp:Label ID="lblTrackMaintInfo" runat="server" Text="Track Maintenance Info:" />
<asp:RadioButtonList ID="rbTrackMaintInfo" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0" Selected="True">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblMaintWhoToNotify" runat="server" Text="Maintenance Who To Notify:" />
<asp:CheckBoxList ID="chkMaintWhoToNotify" runat="server"><asp:ListItem Value="0">Owner</asp:ListItem><asp:ListItem Value="1">Other</asp:ListItem></asp:CheckBoxList>
<asp:Label ID="lblOtherMaintEmailRecips" runat="server" Text="Other Maintenance Email Recipients:" />
<asp:TextBox ID="txtOtherMaintEmailRecips" runat="server" />
<asp:Label ID="lblDefaultMaintInterval" runat="server" Text="Default Maintenance Interval:" />
<asp:TextBox ID="txtDefaultMaintInterval" runat="server" />
<asp:Label ID="lblMaintExpirationThreshold" runat="server" Text="Maintenance Expiration Threshold:" />
<asp:TextBox ID="txtMaintExpirationThreshold" runat="server" />
<asp:Label ID="lblTrackWarrantyInfo" runat="server" Text="Track Warranty Info:" />
<asp:RadioButtonList ID="rbTrackWarrantyInfo" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0" Selected="True">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblWarrantyWhoToNotify" runat="server" Text="Warranty Who To Notify:" />
<asp:CheckBoxList ID="chkWarrantyWhoToNotify" runat="server"><asp:ListItem Value="0">Owner</asp:ListItem><asp:ListItem Value="1">Other</asp:ListItem></asp:CheckBoxList>
<asp:Label ID="lblOtherWarrantyEmailRecips" runat="server" Text="Other Warranty Email Recipients:" />
<asp:TextBox ID="txtOtherWarrantyEmailRecips" runat="server" />
<asp:Label ID="lblDefaultWarrantyInterval" runat="server" Text="Default Warranty Interval:" />
<asp:TextBox ID="txtDefaultWarrantyInterval" runat="server" />
<asp:Label ID="lblWarrantyExpirationThreshold" runat="server" Text="Warranty Expiration Threshold:" />
<asp:TextBox ID="txtWarrantyExpirationThreshold" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewCustomNotifications" runat="server">
<telerik:RadTreeView ID="uxTreeView_CustomNotifications" runat="server"><Nodes><telerik:RadTreeNode Text="Events" Expanded="true"><Nodes>
<telerik:RadTreeNode Text="Maintenance Expiration Reminder" Value="1"><Nodes><telerik:RadTreeNode Text="Owner" Value="1"><NodeTemplate><telerik:RadComboBox ID="uxDropDownList_CustomNotifications" runat="server" DataSourceID="uxObjectDataSource_CustomNotifications" DataTextField="Subject" DataValueField="Identifier" AppendDataBoundItems="true"><Items><telerik:RadComboBoxItem Text="None" Value="0" Selected="true" /></Items></telerik:RadComboBox></NodeTemplate></telerik:RadTreeNode><telerik:RadTreeNode Text="Other" Value="2"><NodeTemplate><telerik:RadComboBox ID="uxDropDownList_CustomNotifications" runat="server" DataSourceID="uxObjectDataSource_CustomNotifications" DataTextField="Subject" DataValueField="Identifier" AppendDataBoundItems="true"><Items><telerik:RadComboBoxItem Text="None" Value="0" Selected="true" /></Items></telerik:RadComboBox></NodeTemplate></telerik:RadTreeNode></Nodes></telerik:RadTreeNode>
<telerik:RadTreeNode Text="Warranty Expiration Reminder" Value="2"><Nodes><telerik:RadTreeNode Text="Owner" Value="1"><NodeTemplate><telerik:RadComboBox ID="uxDropDownList_CustomNotifications" runat="server" DataSourceID="uxObjectDataSource_CustomNotifications" DataTextField="Subject" DataValueField="Identifier" AppendDataBoundItems="true"><Items><telerik:RadComboBoxItem Text="None" Value="0" Selected="true" /></Items></telerik:RadComboBox></NodeTemplate></telerik:RadTreeNode><telerik:RadTreeNode Text="Other" Value="2"><NodeTemplate><telerik:RadComboBox ID="uxDropDownList_CustomNotifications" runat="server" DataSourceID="uxObjectDataSource_CustomNotifications" DataTextField="Subject" DataValueField="Identifier" AppendDataBoundItems="true"><Items><telerik:RadComboBoxItem Text="None" Value="0" Selected="true" /></Items></telerik:RadComboBox></NodeTemplate></telerik:RadTreeNode></Nodes></telerik:RadTreeNode>
<telerik:RadTreeNode Text="Low Unit Count Notification" Value="4"><Nodes><telerik:RadTreeNode Text="Owner" Value="1"><NodeTemplate><telerik:RadComboBox ID="uxDropDownList_CustomNotifications" runat="server" DataSourceID="uxObjectDataSource_CustomNotifications" DataTextField="Subject" DataValueField="Identifier" AppendDataBoundItems="true"><Items><telerik:RadComboBoxItem Text="None" Value="0" Selected="true" /></Items></telerik:RadComboBox></NodeTemplate></telerik:RadTreeNode><telerik:RadTreeNode Text="Other" Value="2"><NodeTemplate><telerik:RadComboBox ID="uxDropDownList_CustomNotifications" runat="server" DataSourceID="uxObjectDataSource_CustomNotifications" DataTextField="Subject" DataValueField="Identifier" AppendDataBoundItems="true"><Items><telerik:RadComboBoxItem Text="None" Value="0" Selected="true" /></Items></telerik:RadComboBox></NodeTemplate></telerik:RadTreeNode></Nodes></telerik:RadTreeNode>
</Nodes></telerik:RadTreeNode></Nodes></telerik:RadTreeView>
<asp:ObjectDataSource ID="uxObjectDataSource_CustomNotifications" TypeName="Fenvolia.Desktop.TabbedPages.Configuration.AssetManagement.Types" SelectMethod="uxObjectDataSource_CustomNotifications_Select" runat="server" />
</telerik:RadPageView></telerik:RadMultiPage>
<asp:Button ID="uxButton_Submit" runat="server" OnClick="uxButton_Submit_Click" Text="Submit" />
<div id="idDeleteButton" runat="server" visible="false">
<asp:Button ID="uxButton_Delete" runat="server" Text="Delete" OnClick="uxButton_Delete_Click" />
</div>
<input type="hidden" id="txtID" runat="server" />
<input type="hidden" id="txtCustFieldCollID" runat="server" value="0" />
</asp:Content>
