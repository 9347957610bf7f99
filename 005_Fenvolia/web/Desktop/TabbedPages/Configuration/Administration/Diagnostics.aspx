<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.Administration.Diagnostics" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Diagnostics" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<asp:PlaceHolder ID="uxPlaceHolder_Create" runat="server" />
<asp:Label ID="uxLabel_Title" runat="server" />
<asp:TextBox ID="uxTextBox_Title" runat="server" />
<asp:ImageButton ID="uxImageButton_TitleSpellCheck" runat="server" />
<telerik:RadSpell ID="uxRadSpell_Title" runat="server" />
<asp:Label ID="uxLabel_Comments" runat="server" />
<asp:TextBox ID="uxTextBox_Comments" runat="server" />
<asp:ImageButton ID="uxImageButton_CommentsSpellCheck" runat="server" />
<telerik:RadSpell ID="uxRadSpell_Comments" runat="server" />
<asp:Button ID="uxButton_Create" runat="server" OnClick="uxButton_Create_Click" Text="Create" />
<asp:Button ID="uxButton_Cancel" runat="server" Text="Cancel" />
<asp:PlaceHolder ID="uxPlaceHolder_View" runat="server" />
<a id="idPrintButton" runat="server"></a>
<a id="idEmailButton" runat="server"></a>
<asp:LinkButton ID="uxLinkButton_Delete" runat="server" OnClick="uxLinkButton_Delete_Click" Text="Delete" />
<table id="tdDiagnosisReport" runat="server"></table>
<asp:Label ID="lblRPTTitle" runat="server" />
<asp:Literal ID="txtRPTTitle" runat="server" />
<asp:Label ID="lblRPTCreatedBy" runat="server" />
<asp:Literal ID="txtRPTName" runat="server" />
<asp:Label ID="lblRPTCreated" runat="server" />
<asp:Literal ID="txtRPTCreated" runat="server" />
<asp:Label ID="lblRPTComments" runat="server" />
<asp:Literal ID="txtRPTComments" runat="server" />
<table><tr><td id="tdDiagnosisTable" runat="server"></td></tr></table>
<asp:HiddenField ID="uxHiddenField_Identifier" runat="server" />
<asp:HiddenField ID="uxHiddenField_EmailTo" runat="server" />
<asp:HiddenField ID="uxHiddenField_EmailFrom" runat="server" />
<asp:HiddenField ID="uxHiddenField_EmailSubject" runat="server" />
<asp:Button ID="uxButton_SendEmail" runat="server" OnClick="uxButton_SendEmail_Click" Text="Send Email" />
</asp:Content>
