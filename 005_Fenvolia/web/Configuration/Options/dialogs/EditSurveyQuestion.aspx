<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Configuration.Options.dialogs.EditSurveyQuestion" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Edit Survey Question</title>
<script type="text/javascript">
// Remove Image (EditSurveyQuestion.aspx.cs writes it under the question's picture): the picture
// goes, the save deletes it (boolPictureRemoved, "True") and another one can be chosen.
function enableImageBrowse() {
	document.getElementById('imgQuestionPicture').style.display = 'none';
	document.getElementById('boolPictureRemoved').value = 'True';
	document.getElementById('enableImageBrowseDiv').innerHTML = '';
	var file = document.getElementById('txtFile');
	file.disabled = false;
	file.style.display = '';
}
</script>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<div id="idDeleteButton" runat="server">
<input type="button" id="btnDelete" runat="server" value="Delete" />
</div>
<input type="button" id="btnSubmit" runat="server" value="Submit" />
<asp:Label ID="lblQuestion" runat="server" Text="Question:" />
<asp:TextBox ID="txtQuestion" runat="server" />
<asp:Label ID="lblDetailedDescription" runat="server" Text="Detailed Description:" />
<asp:TextBox ID="tbDetailedDescription" runat="server" />
<asp:Label ID="lblRequired" runat="server" Text="Required:" />
<asp:RadioButtonList ID="rbRequired" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0" Selected="True">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblType" runat="server" Text="Type:" />
<asp:DropDownList ID="ddlType" runat="server"><asp:ListItem Value="0">Text</asp:ListItem><asp:ListItem Value="1">Text Area</asp:ListItem><asp:ListItem Value="2">Radio Buttons</asp:ListItem><asp:ListItem Value="3">Check Boxes</asp:ListItem><asp:ListItem Value="4">List Box</asp:ListItem><asp:ListItem Value="5">Drop-Down List</asp:ListItem><asp:ListItem Value="6">Date</asp:ListItem><asp:ListItem Value="7">Section Header</asp:ListItem></asp:DropDownList>
<asp:Label ID="lblOptions" runat="server" Text="Options:" />
<asp:TextBox ID="txtOptions" runat="server" />
<input type="button" id="btnSave" runat="server" value="Save" />
<input type="hidden" id="txtID" runat="server" />
<input type="button" id="btnDeleteEntry" runat="server" value="Delete Entry" />
<input type="button" id="btnCancel" runat="server" value="Cancel" />
<input type="hidden" id="boolShowWarning" runat="server" />
<input type="hidden" id="boolCloseWindow" runat="server" />
<input type="hidden" id="boolPictureRemoved" runat="server" />
<asp:Label ID="Label1" runat="server" Text="Question Picture:" />
<img id="imgQuestionPicture" runat="server" alt="" />
<div id="enableImageBrowseDiv" runat="server"></div>
<input type="file" id="txtFile" runat="server" />
<script type="text/javascript">
// A saved or deleted question (boolCloseWindow) closes the dialog, and the surveys list that opened it shows the change.
if (document.getElementById('boolCloseWindow').value == 'True') { cSupport.ViewAction.complete(); }
</script>
</form>
</body>
</html>
