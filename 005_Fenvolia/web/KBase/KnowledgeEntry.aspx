<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.KBasePages.KnowledgeEntryPage" %>
<%@ Register Src="~/Common/userControls/FENVOLIAEditor.ascx" TagPrefix="uc" TagName="FENVOLIAEditor" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<%@ Register Src="~/Common/userControls/HistoryViewer.ascx" TagPrefix="uc" TagName="HistoryViewer" %>
<%@ Register Src="~/Common/userControls/CategorySelect.ascx" TagPrefix="uc" TagName="CategorySelect" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Src="~/Common/userControls/ExpandField.ascx" TagPrefix="uc" TagName="ExpandField" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Src="~/Common/userControls/CustomFields.ascx" TagPrefix="uc" TagName="CustomFields" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Knowledge Entry Page</title>

</head>
<body>
<form id="knowledgeentry" runat="server">
<asp:ScriptManager ID="scriptManager" runat="server" EnablePartialRendering="true" />
<asp:DropDownList ID="ddlKeyword" runat="server" />
<asp:Table ID="tblEntryDetail" runat="server" />
<input type="hidden" id="txtDateCreated" runat="server" />
<cs:FenvoliaRadMenu ID="menuBar" runat="server" />
<input type="hidden" id="txtAlreadyOpened" runat="server" />
<asp:UpdatePanel ID="uxUpdatePanel_MenuAndToolbar" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<div id="uxToolbar_Save" runat="server" visible="false" onclick="handleSubmit();">Save</div>
<div id="uxToolbar_SaveAndClose" runat="server" visible="false" onclick="$('#txtSaveAndClose').val('true'); handleSubmit();">Save and Close</div>
<div id="uxToolbar_Print" runat="server" visible="false" onclick="cSupport.openPrintWindow();">Print...</div>
<div id="uxToolbar_Separator" runat="server"></div>
<div id="uxToolbar_Categorize" runat="server" visible="false" onclick="CategorySelect.ShowTreeView();">Categorize...</div>
<div id="uxToolbar_NewKnowledgeEntry" runat="server" onclick="cSupport.openWindow('knowledgeentry.aspx', '795', '558');">Knowledge Entry...</div>
<div id="uxToolbar_NewIncident" runat="server" visible="false" onclick="if (confirm('Only saved data will transfer to incident. OK to continue?')) window.open('../Incident/Default.aspx?KbaseID=' + $('#txtID').val());">Incident...</div>
<asp:UpdatePanel ID="uxUpdatePanel_Details" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="lblEntryNumber" runat="server" Text="Entry Number:" />
<asp:TextBox ID="txtEntryNumber" runat="server" />
<asp:Label ID="lblSource" runat="server" Text="Source:" />
<asp:TextBox ID="txtSource" runat="server" />
<uc:CategorySelect ID="uxCategorySelect" runat="server" />
<asp:Label ID="lblAuthor" runat="server" Text="Author:" />
<asp:TextBox ID="txtAuthor" runat="server" />
<asp:Label ID="lblCreated" runat="server" Text="Created:" />
<asp:TextBox ID="txtCreated" runat="server" />
<asp:Label ID="lblStatus" runat="server" Text="Status:" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<div id="divDecline" runat="server" style="display:none">
<asp:Label ID="lblReason" runat="server" Text="Reason:" />
<asp:TextBox ID="txtReason" runat="server" />
</div>
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage" SelectedIndex="0"><Tabs><telerik:RadTab Text="Issue" /><telerik:RadTab Text="Information" /><telerik:RadTab Text="History" /><telerik:RadTab Text="Feedback" /><telerik:RadTab Text="Attachments" /><telerik:RadTab Text="Custom" /></Tabs></telerik:RadTabStrip>
<uc:ExpandField ID="uxExpandField" runat="server" />
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server" SelectedIndex="0"><telerik:RadPageView ID="uxPageView_Issue" runat="server">
<asp:Label ID="lblDescription" runat="server" Text="Description:" />
<asp:ImageButton ID="imgSpellDescription" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('txtDescription');" />
<uc:FENVOLIAEditor ID="txtDescription" runat="server" />
<asp:Label ID="lblResolution" runat="server" Text="Resolution:" />
<asp:ImageButton ID="imgSpellResolution" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('txtResolution');" />
<uc:FENVOLIAEditor ID="txtResolution" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_Information" runat="server">
<asp:Label ID="lblCause" runat="server" Text="Causes:" />
<img id="imgCauseSpell" runat="server" src="~/Common/image/spellcheck.png" alt="Spell Check" title="Spell Check" onclick="cSupport.spellCheck('uxTextBoxCause');" />
<uc:FENVOLIAEditor ID="uxTextBoxCause" runat="server" />
<asp:Label ID="lblSteps" runat="server" Text="Steps:" />
<img id="imgStepsSpell" runat="server" src="~/Common/image/spellcheck.png" alt="Spell Check" title="Spell Check" onclick="cSupport.spellCheck('uxTextBoxSteps');" />
<uc:FENVOLIAEditor ID="uxTextBoxSteps" runat="server" />
<asp:Label ID="lblErrorMessage" runat="server" Text="Error Messages:" />
<img id="imgErrSpell" runat="server" src="~/Common/image/spellcheck.png" alt="Spell Check" title="Spell Check" onclick="cSupport.spellCheck('uxTextBoxErrorMessage');" />
<uc:FENVOLIAEditor ID="uxTextBoxErrorMessage" runat="server" />
<asp:Label ID="lblURLs" runat="server" Text="URLs:" />
<img id="Img1" runat="server" src="~/Common/image/spellcheck.png" alt="Spell Check" title="Spell Check" onclick="cSupport.spellCheck('uxTextBoxURLs');" />
<uc:FENVOLIAEditor ID="uxTextBoxURLs" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_History" runat="server">
<asp:UpdatePanel ID="updateHistory" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<uc:HistoryViewer ID="uxHistoryViewer" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_Feedback" runat="server">
<asp:Label ID="uxLabel_UsefulnessTracking" runat="server" Text="Usefulness Tracking" />
<div id="uxDiv_Usefulness" runat="server">
<asp:Label ID="uxLabel_UsefulnessUnrated" runat="server" Text="Usefulness Unrated" />
<asp:Literal ID="uxLiteral_UsefulnessRawPercentage" runat="server" />
</div>
<asp:UpdatePanel ID="updatePanel_Feedback" runat="server"><ContentTemplate>
<asp:LinkButton ID="uxLinkButton_Expand" runat="server" Text="Expand" />
<asp:LinkButton ID="uxLinkButton_AddFeedback" runat="server" OnClick="uxLinkButton_AddFeedback_Click" Text="Add Feedback" />
<asp:LinkButton ID="uxLinkButton_ManageFeedback" runat="server" OnClick="uxLinkButton_ManageFeedback_Click" Text="Manage Feedback" />
<asp:LinkButton ID="uxLinkButton_DeleteFeedback" runat="server" OnClick="uxLinkButton_DeleteFeedback_Click" Text="Delete Feedback" Visible="false" />
<asp:LinkButton ID="uxLinkButton_Finish" runat="server" OnClick="uxLinkButton_Finish_Click" Text="Finish" Visible="false" />
<div id="uxDiv_Rated" runat="server">
<asp:Label ID="uxLabel_Average" runat="server" />
<asp:Label ID="uxLabel_Total" runat="server" />
<asp:Label ID="uxLabel_Votes" runat="server" />
</div>
<div id="uxDiv_Unrated" runat="server">Unrated</div>
<asp:PlaceHolder ID="uxPanel_Feedback" runat="server" Visible="false">
<asp:Label ID="uxLabel_Rating" runat="server" Text="Rating:" />
<ajax:Rating ID="uxRating_Kbase" runat="server" TargetControlID="ddlKeyword" />
<asp:Label ID="uxLabel_Feedback" runat="server" Text="Feedback:" />
<asp:ImageButton ID="uxImageButton_FeedBackSpellCheck" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxRadSpell_FeedBack');" />
<telerik:RadSpell ID="uxRadSpell_FeedBack" runat="server" ControlToCheck="uxTextBox_Feedback" ButtonType="None" />
<asp:TextBox ID="uxTextBox_Feedback" runat="server" />
<asp:Button ID="uxButton_AddFeedback" runat="server" OnClick="uxButton_AddFeedback_Click" Text="Add Feedback" />
<asp:Button ID="uxButton_CancelFeedback" runat="server" OnClick="uxButton_CancelFeedback_Click" Text="Cancel Feedback" />
</asp:PlaceHolder>
<div id="uxDiv_GridFrame" runat="server">
<fw:FenvoliaGridView ID="uxGridView_FeedBack" DataSourceID="uxObjectDataSource_FeedBack" runat="server" DataKeyNames="Identifier" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:BoundField DataField="CreatedDate" HeaderText="Date" SortExpression="CreatedDate" />
<asp:BoundField DataField="Author" HeaderText="Author" />
<asp:BoundField DataField="Entry" HeaderText="Feedback" SortExpression="Entry" />
</Columns>
</fw:FenvoliaGridView>
<fw:FenvoliaGridView ID="uxGridView_ManageFeedBack" DataSourceID="uxObjectDataSource_FeedBack" runat="server" OnRowUpdating="uxGridView_ManageFeedBack_RowUpdating" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true" Visible="false">
<Columns>
<asp:BoundField DataField="CreatedDate" HeaderText="Date" SortExpression="CreatedDate" ReadOnly="true" />
<asp:BoundField DataField="Author" HeaderText="Author" ReadOnly="true" />
<asp:BoundField DataField="Entry" HeaderText="Feedback" SortExpression="Entry" />
<asp:CommandField ShowEditButton="true" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_FeedBack" TypeName="Fenvolia.cSupport.Web.UI.KBasePages.KnowledgeEntryPage" SelectMethod="Select" UpdateMethod="Update" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_FeedBack_Selecting" />
</div>
</ContentTemplate></asp:UpdatePanel>
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_Attachments" runat="server">
<iframe id="ifraAttachments" runat="server" frameborder="0"></iframe>
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_CustomFields" runat="server">
<asp:UpdatePanel ID="updatePanel_CustomFields" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<uc:CustomFields ID="customFields" runat="server" />
</telerik:RadPageView></telerik:RadMultiPage>
<asp:Button ID="uxButton_RefreshRating" runat="server" OnClick="uxButton_RefreshRating_Click" Text="Refresh Rating" style="display:none" />
<input type="submit" id="btnSubmit" runat="server" value="Submit" style="display:none" />
<asp:Button ID="uxButton_Delete" runat="server" OnClick="uxButton_Delete_Click" Text="Delete" style="display:none" />
<input type="hidden" id="txtHiddenDescription" runat="server" />
<input type="hidden" id="txtHiddenResolution" runat="server" />
<input type="hidden" id="txtAuthorID" runat="server" />
<input type="hidden" id="txtID" runat="server" />
<input type="hidden" id="txtPageUpdated" runat="server" />
<input type="hidden" id="txtSaveAndClose" runat="server" />
<input type="hidden" id="createdDateValue" runat="server" />
</form>
</body>
</html>
