<%@ Control Language="C#" Inherits="Fenvolia.Desktop.UserControls.Configuration.CustomerManagement.EndUserDesktopDesign" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/ToggleButton.ascx" TagPrefix="uc" TagName="ToggleButton" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/CustomerManagement/EUDNavigatorTreeView.ascx" TagPrefix="uc" TagName="EUDNavigatorTreeView" %>
<%@ Register Src="~/Common/userControls/ExpandField.ascx" TagPrefix="uc" TagName="ExpandField" %>
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage" SelectedIndex="0"><Tabs><telerik:RadTab Text="Home Page" PageViewID="uxPageViewHomePage" /><telerik:RadTab Text="Navigation" PageViewID="uxPageViewNavigation" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server"><telerik:RadPageView ID="uxPageViewHomePage" runat="server">
<asp:UpdateProgress ID="UpdateProgress1" runat="server"><ProgressTemplate>Working...</ProgressTemplate></asp:UpdateProgress>
<asp:UpdatePanel ID="uxUpdatePanelHomePage" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="lblHomePageTitle" runat="server" Text="Home Page Title:" />
<asp:TextBox ID="txtHomePageTitle" runat="server" />
<asp:Label ID="uxLabelThemeName" runat="server" Text="Theme Name:" />
<asp:DropDownList ID="uxDropDownListThemeName" runat="server"><asp:ListItem Value="Classic">Classic</asp:ListItem></asp:DropDownList>
<asp:LinkButton ID="uxLinkButton_ThemeBuilder" runat="server" Text="Theme Builder" />
<asp:Button ID="uxButton_UpdateThemes" runat="server" OnClick="uxButton_UpdateThemes_Click" Text="Update Themes" />
<telerik:RadWindow ID="uxRadWindow_ThemeBuilder" runat="server" />
<asp:Label ID="lblHomePageContent" runat="server" Text="Home Page Content:" />
<asp:TextBox ID="txtHomePageContent" runat="server" />
<asp:Label ID="uxLabelNavigationLayout" runat="server" Text="Navigation Layout:" />
<asp:RadioButtonList ID="uxRadioButtonListNavigationLayout" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxRadioButtonListNavigationLayout_SelectedIndexChanged"><asp:ListItem Value="0" Selected="True">Left</asp:ListItem><asp:ListItem Value="1">Top</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabelEnableComponentReposition" runat="server" Text="Enable Component Reposition:" />
<uc:ToggleButton ID="uxToggleButtonEnableComponentReposition" runat="server" />
<asp:LinkButton ID="uxLinkButtonAddComponent" runat="server" Text="Add Component" />
<telerik:RadToolTip ID="uxRadToolTipAddComponent" runat="server" />
<asp:Panel ID="uxPanelComponentDetails" runat="server" />
<asp:Label ID="Label1" runat="server" Text="Component Details" />
<asp:Label ID="Label4" runat="server" Text="Home Page Components:" />
<asp:DropDownList ID="uxDropDownListHomePageComponents" runat="server" OnSelectedIndexChanged="uxDropDownListHomePageComponents_SelectedIndexChanged"><asp:ListItem Value="1">Headlines</asp:ListItem><asp:ListItem Value="2">Faqs</asp:ListItem><asp:ListItem Value="4">Knowledge Search</asp:ListItem><asp:ListItem Value="8">Work Item Viewer</asp:ListItem><asp:ListItem Value="16">URL Viewer</asp:ListItem><asp:ListItem Value="32">Spacer</asp:ListItem></asp:DropDownList>
<div id="uxDivNonSpacerFields" runat="server">
<asp:Label ID="uxLabelComponentTitle" runat="server" Text="Component Title:" />
<asp:TextBox ID="uxTextBoxComponentTitle" runat="server" />
<div id="uxDivDetailPageTitle" runat="server">
<asp:Label ID="uxLabelComponentDetailPageTitle" runat="server" Text="Component Detail Page Title:" />
<asp:TextBox ID="uxTextBoxComponentDetailPageTitle" runat="server" />
</div>
<div id="uxDivFaqTopicLabel" runat="server" style="display:none">
<asp:Label ID="uxLabelFaqTopicsLabel" runat="server" Text="FAQ Topics Label:" />
<asp:TextBox ID="uxTextBoxHomePageFaqsTopicsLabel" runat="server" />
</div>
<div id="uxDivURLViewer" runat="server" style="display:none">
<asp:Label ID="Label6" runat="server" Text="URL:" />
<asp:TextBox ID="uxTextBoxURL" runat="server" />
</div>
<div id="uxDivKnowledgeSearchBar" runat="server" style="display:none">
<asp:Label ID="uxLabelFeedbackEnabled" runat="server" Text="Feedback Enabled:" />
<uc:ToggleButton ID="uxToggleButtonNavigatorItemFeedbackEnabled" runat="server" />
<asp:Label ID="uxLabelFeedbackCommentsVisible" runat="server" Text="Feedback Comments Visible:" />
<uc:ToggleButton ID="uxToggleButtonNavigatorItemFeedbackCommentsVisible" runat="server" />
</div>
<div id="uxDivUsefulnessEnable" runat="server" style="display:none">
<asp:Label ID="Label3" runat="server" Text="Usefulness Visible:" />
<uc:ToggleButton ID="uxToggleButtonNavigatorItemUsefulnessVisible" runat="server" />
</div>
<div id="uxDivWorkItemType" runat="server" style="display:none">
<asp:Label ID="Label5" runat="server" Text="Work Item Type:" />
<asp:DropDownList ID="uxDropDownListWorkItemType" runat="server"><asp:ListItem Value="3">Incidents</asp:ListItem></asp:DropDownList>
</div>
</div>
<asp:Label ID="Label2" runat="server" Text="Component Width:" />
<asp:DropDownList ID="uxDropDownListComponentWidth" runat="server"><asp:ListItem Value="0">50%</asp:ListItem><asp:ListItem Value="1">100%</asp:ListItem></asp:DropDownList>
<asp:Button ID="uxButtonAddComponent" runat="server" Text="Add Component" OnClick="uxButtonAddComponent_OnClick" />
<div id="header" runat="server"></div>
<div id="uxDivTopLinks" runat="server"></div>
<div id="navigation_left" runat="server"></div>
<div id="main" runat="server">
<telerik:RadDockLayout ID="RadDockLayout1" runat="server" OnLoadDockLayout="RadDockLayout1_LoadDockLayout" OnSaveDockLayout="RadDockLayout1_SaveDockLayout"><telerik:RadDockZone ID="RadDockZone1" runat="server" /><asp:UpdatePanel ID="RadDockHiddenUpdatePanel" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel></telerik:RadDockLayout>
</div>
<asp:HiddenField ID="uxHiddenField_ReloadSettings" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewNavigation" runat="server">
<uc:EUDNavigatorTreeView ID="uxEUDNavigatorNewStyle" runat="server" />
</telerik:RadPageView></telerik:RadMultiPage>
<asp:UpdatePanel ID="uxUpdatePanel_Buttons" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Button ID="uxButtonSubmit" runat="server" Text="Submit" OnClick="Submit_OnClick" />
<input type="reset" id="uxButton_Cancel" runat="server" value="Cancel" />
<input type="hidden" id="txtID" runat="server" />
<input type="hidden" id="txtMainContentType" runat="server" />
<input type="hidden" id="txtMainContentPredefinedType" runat="server" />
<input type="hidden" id="txtMainContentURL" runat="server" />
<input type="hidden" id="txtMainContentDisplay" runat="server" />
<input type="hidden" id="uxContainingZoneID" runat="server" />
<asp:HiddenField ID="uxHiddenField_SelectedThemeName" runat="server" />
<asp:HiddenField ID="uxHiddenField_CloseWindow" runat="server" />
<uc:ExpandField ID="uxExpandField" runat="server" />
