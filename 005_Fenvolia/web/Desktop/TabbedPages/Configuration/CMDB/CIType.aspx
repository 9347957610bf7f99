<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.CMDB.CIType" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="CIType" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/ToggleButton.ascx" TagPrefix="uc" TagName="ToggleButton" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<fw:FenvoliaDialog ID="uxFenvoliaDialog_AddRelationships" runat="server" TitleText="Add Relationships" OnDialogOpen="function () { $(this).parent().appendTo($('form:first')); }">
<asp:UpdatePanel ID="uxUpdatePanel_AddRelationships" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<fw:FenvoliaGridView ID="uxGridView_AllRelationships" DataSourceID="uxObjectDataSource_AllRelationships" runat="server" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:BoundField DataField="Label" HeaderText="Relationship" SortExpression="Label" />
<asp:BoundField DataField="OppositeLabel" HeaderText="Opposite Relationship" SortExpression="OppositeLabel" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_AllRelationships" TypeName="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.CMDB.CIType" SelectMethod="uxObjectDataSource_AllRelationships_Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_AllRelationships_Selecting" />
<asp:Button ID="uxButton_AddRelationship" runat="server" OnClick="uxButton_AddRelationship_Click" Text="Add Relationship" />
<asp:Button ID="uxButton_CancelAddRelationship" runat="server" OnClick="uxButton_CancelAddRelationship_Click" Text="Cancel Add Relationship" />
</fw:FenvoliaDialog>
<fw:FenvoliaDialog ID="uxFenvoliaDialog_AddStatuses" runat="server" TitleText="Add Statuses" OnDialogOpen="function () { $(this).parent().appendTo($('form:first')); }">
<asp:UpdatePanel ID="uxUpdatePanel_AddStatuses" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<fw:FenvoliaGridView ID="uxGridView_AllStatuses" DataSourceID="uxObjectDataSource_AllStatuses" runat="server" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:BoundField DataField="Label" HeaderText="Status" SortExpression="Label" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_AllStatuses" TypeName="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.CMDB.CIType" SelectMethod="uxObjectDataSource_AllStatuses_Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_AllStatuses_Selecting" />
<asp:Button ID="uxButton_AddStatus" runat="server" OnClick="uxButton_AddStatus_Click" Text="Add Status" />
<asp:Button ID="uxButton_CancelAddStatus" runat="server" OnClick="uxButton_CancelAddStatus_Click" Text="Cancel Add Status" />
</fw:FenvoliaDialog>
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage1" SelectedIndex="0"><Tabs><telerik:RadTab Text="Basics" PageViewID="uxPageViewBasics" /><telerik:RadTab Text="Notifications" PageViewID="uxPageViewNotifications" /><telerik:RadTab Text="Maintenance" PageViewID="uxPageViewMaintenance" /><telerik:RadTab Text="Relationships" PageViewID="uxPageViewRelationships" /><telerik:RadTab Text="Statuses" PageViewID="uxPageViewStatuses" /><telerik:RadTab Text="Custom Notifications" PageViewID="uxPageViewCustomNotifications" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage1" runat="server">
<telerik:RadPageView ID="uxPageViewBasics" runat="server">
<asp:Label ID="uxLabel_Name" runat="server" Text="Name:" />
<asp:TextBox ID="uxTextBox_Name" runat="server" />
<asp:Label ID="uxLabel_RequireWorkHistory" runat="server" Text="Require Work History:" />
<uc:ToggleButton ID="uxToggleButton_RequireWorkHistory" runat="server" />
<asp:UpdatePanel ID="uxUpdatePanel_Image" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="uxLabel_DefaultImage" runat="server" Text="Default Image:" />
<asp:Image ID="uxImageIcon" runat="server" />
<telerik:RadComboBox ID="uxRadComboBox_Icon" runat="server"><ItemTemplate><%# HttpUtility.HtmlEncode(Container.Text) %> <asp:ImageButton ID="uxImageButton_DeleteImage" runat="server" AlternateText="Delete" CommandArgument='<%# Container.Value %>' OnCommand="uxImageButton_DeleteImage_OnCommand" style='<%# "display:" + Container.Attributes["DisplayValue"] %>' /></ItemTemplate></telerik:RadComboBox>
<asp:LinkButton ID="uxLinkButton_AddIcon" runat="server" Text="Add Icon" />
<asp:Panel ID="uxPanel_OptionalFields" runat="server">
<asp:CheckBoxList ID="uxCheckBoxList_OptionalFields" runat="server"><asp:ListItem Value="1" Text="Critical Hours of Operation" /><asp:ListItem Value="2" Text="Primary Owner" /><asp:ListItem Value="4" Text="Location" /><asp:ListItem Value="8" Text="Warranty" /><asp:ListItem Value="16" Text="Maintenance" /><asp:ListItem Value="32" Text="Vendor" /><asp:ListItem Value="64" Text="Status" /><asp:ListItem Value="128" Text="Comments" /><asp:ListItem Value="256" Text="Lease" /></asp:CheckBoxList>
</asp:Panel>
<asp:UpdatePanel ID="uxUpdatePanel_DefaultStatus" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="uxLabel_DefaultStatus" runat="server" Text="Default Status:" />
<asp:DropDownList ID="uxDropDownList_DefaultStatus" runat="server" />
<asp:Panel ID="uxPanel_AssociatedItemOptions" runat="server">
<asp:Label ID="uxLabel_UseAssociatedItem" runat="server" Text="Use Associated Item:" />
<uc:ToggleButton ID="uxToggleButton_UseAssociatedItem" runat="server" />
<asp:Label ID="uxLabel_RequireAssociatedItem" runat="server" Text="Require Associated Item:" />
<uc:ToggleButton ID="uxToggleButton_RequireAssociatedItem" runat="server" />
<asp:Label ID="uxLabel_AssociatedItemTypes" runat="server" Text="Associated Item Types:" />
<asp:CheckBoxList ID="uxCheckBoxList_AssociatedItemOptions" runat="server"><asp:ListItem Value="1" Text="Asset" /><asp:ListItem Value="2" Text="Company" /><asp:ListItem Value="4" Text="Customer" /><asp:ListItem Value="8" Text="Support Representative" /><asp:ListItem Value="16" Text="Customer Group" /><asp:ListItem Value="32" Text="Support Representative Group" /></asp:CheckBoxList>
</asp:Panel>
<asp:Label ID="uxLabel_CustomFields" runat="server" Text="Custom Fields:" />
<iframe id="uxIFrame_CustomFields" runat="server" frameborder="0"></iframe>
</telerik:RadPageView>
<telerik:RadPageView ID="uxPageViewNotifications" runat="server">
<asp:UpdatePanel ID="UpdatePanel_Notifications" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:LinkButton ID="uxLinkButton_ViewSingle" runat="server" OnClick="uxLinkButton_ViewSingle_Click" Text="View Single" />
<asp:LinkButton ID="uxLinkButton_ViewAll" runat="server" OnClick="uxLinkButton_ViewAll_Click" Text="View All" />
<asp:LinkButton ID="uxLinkButton_ViewSummary" runat="server" OnClick="uxLinkButton_ViewSummary_Click" Text="View Summary" />
<asp:Panel ID="uxPanel_ViewSingle" runat="server">
<asp:Label ID="Label7" runat="server" Text="Events:" />
<asp:DropDownList ID="uxDropDownList_Events" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxDropDownList_Events_SelectedIndexChanged"><asp:ListItem Text="Creation" /><asp:ListItem Text="Status Changed" /><asp:ListItem Text="Work History Added" /></asp:DropDownList>
<asp:CheckBoxList ID="uxCheckBoxList_Creation" runat="server"><asp:ListItem Value="1" Text="Owner" /><asp:ListItem Value="2" Text="Others to Notify" /><asp:ListItem Value="4" Text="Vendor" /></asp:CheckBoxList>
<asp:CheckBoxList ID="uxCheckBoxList_AddWorkHistory" runat="server" Visible="false"><asp:ListItem Value="1" Text="Owner" /><asp:ListItem Value="2" Text="Others to Notify" /><asp:ListItem Value="4" Text="Vendor" /></asp:CheckBoxList>
<asp:CheckBoxList ID="uxCheckBoxList_StatusChanged" runat="server" Visible="false"><asp:ListItem Value="1" Text="Owner" /><asp:ListItem Value="2" Text="Others to Notify" /><asp:ListItem Value="4" Text="Vendor" /></asp:CheckBoxList>
</asp:Panel>
<asp:Panel ID="uxPanel_ViewAll" runat="server" Visible="false">
<asp:Label ID="Label8" runat="server" Text="Creation:" />
<asp:CheckBoxList ID="uxCheckBoxList_Creation1" runat="server"><asp:ListItem Value="1" Text="Owner" /><asp:ListItem Value="2" Text="Others to Notify" /><asp:ListItem Value="4" Text="Vendor" /></asp:CheckBoxList>
<asp:Label ID="Label10" runat="server" Text="Status Changed:" />
<asp:CheckBoxList ID="uxCheckBoxList_StatusChanged1" runat="server"><asp:ListItem Value="1" Text="Owner" /><asp:ListItem Value="2" Text="Others to Notify" /><asp:ListItem Value="4" Text="Vendor" /></asp:CheckBoxList>
<asp:Label ID="Label9" runat="server" Text="Work History Added:" />
<asp:CheckBoxList ID="uxCheckBoxList_AddWorkHistory1" runat="server"><asp:ListItem Value="1" Text="Owner" /><asp:ListItem Value="2" Text="Others to Notify" /><asp:ListItem Value="4" Text="Vendor" /></asp:CheckBoxList>
</asp:Panel>
<asp:Panel ID="uxPanel_SelectionSummary" runat="server" Visible="false">
<asp:Label ID="uxLabel_CreationSummary" runat="server" Text="Creation:" />
<asp:Label ID="uxLabel_CreationSelectionSummary" runat="server" />
<asp:Label ID="uxLabel_StatusChangedSummary" runat="server" Text="Status Changed:" />
<asp:Label ID="uxLabel_StatusChangedSelectionSummary" runat="server" />
<asp:Label ID="uxLabel_AddWorkHistorySummary" runat="server" Text="Work History Added:" />
<asp:Label ID="uxLabel_AddWorkHistorySelectionSummary" runat="server" />
</asp:Panel>
</telerik:RadPageView>
<telerik:RadPageView ID="uxPageViewMaintenance" runat="server">
<asp:Label ID="uxLabel_TrackMaintInfo" runat="server" Text="Track Maintenance Info:" />
<uc:ToggleButton ID="uxToggleButton_TrackMaintInfo" runat="server" />
<asp:Label ID="uxLabel_MaintWhoToNotify" runat="server" Text="Maintenance Who To Notify:" />
<asp:CheckBoxList ID="uxCheckBoxList_MaintWhoToNotify" runat="server"><asp:ListItem Value="1" Text="Owner" /><asp:ListItem Value="2" Text="Other" /></asp:CheckBoxList>
<asp:Label ID="uxLabel_OtherMaintEmailRecips" runat="server" Text="Other Maintenance Email Recipients:" />
<asp:TextBox ID="uxTextBox_OtherMaintEmailRecips" runat="server" />
<asp:Label ID="uxLabel_DefaultMaintInterval" runat="server" Text="Default Maintenance Interval:" />
<asp:TextBox ID="uxTextBox_DefaultMaintInterval" runat="server" />
<asp:Label ID="uxLabel_MaintExpirationThreshold" runat="server" Text="Maintenance Expiration Threshold:" />
<asp:TextBox ID="uxTextBox_MaintExpirationThreshold" runat="server" />
<asp:Label ID="uxLabel_TrackWarrantyInfo" runat="server" Text="Track Warranty Info:" />
<uc:ToggleButton ID="uxToggleButton_TrackWarrantyInfo" runat="server" />
<asp:Label ID="uxLabel_WarrantyWhoToNotify" runat="server" Text="Warranty Who To Notify:" />
<asp:CheckBoxList ID="uxCheckBoxList_WarrantyWhoToNotify" runat="server"><asp:ListItem Value="1" Text="Owner" /><asp:ListItem Value="2" Text="Other" /></asp:CheckBoxList>
<asp:Label ID="uxLabel_OtherWarrantyEmailRecips" runat="server" Text="Other Warranty Email Recipients:" />
<asp:TextBox ID="uxTextBox_OtherWarrantyEmailRecips" runat="server" />
<asp:Label ID="uxLabel_DefaultWarrantyInterval" runat="server" Text="Default Warranty Interval:" />
<asp:TextBox ID="uxTextBox_DefaultWarrantyInterval" runat="server" />
<asp:Label ID="uxLabel_WarrantyExpirationThreshold" runat="server" Text="Warranty Expiration Threshold:" />
<asp:TextBox ID="uxTextBox_WarrantyExpirationThreshold" runat="server" />
<asp:Label ID="Label1" runat="server" Text="Track Lease Info:" />
<uc:ToggleButton ID="uxToggleButton_TrackLeaseInfo" runat="server" />
<asp:Label ID="Label2" runat="server" Text="Lease Who To Notify:" />
<asp:CheckBoxList ID="uxCheckBoxList_LeaseWhoToNotify" runat="server"><asp:ListItem Value="1" Text="Owner" /><asp:ListItem Value="2" Text="Other" /></asp:CheckBoxList>
<asp:Label ID="Label3" runat="server" Text="Other Lease Email Recipients:" />
<asp:TextBox ID="uxTextBox_OtherLeaseEmailRecips" runat="server" />
<asp:Label ID="Label4" runat="server" Text="Default Lease Interval:" />
<asp:TextBox ID="uxTextBox_DefaultLeaseInterval" runat="server" />
<asp:Label ID="Label5" runat="server" Text="Lease Expiration Threshold:" />
<asp:TextBox ID="uxTextBox_LeaseExpirationThreshold" runat="server" />
</telerik:RadPageView>
<telerik:RadPageView ID="uxPageViewRelationships" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_Relationships" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:LinkButton ID="uxLinkButton_AddRelationship" runat="server" Text="Add Relationship" />
<asp:LinkButton ID="uxLinkButton_RemoveRelationship" runat="server" OnClick="uxLinkButton_RemoveRelationship_Click" Text="Remove Relationship" />
<fw:FenvoliaGridView ID="uxGridView_Relationships" DataSourceID="uxObjectDataSource_Relationships" runat="server" DataKeyNames="Identifier,Position" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:BoundField DataField="Label" HeaderText="Relationship" SortExpression="Label" />
<asp:BoundField DataField="OppositeLabel" HeaderText="Opposite Relationship" SortExpression="OppositeLabel" />
<asp:TemplateField HeaderText="Position" SortExpression="Position"><ItemTemplate><asp:DropDownList ID="uxDropDownList_Position" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxDropDownList_Position_SelectedIndexChanged" DataSource='<%# System.Linq.Enumerable.Range(1, ((ICollection)uxObjectDataSource_Relationships.Select()).Count) %>' SelectedValue='<%# Eval("Position") %>' /></ItemTemplate></asp:TemplateField>
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_Relationships" TypeName="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.CMDB.CIType" SelectMethod="uxObjectDataSource_Relationships_Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_Relationships_Selecting" />
</telerik:RadPageView>
<telerik:RadPageView ID="uxPageViewStatuses" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_Statuses" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:LinkButton ID="uxLinkButton_AddStatus" runat="server" Text="Add Status" />
<asp:LinkButton ID="uxLinkButton_RemoveStatus" runat="server" OnClick="uxLinkButton_RemoveStatus_Click" Text="Remove Status" />
<fw:FenvoliaGridView ID="uxGridView_Statuses" DataSourceID="uxObjectDataSource_Statuses" runat="server" DataKeyNames="Identifier,Position" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:BoundField DataField="Label" HeaderText="Status" SortExpression="Label" />
<asp:TemplateField HeaderText="Position" SortExpression="Position"><ItemTemplate><asp:DropDownList ID="uxDropDownList_StatusPosition" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxDropDownList_StatusPosition_SelectedIndexChanged" DataSource='<%# System.Linq.Enumerable.Range(1, ((ICollection)uxObjectDataSource_Statuses.Select()).Count) %>' SelectedValue='<%# Eval("Position") %>' /></ItemTemplate></asp:TemplateField>
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_Statuses" TypeName="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.CMDB.CIType" SelectMethod="uxObjectDataSource_Statuses_Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_Statuses_Selecting" />
</telerik:RadPageView>
<telerik:RadPageView ID="uxPageViewCustomNotifications" runat="server">
<telerik:RadTreeView ID="uxTreeView_CustomNotifications" runat="server"><Nodes><telerik:RadTreeNode Text="Events" Expanded="true"><Nodes>
<telerik:RadTreeNode Text="Initial Save" Value="1"><Nodes><telerik:RadTreeNode Text="Owner" Value="1"><NodeTemplate><telerik:RadComboBox ID="uxDropDownList_CustomNotifications" runat="server" DataSourceID="uxObjectDataSource_CustomNotifications" DataTextField="Subject" DataValueField="Identifier" AppendDataBoundItems="true"><Items><telerik:RadComboBoxItem Text="None" Value="0" Selected="true" /></Items></telerik:RadComboBox></NodeTemplate></telerik:RadTreeNode><telerik:RadTreeNode Text="Others to Notify" Value="2"><NodeTemplate><telerik:RadComboBox ID="uxDropDownList_CustomNotifications" runat="server" DataSourceID="uxObjectDataSource_CustomNotifications" DataTextField="Subject" DataValueField="Identifier" AppendDataBoundItems="true"><Items><telerik:RadComboBoxItem Text="None" Value="0" Selected="true" /></Items></telerik:RadComboBox></NodeTemplate></telerik:RadTreeNode><telerik:RadTreeNode Text="Vendor" Value="4"><NodeTemplate><telerik:RadComboBox ID="uxDropDownList_CustomNotifications" runat="server" DataSourceID="uxObjectDataSource_CustomNotifications" DataTextField="Subject" DataValueField="Identifier" AppendDataBoundItems="true"><Items><telerik:RadComboBoxItem Text="None" Value="0" Selected="true" /></Items></telerik:RadComboBox></NodeTemplate></telerik:RadTreeNode></Nodes></telerik:RadTreeNode>
<telerik:RadTreeNode Text="Status Change" Value="4"><Nodes><telerik:RadTreeNode Text="Owner" Value="1"><NodeTemplate><telerik:RadComboBox ID="uxDropDownList_CustomNotifications" runat="server" DataSourceID="uxObjectDataSource_CustomNotifications" DataTextField="Subject" DataValueField="Identifier" AppendDataBoundItems="true"><Items><telerik:RadComboBoxItem Text="None" Value="0" Selected="true" /></Items></telerik:RadComboBox></NodeTemplate></telerik:RadTreeNode><telerik:RadTreeNode Text="Others to Notify" Value="2"><NodeTemplate><telerik:RadComboBox ID="uxDropDownList_CustomNotifications" runat="server" DataSourceID="uxObjectDataSource_CustomNotifications" DataTextField="Subject" DataValueField="Identifier" AppendDataBoundItems="true"><Items><telerik:RadComboBoxItem Text="None" Value="0" Selected="true" /></Items></telerik:RadComboBox></NodeTemplate></telerik:RadTreeNode><telerik:RadTreeNode Text="Vendor" Value="4"><NodeTemplate><telerik:RadComboBox ID="uxDropDownList_CustomNotifications" runat="server" DataSourceID="uxObjectDataSource_CustomNotifications" DataTextField="Subject" DataValueField="Identifier" AppendDataBoundItems="true"><Items><telerik:RadComboBoxItem Text="None" Value="0" Selected="true" /></Items></telerik:RadComboBox></NodeTemplate></telerik:RadTreeNode></Nodes></telerik:RadTreeNode>
<telerik:RadTreeNode Text="Work History Added" Value="2"><Nodes><telerik:RadTreeNode Text="Owner" Value="1"><NodeTemplate><telerik:RadComboBox ID="uxDropDownList_CustomNotifications" runat="server" DataSourceID="uxObjectDataSource_CustomNotifications" DataTextField="Subject" DataValueField="Identifier" AppendDataBoundItems="true"><Items><telerik:RadComboBoxItem Text="None" Value="0" Selected="true" /></Items></telerik:RadComboBox></NodeTemplate></telerik:RadTreeNode><telerik:RadTreeNode Text="Others to Notify" Value="2"><NodeTemplate><telerik:RadComboBox ID="uxDropDownList_CustomNotifications" runat="server" DataSourceID="uxObjectDataSource_CustomNotifications" DataTextField="Subject" DataValueField="Identifier" AppendDataBoundItems="true"><Items><telerik:RadComboBoxItem Text="None" Value="0" Selected="true" /></Items></telerik:RadComboBox></NodeTemplate></telerik:RadTreeNode><telerik:RadTreeNode Text="Vendor" Value="4"><NodeTemplate><telerik:RadComboBox ID="uxDropDownList_CustomNotifications" runat="server" DataSourceID="uxObjectDataSource_CustomNotifications" DataTextField="Subject" DataValueField="Identifier" AppendDataBoundItems="true"><Items><telerik:RadComboBoxItem Text="None" Value="0" Selected="true" /></Items></telerik:RadComboBox></NodeTemplate></telerik:RadTreeNode></Nodes></telerik:RadTreeNode>
<telerik:RadTreeNode Text="Maintenance Expiration Reminder" Value="8"><Nodes><telerik:RadTreeNode Text="Owner" Value="1"><NodeTemplate><telerik:RadComboBox ID="uxDropDownList_CustomNotifications" runat="server" DataSourceID="uxObjectDataSource_CustomNotifications" DataTextField="Subject" DataValueField="Identifier" AppendDataBoundItems="true"><Items><telerik:RadComboBoxItem Text="None" Value="0" Selected="true" /></Items></telerik:RadComboBox></NodeTemplate></telerik:RadTreeNode><telerik:RadTreeNode Text="Other" Value="2"><NodeTemplate><telerik:RadComboBox ID="uxDropDownList_CustomNotifications" runat="server" DataSourceID="uxObjectDataSource_CustomNotifications" DataTextField="Subject" DataValueField="Identifier" AppendDataBoundItems="true"><Items><telerik:RadComboBoxItem Text="None" Value="0" Selected="true" /></Items></telerik:RadComboBox></NodeTemplate></telerik:RadTreeNode></Nodes></telerik:RadTreeNode>
<telerik:RadTreeNode Text="Warranty Expiration Reminder" Value="16"><Nodes><telerik:RadTreeNode Text="Owner" Value="1"><NodeTemplate><telerik:RadComboBox ID="uxDropDownList_CustomNotifications" runat="server" DataSourceID="uxObjectDataSource_CustomNotifications" DataTextField="Subject" DataValueField="Identifier" AppendDataBoundItems="true"><Items><telerik:RadComboBoxItem Text="None" Value="0" Selected="true" /></Items></telerik:RadComboBox></NodeTemplate></telerik:RadTreeNode><telerik:RadTreeNode Text="Other" Value="2"><NodeTemplate><telerik:RadComboBox ID="uxDropDownList_CustomNotifications" runat="server" DataSourceID="uxObjectDataSource_CustomNotifications" DataTextField="Subject" DataValueField="Identifier" AppendDataBoundItems="true"><Items><telerik:RadComboBoxItem Text="None" Value="0" Selected="true" /></Items></telerik:RadComboBox></NodeTemplate></telerik:RadTreeNode></Nodes></telerik:RadTreeNode>
<telerik:RadTreeNode Text="Lease Expiration Reminder" Value="32"><Nodes><telerik:RadTreeNode Text="Owner" Value="1"><NodeTemplate><telerik:RadComboBox ID="uxDropDownList_CustomNotifications" runat="server" DataSourceID="uxObjectDataSource_CustomNotifications" DataTextField="Subject" DataValueField="Identifier" AppendDataBoundItems="true"><Items><telerik:RadComboBoxItem Text="None" Value="0" Selected="true" /></Items></telerik:RadComboBox></NodeTemplate></telerik:RadTreeNode><telerik:RadTreeNode Text="Other" Value="2"><NodeTemplate><telerik:RadComboBox ID="uxDropDownList_CustomNotifications" runat="server" DataSourceID="uxObjectDataSource_CustomNotifications" DataTextField="Subject" DataValueField="Identifier" AppendDataBoundItems="true"><Items><telerik:RadComboBoxItem Text="None" Value="0" Selected="true" /></Items></telerik:RadComboBox></NodeTemplate></telerik:RadTreeNode></Nodes></telerik:RadTreeNode>
</Nodes></telerik:RadTreeNode></Nodes></telerik:RadTreeView>
<asp:ObjectDataSource ID="uxObjectDataSource_CustomNotifications" TypeName="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.CMDB.CIType" SelectMethod="uxObjectDataSource_CustomNotifications_Select" runat="server" />
</telerik:RadPageView>
</telerik:RadMultiPage>
<asp:HiddenField ID="uxHiddenField_CustomFieldCollectionId" runat="server" />
<asp:Button ID="uxButton_Save" runat="server" OnClick="uxButton_Save_Click" Text="Save" />
<asp:Button ID="uxButton_Cancel" runat="server" Text="Cancel" />
<fw:FenvoliaDialog ID="uxFenvoliaDialog_AddConfigurationItemTypeImage" runat="server" TitleText="Add Configuration Item Type Image" OnDialogOpen="function () { $(this).parent().appendTo($('form:first')); }">
<asp:Label ID="uxLabel_IconName" runat="server" Text="Icon Name:" />
<asp:TextBox ID="uxTextBox_IconName" runat="server" />
<asp:Label ID="uxLabel_IconFile" runat="server" Text="Icon File:" />
<asp:FileUpload ID="uxFileUpload_Icon" runat="server" />
<asp:Button ID="uxButton_SaveIcon" runat="server" ValidationGroup="Icon" OnClick="uxButton_SaveIcon_Click" Text="Save Icon" />
<asp:Button ID="uxButton_CancelIcon" runat="server" Text="Cancel Icon" />
<asp:ValidationSummary ID="uxValidation_Summary" runat="server" />
<asp:RegularExpressionValidator ID="uxValidator_FileTypes" runat="server" ControlToValidate="uxFileUpload_Icon" ValidationGroup="Icon" ValidationExpression=".+\.([Gg][Ii][Ff]|[Xx][Bb][Mm]|[Xx][Pp][Mm]|[Pp][Nn][Gg]|[Ii][Ee][Ff]|[Jj][Pp][Ee]?[Gg]|[Jj][Pp][Ee]|[Tt][Ii][Ff][Ff]?|[Rr][Gg][Bb]|[Gg]3[Ff]|[Xx][Ww][Dd]|[Pp][Ii][Cc][Tt]|[Pp][PpGgBbNn][Mm]|[Bb][Mm][Pp]|[Rr][Aa][Ss]|[Pp][Cc][Dd]|[Cc][Gg][Mm]|[Mm][Ii][Ll]|[Cc][Aa][Ll]|[Ff][Ii][Ff]|[Dd][Ss][Ff]|[Cc][Mm][Xx]|[Ww][Ii]|[Dd][Ww][Gg]|[Dd][Xx][Ff]|[Ss][Vv][Ff])" Display="Dynamic" ErrorMessage="*" />
<asp:RequiredFieldValidator ID="uxValidator_ImageName" runat="server" ControlToValidate="uxTextBox_IconName" ValidationGroup="Icon" Display="Dynamic" ErrorMessage="*" />
</fw:FenvoliaDialog>
</asp:Content>
