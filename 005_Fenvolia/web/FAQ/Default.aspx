<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.FAQPages.FAQPage" %>
<%@ Register Src="~/Common/userControls/ExpandField.ascx" TagPrefix="uc" TagName="ExpandField" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Src="~/Common/userControls/HistoryViewer.ascx" TagPrefix="uc" TagName="HistoryViewer" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Src="~/Common/userControls/GroupSelect.ascx" TagPrefix="uc" TagName="GroupSelect" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>FAQPage</title>

</head>
<body>
<form id="frmFAQ" runat="server">
<asp:ScriptManager ID="ScriptManager" runat="server" EnablePartialRendering="true" />
<uc:ExpandField ID="uxExpandField" runat="server" />
<asp:UpdatePanel ID="updatePanel_MenuAndToolbar" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<cs:FenvoliaRadMenu ID="uxRadMenu" runat="server" />
<div id="uxToolbar_Save" runat="server" onclick="__doPostBack('uxButton_Save','');">Save...</div>
<div id="uxToolbar_SaveAndClose" runat="server" onclick="__doPostBack('uxButton_SaveAndClose','');">Save and Close Window...</div>
<div id="uxToolbar_Print" runat="server" onclick="WorkItem.doPrint('faq');">Print...</div>
<div id="uxToolbar_NewFAQ" runat="server" onclick="window.open('Default.aspx');">FAQ...</div>
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage" SelectedIndex="0"><Tabs><telerik:RadTab Text="Details" /><telerik:RadTab Text="History" /><telerik:RadTab Text="Group Access" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server" SelectedIndex="0"><telerik:RadPageView ID="uxPageView_Details" runat="server">
<asp:Label ID="lblTopic" runat="server" Text="Topic:" />
<asp:LinkButton ID="lblTopicManageTopics" runat="server" Text="Topic:" />
<asp:DropDownList ID="ddlTopic" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTopic_SelectedIndexChanged"><asp:ListItem Value="0">None</asp:ListItem></asp:DropDownList>
<asp:Label ID="lblPosition" runat="server" Text="Position:" />
<asp:DropDownList ID="ddlPosition" runat="server" />
<asp:Label ID="lblAvailableTo" runat="server" Text="Available To:" />
<asp:CheckBoxList ID="cbAvailableTo" runat="server"><asp:ListItem Value="0">Reps</asp:ListItem><asp:ListItem Value="1">Customers</asp:ListItem></asp:CheckBoxList>
<a id="linkQuestion" runat="server">Question:</a>
<img id="imgSpellCheck" runat="server" src="~/Common/image/spellcheck.png" alt="Spell Check" title="Spell Check" onclick="cSupport.spellCheck('uxRadSpell_Question');" />
<telerik:RadSpell ID="uxRadSpell_Question" runat="server" ControlToCheck="txtQuestion" ButtonType="None" />
<asp:TextBox ID="txtQuestion" runat="server" />
<a id="linkAnswer" runat="server">Answer:</a>
<img id="imgSpellCheck2" runat="server" src="~/Common/image/spellcheck.png" alt="Spell Check" title="Spell Check" onclick="cSupport.spellCheck('uxRadSpell_Answer');" />
<telerik:RadSpell ID="uxRadSpell_Answer" runat="server" ControlToCheck="txtAnswer" ButtonType="None" />
<asp:TextBox ID="txtAnswer" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_History" runat="server">
<asp:UpdatePanel ID="UpdatePanel_History" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<uc:HistoryViewer ID="uxHistoryViewer" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_GroupAccess" runat="server">
<asp:Panel ID="optionsPanel" runat="server">
<asp:Panel ID="uxPanel_Buttons" runat="server">
<asp:LinkButton ID="uxLinkButton_AddGroup" runat="server" OnClick="uxLinkButton_AddGroup_Click" Text="Add Group" />
<asp:LinkButton ID="uxLinkButton_RemoveGroup" runat="server" OnClick="uxLinkButton_RemoveGroup_Click" Text="Remove Group" />
</asp:Panel>
<asp:Panel ID="uxPanel_Add" runat="server" Visible="false">
<asp:Button ID="uxButton_AddGroup" runat="server" OnClick="uxButton_AddGroup_Click" Text="Add Group" />
<asp:Button ID="uxButton_CancelAdd" runat="server" OnClick="uxButton_CancelAdd_Click" Text="Cancel Add" />
</asp:Panel>
</asp:Panel>
<asp:Panel ID="uxAccessGroupsGrid" runat="server">
<div id="uxDiv_GridFrame" runat="server">
<fw:FenvoliaGridView ID="uxGridView_PermissionGroups" runat="server" DataSourceID="uxObjectDataSource_GroupPermissions" />
<asp:ObjectDataSource ID="uxObjectDataSource_GroupPermissions" runat="server" TypeName="Fenvolia.cSupport.Web.UI.FAQPages.FAQPage" SelectMethod="Select" SortParameterName="sortExpression" OnSelecting="uxObjectDataSource_PermissionGroups_Selecting" />
</div>
</asp:Panel>
<asp:Panel ID="uxPanel_AddGroups" runat="server" Visible="false">
<uc:GroupSelect ID="uxGroupSelect" runat="server" MultipleSelect="true" />
</asp:Panel>
</telerik:RadPageView></telerik:RadMultiPage>
<asp:UpdatePanel ID="uxUpdatePanel" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Button ID="uxButtonUpdateTopics" runat="server" OnClick="uxButtonUpdateTopics_Click" Text="Update Topics" style="display:none" />
<asp:UpdatePanel ID="uxUpdatePanelGroupAccess" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:UpdatePanel ID="updatePanel_Buttons" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:UpdatePanel ID="uxUpdatePanel_HiddenFields" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:HiddenField ID="uxHiddenField_Identifier" runat="server" Value="0" />
<input type="hidden" id="txtDateCreated" runat="server" />
<input type="hidden" id="txtFaqTopicID" runat="server" />
<asp:Button ID="uxButton_Save" runat="server" OnClick="uxButton_Save_Click" Text="Save" style="display:none" />
<asp:Button ID="uxButton_Delete" runat="server" OnClick="uxButton_Delete_Click" Text="Delete" style="display:none" />
<asp:Button ID="uxButton_SaveAndClose" runat="server" OnClick="uxButton_SaveAndClose_Click" Text="Save And Close" style="display:none" />
</form>
</body>
</html>
