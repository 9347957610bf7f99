<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.KBasePages.UserControls.PrintKnowledgeEntryControl" AutoEventWireup="false" %>
<asp:Label ID="lblCategorization" runat="server" Text="Categorization:" />
<asp:Literal ID="lstCategories" runat="server" />
<asp:Label ID="lblNumber" runat="server" Text="Number:" />
<asp:Literal ID="txtNumber" runat="server" />
<asp:Label ID="lblAuthor" runat="server" Text="Author:" />
<asp:Literal ID="txtAuthor" runat="server" />
<asp:Label ID="lblCreated" runat="server" Text="Created:" />
<asp:Literal ID="txtCreated" runat="server" />
<asp:Label ID="lblStatus" runat="server" Text="Status:" />
<asp:Literal ID="ddlStatus" runat="server" />
<asp:Label ID="lblSource" runat="server" Text="Source:" />
<asp:Literal ID="txtSource" runat="server" />
<asp:Literal ID="txtIssueDescription" runat="server" />
<asp:Literal ID="txtIssueResolution" runat="server" />
<asp:Label ID="lblCause" runat="server" Text="Cause:" />
<asp:Literal ID="txtCause" runat="server" />
<asp:Label ID="lblSteps" runat="server" Text="Steps:" />
<asp:Literal ID="txtSteps" runat="server" />
<asp:Label ID="lblErrorMessages" runat="server" Text="Error Messages:" />
<asp:Literal ID="txtErrorMessages" runat="server" />
<asp:Label ID="lblURLs" runat="server" Text="URLs:" />
<asp:Literal ID="txtURLs" runat="server" />
<table id="tblDeclineReason" runat="server" visible="false"><tr><td>
<asp:Literal ID="txtReasonForDecline" runat="server" />
</td></tr></table>
<asp:Literal ID="txtAuditHistory" runat="server" />
<table id="tblFeedback" runat="server"><tr><td>
<div id="uxDiv_Rated" runat="server">
<asp:Label ID="uxLabel_Average" runat="server" />
<asp:Label ID="uxLabel_Total" runat="server" />
<asp:Label ID="uxLabel_Votes" runat="server" />
</div>
<div id="uxDiv_Unrated" runat="server">Unrated</div>
<table id="tblComments" runat="server"></table>
</td></tr></table>
