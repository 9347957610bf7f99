<%@ Control Language="C#" Inherits="Fenvolia.Common.userControls.UrgencyImpactPrioritySelect" %>
<asp:PlaceHolder ID="uxPlaceHolder_ImpactUrgencyFields" runat="server">
<asp:Label ID="uxLabel_Impact" runat="server" Text="Impact:" />
<asp:DropDownList ID="uxDropDownList_Impact" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxDropDownList_Impact_SelectedIndexChanged" />
<asp:Label ID="uxLabel_Urgency" runat="server" Text="Urgency:" />
<asp:DropDownList ID="uxDropDownList_Urgency" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxDropDownList_Urgency_SelectedIndexChanged" /></asp:PlaceHolder>
<asp:Label ID="uxLabel_Priority" runat="server" Text="Priority:" />
<asp:DropDownList ID="uxDropDownList_Priority" runat="server"><asp:ListItem Value="0" Text="Low" /><asp:ListItem Value="1" Text="Medium" /><asp:ListItem Value="2" Text="High" /><asp:ListItem Value="3" Text="Emergency" /></asp:DropDownList>
