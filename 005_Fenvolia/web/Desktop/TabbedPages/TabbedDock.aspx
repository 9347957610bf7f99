<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.TabbedPages.TabbedDock" MasterPageFile="~/Desktop/Dock.Master" Title="Tabbed Dock" %>
<%@ Register Src="~/Desktop/UserControls/QueryEngine/QueryPicker.ascx" TagPrefix="uc" TagName="QueryPicker" %>
<%@ Register Src="~/Desktop/UserControls/QueryEngine/Viewer.ascx" TagPrefix="uc" TagName="Viewer" %>
<%@ Register Src="~/Common/userControls/GroupSelect.ascx" TagPrefix="uc" TagName="GroupSelect" %>
<%@ Register Src="~/Common/userControls/RepSelect.ascx" TagPrefix="uc" TagName="RepSelect" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Src="~/Desktop/UserControls/Alerts/AlertViewer.ascx" TagPrefix="uc" TagName="AlertViewer" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_QueryOptions" runat="server"><ContentTemplate>
<asp:Panel ID="uxPanel_QueryOptions" runat="server">
<uc:QueryPicker ID="uxQueryPicker" runat="server" OnSelectedValueChanged="uxQueryPicker_SelectedValueChanged" />
<div id="uxDiv_MakeDefault" runat="server">
<asp:ImageButton ID="uxImageButton_MakeDefault" runat="server" AlternateText="Make Default" OnClick="uxImageButton_MakeDefault_Click" /></div>
<div id="uxDiv_AddToFavorites" runat="server">
<asp:ImageButton ID="uxImageButton_AddToFavorites" runat="server" AlternateText="Add to Favorites" OnClick="uxImageButton_AddToFavorites_Click" /></div>
<div id="uxDiv_RemoveFromFavorites" runat="server">
<asp:ImageButton ID="uxImageButton_RemoveFromFavorites" runat="server" AlternateText="Remove from Favorites" OnClick="uxImageButton_RemoveFromFavorites_Click" /></div>
<telerik:RadMenu ID="uxRadMenu_NewChart" runat="server"><Items><telerik:RadMenuItem Text="Charts" PostBack="false" /><telerik:RadMenuItem Text="New Chart" NavigateUrl="javascript:void(window.open(cSupportRoot + 'Desktop/TabbedPages/QueryEngine/ChartDesigner.aspx?QueryId=' + document.querySelector('[id$=uxHiddenField_SelectedViewId]').value));" /></Items></telerik:RadMenu>
<asp:ImageButton ID="uxImageButton_MinimizeView" runat="server" AlternateText="Minimize View" OnClick="uxImageButton_MinimizeView_Click" />
<asp:UpdatePanel ID="uxUpdatePanel_Search" runat="server" UpdateMode="Conditional"><ContentTemplate>
<asp:TextBox ID="uxTextBox_Search" runat="server" Text="Search" onfocus="this.select();" onkeypress="return searchViewKeyPress(this, event);" />
<asp:HiddenField ID="uxHiddenField_Search" runat="server" OnValueChanged="uxHiddenField_Search_ValueChanged" />
<telerik:RadMenu ID="uxrm_SearchMenu" runat="server"><Items><telerik:RadMenuItem Text="Advanced Search" NavigateUrl="javascript:void(openSearchView());" /></Items></telerik:RadMenu>
</ContentTemplate></asp:UpdatePanel></asp:Panel>
<asp:HiddenField ID="uxHiddenField_SelectedViewId" runat="server" />
<asp:HiddenField ID="uxHiddenField_SearchWithinResults" runat="server" />
<asp:HiddenField ID="uxHiddenField_EnableSearchWithinResults" runat="server" />
<asp:HiddenField ID="uxHiddenField_AdvancedSearchFilter" runat="server" OnValueChanged="uxHiddenField_AdvancedSearchFilter_ValueChanged" />
</ContentTemplate></asp:UpdatePanel>

<asp:HiddenField ID="uxHiddenField_AddDock" runat="server" OnValueChanged="uxHiddenField_AddDock_ValueChanged" />
<div id="centercontents" runat="server"></div>
<div id="uxDiv_NotificationBar" runat="server"></div>
<div id="uxDiv_AlertBar" runat="server">
<uc:AlertViewer ID="uxAlertViewer" runat="server" OnAlertsCountChanged="uxAlertViewer_AlertsCountChanged" /></div>
<asp:UpdatePanel ID="uxup_Components" runat="server" UpdateMode="Conditional"><ContentTemplate>
<telerik:RadDockLayout ID="RadDockLayout1" runat="server" OnLoadDockLayout="RadDockLayout1_LoadDockLayout" OnSaveDockLayout="RadDockLayout1_SaveDockLayout">
<telerik:RadDockZone ID="RadDockZone1" runat="server" />
</telerik:RadDockLayout>
</ContentTemplate></asp:UpdatePanel>
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="uxPanel_AvailabilityOptions" runat="server" Visible="false">
<asp:Label ID="uxLabel_Name" runat="server" Text="Name:" />
<asp:TextBox ID="uxTextBox_Name" runat="server" />
<asp:Label ID="uxLabel_Availability" runat="server" Text="Availability:" />
<asp:DropDownList ID="uxDropDownList_Availability" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxDropDownList_Availability_SelectedIndexChanged"><asp:ListItem Value="0">Only me</asp:ListItem><asp:ListItem Value="1">My team</asp:ListItem></asp:DropDownList>
<asp:Panel ID="uxPanel_Availability" runat="server" Visible="false">
<asp:Panel ID="uxPanel_Options" runat="server">
<asp:LinkButton ID="uxLinkButton_AddRestriction" runat="server" OnClick="uxLinkButton_AddRestriction_Click" Text="Add Restriction" />
<asp:LinkButton ID="uxLinkButton_RemoveRestriction" runat="server" OnClick="uxLinkButton_RemoveRestriction_Click" Text="Remove Restriction" />
</asp:Panel>
<iframe id="uxDiv_GridFrame" runat="server" frameborder="0"></iframe>
<fw:FenvoliaGridView ID="uxGridView_Restrictions" DataSourceID="uxObjectDataSource_Restrictions" DataKeyNames="IdentifierAndType" RowSelectorDataKeyName="IdentifierAndType" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true" runat="server">
<Columns>
<asp:BoundField DataField="DisplayName" HeaderText="Name" SortExpression="DisplayName" />
<asp:BoundField DataField="RestrictorType" HeaderText="Type" SortExpression="RestrictorType" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_Restrictions" TypeName="Fenvolia.cSupport.Web.Desktop.TabbedPages.TabbedDock" SelectMethod="Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_Restrictions_Selecting" />
</asp:Panel>
</asp:Panel>
<asp:Panel ID="uxPanel_Buttons" runat="server" Visible="false">
<asp:Button ID="uxButton_Finish" runat="server" OnClick="uxButton_Finish_Click" Text="Finish" />
<asp:Button ID="uxButton_Cancel" runat="server" OnClick="uxButton_Cancel_Click" Text="Cancel" />
</asp:Panel>
<asp:Panel ID="uxPanel_AddRepsOrGroups" runat="server" Visible="false">
<asp:RadioButtonList ID="uxRadioButtonList_RepOrGroup" runat="server" AutoPostBack="true" RepeatDirection="Horizontal" OnSelectedIndexChanged="uxRadioButtonList_RepOrGroup_SelectedIndexChanged"><asp:ListItem Value="0" Selected="True">Groups</asp:ListItem><asp:ListItem Value="1">Support Representatives</asp:ListItem></asp:RadioButtonList>
<asp:Panel ID="uxPanel_Groups" runat="server"><uc:GroupSelect ID="uxGroupSelect" runat="server" MultipleSelect="true" /></asp:Panel>
<asp:Panel ID="uxPanel_Reps" runat="server" Visible="false"><uc:RepSelect ID="uxRepSelect" runat="server" MultipleSelect="true" SearchSettingsCookieName="RepSearchSettings" /></asp:Panel>
<asp:Button ID="uxButton_AddRestriction" runat="server" OnClick="uxButton_AddRestriction_Click" Text="Add Restriction" />
<asp:Button ID="uxButton_CancelAdd" runat="server" OnClick="uxButton_CancelAdd_Click" Text="Cancel Add" />
</asp:Panel>
<asp:Button ID="uxButton_ShowAvailability" runat="server" Text="Show Availability" OnClick="uxButton_ShowAvailability_OnClick" style="display:none" />
<asp:HiddenField ID="uxHiddenField_MaximizeView" runat="server" OnValueChanged="uxHiddenField_MaximizeView_ValueChanged" />
<asp:Panel ID="uxPanel_View" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_Viewer" runat="server" UpdateMode="Conditional"><ContentTemplate>
<uc:Viewer ID="uxQueryEngine_Viewer" runat="server" />
</ContentTemplate></asp:UpdatePanel></asp:Panel>
</asp:Content>
