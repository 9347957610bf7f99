<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Configuration.Options.dialogs.EditSurvey" %>
<%@ Register Src="~/Common/userControls/ExpandField.ascx" TagPrefix="uc" TagName="ExpandField" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/CustomerManagement/uxMultiCategorySelector.ascx" TagPrefix="uc" TagName="MultiCategorySelector" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<%@ Register Src="~/Common/userControls/FENVOLIAEditor.ascx" TagPrefix="uc" TagName="FENVOLIAEditor" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Edit Survey</title>

</head>
<body>
<form id="frmEditSurvey" runat="server">
<asp:ScriptManager ID="ScriptManager" runat="server" EnablePartialRendering="true" />
<uc:ExpandField ID="uxExpandField" runat="server" />
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage" SelectedIndex="0"><Tabs><telerik:RadTab Text="Details" PageViewID="uxPageViewDetails" /><telerik:RadTab Text="Distribution" PageViewID="uxPageViewDistribution" /><telerik:RadTab Text="Message" PageViewID="uxPageViewMessage" /><telerik:RadTab Text="Questions" PageViewID="uxPageViewQuestions" /><telerik:RadTab Text="Incident Fields" PageViewID="uxPageViewIncidentFields" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server"><telerik:RadPageView ID="uxPageViewDetails" runat="server">
<asp:Label ID="lblTitle" runat="server" Text="Title:" />
<asp:TextBox ID="txtTitle" runat="server" />
<telerik:RadSpell ID="uxRadSpell_txtTitle" runat="server" ControlToCheck="txtTitle" />
<asp:Label ID="lblDescription" runat="server" Text="Description:" />
<uc:FENVOLIAEditor ID="gwieDescription" runat="server" />
<asp:ImageButton ID="imgSpellBody" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('gwieDescription');" />
<asp:Label ID="lblCreatedBy" runat="server" Text="Created By:" />
<asp:Literal ID="ltlCreatedBy" runat="server" />
<asp:Label ID="lblDateCreated" runat="server" Text="Date Created:" />
<asp:Literal ID="ltlDateCreated" runat="server" />
<asp:Label ID="lblModifiedBy" runat="server" Text="Modified By:" />
<asp:Literal ID="ltlModifiedBy" runat="server" />
<asp:Label ID="lblDateModified" runat="server" Text="Date Modified:" />
<asp:Literal ID="ltlDateModified" runat="server" />
<asp:Label ID="lblActive" runat="server" Text="Active:" />
<input type="checkbox" id="chkActive" runat="server" />
<asp:Label ID="lblAvailableToRep" runat="server" Text="Available To Rep:" />
<input type="checkbox" id="chkAvailableToRep" runat="server" />
<asp:Label ID="lblExpireDate" runat="server" Text="Expire Date:" />
<asp:TextBox ID="txtExpireDate" runat="server" />
<img id="DatePicker" runat="server" alt="" />
<asp:Label ID="lblAnonymous" runat="server" Text="Anonymous:" />
<input type="checkbox" id="chkAnonymous" runat="server" />
<asp:Label ID="lblExpireMessage" runat="server" Text="Expire Message:" />
<uc:FENVOLIAEditor ID="gwieExpiration" runat="server" />
<asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('gwieExpiration');" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewDistribution" runat="server">
<table id="uxTable_Categories" runat="server"><tr><td>
<uc:MultiCategorySelector ID="uxMultiCategorySelect" runat="server" />
</td></tr></table>
<asp:TextBox ID="txtIncidentSurveyInterval" runat="server" />
<asp:TextBox ID="txtCustomerSurveyInterval" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewMessage" runat="server">
<asp:Label ID="lblSubject" runat="server" Text="Subject:" />
<asp:TextBox ID="txtSurveyMessageSubject" runat="server" />
<asp:Label ID="lblBody" runat="server" Text="Body:" />
<uc:FENVOLIAEditor ID="gwieMailBody" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewQuestions" runat="server">
<cs:Section ID="questionsSection" runat="server" TitleText="Questions" />
<asp:ListBox ID="lbAllQuestions" runat="server" SelectionMode="Multiple" />
<input type="button" value="Add" onclick="moveQuestions('lbAllQuestions', 'lbSelectedQuestions');" />
<input type="button" value="Remove" onclick="moveQuestions('lbSelectedQuestions', 'lbAllQuestions');" />
<cs:Section ID="selectedQuestionsSection" runat="server" TitleText="Selected Questions" />
<asp:ListBox ID="lbSelectedQuestions" runat="server" SelectionMode="Multiple" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewIncidentFields" runat="server">
<asp:Label ID="uxLabel_IncludeFields" runat="server" Text="Include Fields:" />
<asp:RadioButtonList ID="uxRadioButtonList_IncludeFields" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_Position" runat="server" Text="Position:" />
<asp:DropDownList ID="uxDropDownList_Position" runat="server"><asp:ListItem Value="0">Above Survey</asp:ListItem><asp:ListItem Value="1">Below Survey</asp:ListItem></asp:DropDownList>
<asp:CheckBoxList ID="uxCheckBoxList_FieldsToInclude" runat="server"><asp:ListItem Value="0">Incident Number</asp:ListItem><asp:ListItem Value="1">Incident Date Created</asp:ListItem><asp:ListItem Value="2">Incident Date Closed</asp:ListItem><asp:ListItem Value="3">Incident Description</asp:ListItem><asp:ListItem Value="4">Incident Resolution</asp:ListItem><asp:ListItem Value="5">Incident Rep Web Site</asp:ListItem><asp:ListItem Value="6">Incident Customer Portal</asp:ListItem></asp:CheckBoxList>
</telerik:RadPageView></telerik:RadMultiPage>
<input type="button" id="btnSave" runat="server" OnServerClick="btnSave_ServerClick" value="Save" />
<div id="idDeleteButton" runat="server">
<input type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_ServerClick" value="Delete" />
</div>
<input type="button" id="btnSubmit" runat="server" value="Submit" />
<input type="button" id="btnDeleteEntry" runat="server" value="Delete Entry" />
<input type="hidden" id="txtID" runat="server" />
<input type="hidden" id="txtSelectedQuestionIDs" runat="server" />
<input type="hidden" id="boolIsPreviewSave" runat="server" />
<asp:HiddenField ID="uxHiddenFieldSelectedCategories" runat="server" />
<script type="text/javascript">
// Add and Remove move the chosen questions between all the questions and the survey's; the survey's questions,
// in their order, are what Save sends (txtSelectedQuestionIDs), from the page's opening on.
function selectedQuestionsChanged() {
	var ids = [], options = document.getElementById('lbSelectedQuestions').options;
	for (var i = 0; i < options.length; i++) { ids.push(options[i].value); }
	document.getElementById('txtSelectedQuestionIDs').value = ids.join(',');
}
function moveQuestions(from, to) { moveMembers(from, to); selectedQuestionsChanged(); }
selectedQuestionsChanged();
</script>
</form>
</body>
</html>
