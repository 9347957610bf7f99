<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.ProblemPages.Dialogs.DataOverrideProblem" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Src="~/Common/userControls/UrgencyImpactPrioritySelect.ascx" TagPrefix="uc" TagName="UrgencyImpactPrioritySelect" %>
<%@ Register Src="~/Common/userControls/CategorySelect.ascx" TagPrefix="uc" TagName="CategorySelect" %>
<%@ Register Src="~/Common/userControls/AssetViewer.ascx" TagPrefix="uc" TagName="AssetViewer" %>
<%@ Register Src="~/Common/userControls/FENVOLIAEditor.ascx" TagPrefix="uc" TagName="FENVOLIAEditor" %>
<%@ Register Src="~/Common/userControls/ExpandField.ascx" TagPrefix="uc" TagName="ExpandField" %>
<%@ Register Src="~/Common/userControls/HistoryViewer.ascx" TagPrefix="uc" TagName="HistoryViewer" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Data Override Problem</title>

</head>
<body>
<form id="frmDataOverride" runat="server">
<asp:ScriptManager ID="ScriptManager" runat="server" EnablePartialRendering="true" />
<cs:FenvoliaRadMenu ID="uxRadMenu" runat="server" />
<div id="txtHead" runat="server"></div>
<telerik:RadTabStrip ID="uxRadTabStripTop" runat="server" MultiPageID="uxRadMultiPageTop" SelectedIndex="0"><Tabs><telerik:RadTab Text="Details" /><telerik:RadTab Text="Assets" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPageTop" runat="server"><telerik:RadPageView ID="uxPageView_Details" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_Details" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="lblNumber" runat="server" Text="Number:" />
<asp:TextBox ID="txtTicketNumber" runat="server" />
<asp:Label ID="lblStatus" runat="server" Text="Status:" />
<cs:ProblemStatusDropDownList ID="ddlStatus" runat="server" />
<uc:UrgencyImpactPrioritySelect ID="uxUIP_Select" runat="server" />
<uc:CategorySelect ID="uxCategorySelect" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_Assets" runat="server">
<uc:AssetViewer ID="uxAssetViewer" runat="server" />
</telerik:RadPageView></telerik:RadMultiPage>
<telerik:RadTabStrip ID="RadTabStripBottom" runat="server" MultiPageID="uxRadMultiPageBottom" SelectedIndex="0"><Tabs><telerik:RadTab Text="Issue" /><telerik:RadTab Text="History" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPageBottom" runat="server"><telerik:RadPageView ID="uxPageView_Issue" runat="server">
<div id="uxDiv_ShortDescription" runat="server">
<asp:Label ID="uxLabel_ShortDescription" runat="server" Text="Short Description:" />
<asp:ImageButton ID="uxImageButton_ShortDescriptionSpellCheck" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxRadSpell_ShortDescription');" />
<telerik:RadSpell ID="uxRadSpell_ShortDescription" runat="server" ControlToCheck="uxTextBox_ShortDescription" ButtonType="None" />
<asp:TextBox ID="uxTextBox_ShortDescription" runat="server" />
</div>
<asp:Label ID="lblDescription" runat="server" Text="Description:" />
<asp:ImageButton ID="imgSpellBody" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('radIssueDescription');" />
<uc:FENVOLIAEditor ID="radIssueDescription" runat="server" />
<asp:Label ID="lblWorkaround" runat="server" Text="Workaround:" />
<asp:ImageButton ID="imgSpellWorkAround" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('radWorkAround');" />
<uc:FENVOLIAEditor ID="radWorkAround" runat="server" />
<asp:Label ID="lblRootCause" runat="server" Text="Root Cause:" />
<asp:ImageButton ID="ImageButton3" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('radRootCause');" />
<uc:FENVOLIAEditor ID="radRootCause" runat="server" />
<asp:Label ID="lblResolution" runat="server" Text="Resolution:" />
<asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('radIssueResolution');" />
<uc:FENVOLIAEditor ID="radIssueResolution" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_History" runat="server">
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Button ID="hiddenHistoryRefreshButton" runat="server" Text="hidden History Refresh Button" style="display:none" />
<asp:Label ID="Label1" runat="server" style="display:none" />
<uc:HistoryViewer ID="uxHistoryViewer" runat="server" />
</telerik:RadPageView></telerik:RadMultiPage>
<uc:ExpandField ID="uxExpandField" runat="server" />
<input type="hidden" id="txtSaveAndClose" runat="server" />
<input type="button" id="btnSubmit" runat="server" value="Submit" OnServerClick="btnSubmit_Click" />
<input type="hidden" id="txtID" runat="server" />
<asp:HiddenField ID="uxHiddenField_Identifier" runat="server" />
<input type="hidden" id="txtPreStatus" runat="server" />
<input type="hidden" id="txtHasChildTickets" runat="server" />
<input type="hidden" id="txtIsInWorkflow" runat="server" />
<input type="hidden" id="txtChildTicketResolutions" runat="server" />
<asp:Button ID="uxButton_StatusChange" runat="server" OnClick="uxButton_StatusChange_Click" Text="Status Change" />
</form>
</body>
</html>
