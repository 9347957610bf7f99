<%@ Control Language="C#" Inherits="Fenvolia.Desktop.UserControls.Configuration.CustomerManagement.EudPortalComponentControl" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/ToggleButton.ascx" TagPrefix="uc" TagName="ToggleButton" %>
<div id="uxDivNonSpacerFields" runat="server">
<asp:Label ID="uxLabelComponentTitle" runat="server" Text="Component Title:" />
<asp:TextBox ID="uxTextBoxComponentTitle" runat="server" />
<div id="uxDivURLViewer" runat="server">
<asp:Label ID="Label6" runat="server" Text="URL:" />
<asp:TextBox ID="uxTextBoxURL" runat="server" />
</div>
<div id="uxDivDetailPageTitle" runat="server">
<asp:Label ID="uxLabelComponentDetailPageTitle" runat="server" Text="Component Detail Page Title:" />
<asp:TextBox ID="uxTextBoxComponentDetailPageTitle" runat="server" />
</div>
<div id="uxDivKnowledgeSearchBar" runat="server">
<asp:Label ID="uxLabelFeedbackEnabled" runat="server" Text="Feedback Enabled:" />
<uc:ToggleButton ID="uxToggleButtonNavigatorItemFeedbackEnabled" runat="server" />
<asp:Label ID="uxLabelFeedbackCommentsVisible" runat="server" Text="Feedback Comments Visible:" />
<uc:ToggleButton ID="uxToggleButtonNavigatorItemFeedbackCommentsVisible" runat="server" />
</div>
<div id="uxDivUsefulnessEnable" runat="server">
<asp:Label ID="Label3" runat="server" Text="Usefulness Visible:" />
<uc:ToggleButton ID="uxToggleButtonNavigatorItemUsefulnessVisible" runat="server" />
</div>
<div id="uxDivFaqTopicLabel" runat="server">
<asp:Label ID="uxLabelFaqTopicsLabel" runat="server" Text="FAQ Topics Label:" />
<asp:TextBox ID="uxTextBoxHomePageFaqsTopicsLabel" runat="server" />
</div>
<div id="uxDivWorkItemType" runat="server">
<asp:Label ID="Label5" runat="server" Text="Work Item Type:" />
<asp:DropDownList ID="uxDropDownListWorkItemType" runat="server"><asp:ListItem Value="3">Incidents</asp:ListItem></asp:DropDownList>
</div>
</div>
<asp:Label ID="Label2" runat="server" Text="Component Width:" />
<asp:DropDownList ID="uxDropDownListComponentWidth" runat="server" OnSelectedIndexChanged="uxDropDownListComponentWidth_SelectedIndexChanged" />
