<%@ Control Language="C#" Inherits="Fenvolia.Common.userControls.DateInfo" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<asp:PlaceHolder ID="uxPlaceHolder_StaticOpenedDate" runat="server" Visible="false">
<asp:Label ID="uxLabel_StaticOpenedLabel" runat="server" Text="Opened:" />
<asp:Label ID="uxLabel_StaticOpened" runat="server" />
<asp:Label ID="uxLabel_StaticOpenedBy" runat="server" /></asp:PlaceHolder>
<asp:Label ID="uxLabel_DateTypeLabel" runat="server" />
<div id="uxDiv_DateInfo" runat="server">
<asp:Label ID="uxLabel_DateTimeLabel" runat="server" />
<asp:Image ID="uxImage_DateMoreInfo" runat="server" /></div>
<telerik:RadToolTip ID="uxRadToolTip_MoreInfo" runat="server">
<asp:PlaceHolder ID="uxPlaceHolder_OpenDate" runat="server">
<asp:Label ID="uxLabel_MoreDateInfo_OpenedLabel" runat="server" Text="Opened:" />
<asp:Label ID="uxLabel_MoreDateInfo_Opened" runat="server" /></asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_ScheduledOpenDate" runat="server">
<asp:Label ID="uxLabel_MoreDateInfo_ScheduledOpenLabel" runat="server" Text="Scheduled Open:" />
<asp:Label ID="uxLabel_MoreDateInfo_ScheduledOpen" runat="server" /></asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_ModifiedDate" runat="server">
<asp:Label ID="uxLabel_MoreDateInfo_ModifiedLabel" runat="server" Text="Modified:" />
<asp:Label ID="uxLabel_MoreDateInfo_Modified" runat="server" /></asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_ClosedDate" runat="server">
<asp:Label ID="uxLabel_MoreDateInfo_ClosedLabel" runat="server" Text="Closed:" />
<asp:Label ID="uxLabel_MoreDateInfo_Closed" runat="server" /></asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_ExpiredDate" runat="server">
<asp:Label ID="uxLabel_MoreDateInfo_ExpiredLabel" runat="server" Text="Expired:" />
<asp:Label ID="uxLabel_MoreDateInfo_Expired" runat="server" /></asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_NextEscalation" runat="server">
<asp:Label ID="uxLabel_MoreDateInfo_NextEscalationLabel" runat="server" Text="Next Escalation:" />
<asp:Label ID="uxLabel_MoreDateInfo_NextEscalation" runat="server" /></asp:PlaceHolder></telerik:RadToolTip>
