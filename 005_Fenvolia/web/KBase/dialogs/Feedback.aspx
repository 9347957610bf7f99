<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.KBasePages.Dialogs.Feedback" %>
<%@ Register Src="~/Common/userControls/ExpandField.ascx" TagPrefix="uc" TagName="ExpandField" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Feedback</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="scriptManager" runat="server" EnablePartialRendering="true" />
<uc:ExpandField ID="uxExpandField" runat="server" />
<asp:UpdatePanel ID="updatePanel_Feedback" runat="server"><ContentTemplate>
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
<asp:Panel ID="uxPanel_Feedback" runat="server" Visible="false">
<asp:Label ID="uxLabel_Rating" runat="server" Text="Rating:" />
<ajax:Rating ID="uxRating_Kbase" runat="server" TargetControlID="form1" />
<asp:Label ID="uxLabel_Feedback" runat="server" Text="Feedback:" />
<asp:ImageButton ID="uxImageButton_FeedBackSpellCheck" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxRadSpell_FeedBack');" />
<telerik:RadSpell ID="uxRadSpell_FeedBack" runat="server" ControlToCheck="uxTextBox_Feedback" ButtonType="None" />
<asp:TextBox ID="uxTextBox_Feedback" runat="server" />
<asp:Button ID="uxButton_AddFeedback" runat="server" OnClick="uxButton_AddFeedback_Click" Text="Add Feedback" />
<asp:Button ID="uxButton_CancelFeedback" runat="server" OnClick="uxButton_CancelFeedback_Click" Text="Cancel Feedback" />
</asp:Panel>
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
<asp:ObjectDataSource ID="uxObjectDataSource_FeedBack" TypeName="Fenvolia.cSupport.Web.UI.KBasePages.Dialogs.Feedback" SelectMethod="Select" UpdateMethod="Update" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_FeedBack_Selecting" />
</div>
</ContentTemplate></asp:UpdatePanel>
<input type="button" id="btnClose" runat="server" value="Close" />
</form>
</body>
</html>
