<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Configuration.Options.CorrespondenceTemplatePreviewPage" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Src="~/Common/userControls/FENVOLIAEditor.ascx" TagPrefix="uc" TagName="FENVOLIAEditor" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
<title>Correspondence Template Preview Page</title>

</head>
<body>
<form id="CorrespondenceTemplatePreview" runat="server">
<asp:ScriptManager ID="ScriptManager" runat="server" EnablePartialRendering="true" />
<cs:Section ID="basicsSection" runat="server" TitleText="Basics" />
<asp:Label ID="lblTitle" runat="server" Text="Title:" />
<asp:TextBox ID="txtTitle" runat="server" />
<asp:Label ID="Label1" runat="server" Text="From:" />
<asp:TextBox ID="txtFrom" runat="server" />
<asp:Label ID="Label2" runat="server" Text="Modified By:" />
<asp:Label ID="lblModifiedByValue" runat="server" />
<asp:Label ID="lblCC" runat="server" Text="CC:" />
<asp:TextBox ID="txtCC" runat="server" />
<asp:Label ID="lblModifyDate" runat="server" Text="Modify Date:" />
<asp:Label ID="lblModifyDateValue" runat="server" />
<asp:Label ID="lblBCC" runat="server" Text="BCC:" />
<asp:TextBox ID="txtBCC" runat="server" />
<asp:Label ID="lblPriority" runat="server" Text="Priority:" />
<asp:Literal ID="txtPriority" runat="server" />
<asp:Label ID="lblSubject" runat="server" Text="Subject:" />
<asp:TextBox ID="txtSubject" runat="server" />
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage" SelectedIndex="0"><Tabs><telerik:RadTab Text="Body" PageViewID="uxPageViewBody" /><telerik:RadTab Text="Attachments" PageViewID="uxPageViewAttachments" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server"><telerik:RadPageView ID="uxPageViewBody" runat="server">
<uc:FENVOLIAEditor ID="gwieMailBody" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewAttachments" runat="server">
<iframe id="ifraAttachments" runat="server" frameborder="0"></iframe>
</telerik:RadPageView></telerik:RadMultiPage>
<input type="hidden" id="txtID" runat="server" />
<input type="hidden" id="txtTemplateGuid" runat="server" />
</form>
</body>
</html>
