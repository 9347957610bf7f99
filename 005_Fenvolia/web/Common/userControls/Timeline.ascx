<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.Timeline" %>
<%@ Register Assembly="System.Web.Silverlight" Namespace="System.Web.UI.SilverlightControls" TagPrefix="sl" %>
<asp:ScriptManagerProxy ID="uxScriptManagerProxy" runat="server" />
<asp:DropDownList ID="uxDropDownList_TimelineType" runat="server" />
<asp:DropDownList ID="uxDropDownList_TimeSpan" runat="server" />
<span id="uxSpan_HistoryBoxes" runat="server">
<asp:PlaceHolder ID="uxPlaceHolder_TimelineAuditHisory" runat="server">
<asp:Label ID="uxLabel_AuditHistory" runat="server" Text="Audit History" />
<asp:Label ID="uxLabel_AuditHistoryBox" runat="server" /></asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_TimelineCorrespondenceHisory" runat="server">
<asp:Label ID="uxLabel_CorrespondenceHistory" runat="server" Text="Correspondence History" />
<asp:Label ID="uxLabel_CorrespondenceHistoryBox" runat="server" /></asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_TimelineWorkHisory" runat="server">
<asp:Label ID="uxLabel_WorkHistory" runat="server" Text="Work History" />
<asp:Label ID="uxLabel_WorkHistoryBox" runat="server" /></asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_TimelineCustomerWorkHisory" runat="server">
<asp:Label ID="uxLabel_CustomerWorkHistory" runat="server" Text="Customer Work History" />
<asp:Label ID="uxLabel_CustomerWorkHistoryBox" runat="server" /></asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_TimelineSlaHisory" runat="server">
<asp:Label ID="uxLabel_SlaHistory" runat="server" Text="SLA History" />
<asp:Label ID="uxLabel_SlaHistoryBox" runat="server" /></asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_TimelineApprovalHisory" runat="server">
<asp:Label ID="uxLabel_ApprovaltHistory" runat="server" Text="Approval History" />
<asp:Label ID="uxLabel_ApprovalHistoryBox" runat="server" /></asp:PlaceHolder></span>
<asp:LinkButton ID="uxLinkButton_ExpandTime" runat="server" Text="Expand Time" />
<asp:Label ID="uxLabel_TimelineSeparator" runat="server" Text=" | " />
<asp:LinkButton ID="uxLinkButton_RefreshTimeline" runat="server" Text="Refresh Timeline" />
<div id="uxDiv_SilverlightTimeline" runat="server">
<sl:Silverlight ID="uxSilverlight_Timeline" runat="server" /></div>
<asp:HiddenField ID="uxHiddenField_WorkItemID" runat="server" />
<asp:HiddenField ID="uxHiddenField_WorkItemNumber" runat="server" />
<asp:HiddenField ID="uxHiddenField_EntityType" runat="server" />
<asp:HiddenField ID="uxHiddenField_HistoryType" runat="server" />
<asp:HiddenField ID="uxHiddenField_InitialTimelineDate" runat="server" />
<asp:HiddenField ID="uxHiddenField_CurrentSupportRepresentativeId" runat="server" />
<asp:HiddenField ID="uxHiddenField_TimelineFullScreen" runat="server" />
