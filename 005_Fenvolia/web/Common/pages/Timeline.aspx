<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.pages.Timeline" %>
<%@ Register Src="~/Common/userControls/Timeline.ascx" TagPrefix="uc" TagName="Timeline" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Timeline</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="uxScriptManager" runat="server" EnablePartialRendering="true" />
<div id="uxDiv_Wrapper" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_Timeline" runat="server"><ContentTemplate>
<uc:Timeline ID="uxTimeline" runat="server" />
</ContentTemplate></asp:UpdatePanel>
</div>
<asp:HiddenField ID="uxHiddenField_Identifier" runat="server" />
<asp:HiddenField ID="uxHiddenField_Number" runat="server" />
<asp:HiddenField ID="uxHiddenField_EntityType" runat="server" />
<asp:HiddenField ID="uxHiddenField_HistoryType" runat="server" />
<asp:HiddenField ID="uxHiddenField_InitialTimelineDate" runat="server" />
<asp:HiddenField ID="uxHiddenField_CurrentSupportRepresentativeId" runat="server" />
<asp:HiddenField ID="uxHiddenField_TimelineFullScreen" runat="server" />
</form>
</body>
</html>
