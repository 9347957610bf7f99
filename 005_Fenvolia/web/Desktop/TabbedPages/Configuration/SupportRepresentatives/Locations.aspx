<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.SupportRepresentatives.Locations" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Locations" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<asp:PlaceHolder ID="uxPlaceHolder_Main" runat="server">
<asp:Label ID="uxLabel_Name" runat="server" Text="Name:" />
<asp:TextBox ID="uxTextBox_Name" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_TimeZone" runat="server">
<asp:Label ID="uxLabel_TimeZone" runat="server" Text="Time Zone:" />
<asp:DropDownList ID="uxDropDownList_TimeZone" runat="server" />
</asp:PlaceHolder>
<cs:Section ID="uxSection_NonMembersSection" runat="server" TitleText="Non Members" />
<asp:ListBox ID="uxListBox_NonMembers" runat="server" SelectionMode="Multiple" />
<asp:Image ID="uxImage_AddMember" runat="server" AlternateText="Add &gt;" onclick="moveMembers('uxListBox_NonMembers', 'uxListBox_MembersDisplay')" />
<asp:Image ID="uxImage_RemoveMember" runat="server" AlternateText="&lt; Remove" onclick="moveMembers('uxListBox_MembersDisplay', 'uxListBox_NonMembers')" />
<cs:Section ID="uxSection_MembersSection" runat="server" TitleText="Members" />
<asp:ListBox ID="uxListBox_MembersDisplay" runat="server" SelectionMode="Multiple" />
<div id="timeZoneNote" runat="server">
<asp:CheckBox ID="uxCheckBox_ApplyTimeZoneToAll" runat="server" Text="Apply Time Zone To All" />
<asp:Label ID="uxLabel_ApplyTimeZoneToAll" runat="server" Text="Apply this time zone to all members of the location." />
</div>
<asp:Button ID="uxButton_Submit" runat="server" OnClick="uxButton_Submit_Click" OnClientClick="selectMembers('uxListBox_MembersDisplay', 'uxListBox_Members')" Text="Submit" />
<div id="idDeleteButton" runat="server" visible="false">
<asp:Button ID="uxButton_Delete" runat="server" OnClick="uxButton_Delete_Click" Text="Delete" />
</div>
<asp:ListBox ID="uxListBox_Members" runat="server" SelectionMode="Multiple" style="display:none" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_ApplyGroupPermissions" runat="server" Visible="false">
<asp:Label ID="uxLabel_ApplyPermissions_TimeZone" runat="server" />
<cs:Section ID="locationMembersSection" runat="server" TitleText="Location Members" />
<iframe id="idLocationMembersFrame" runat="server" frameborder="0"></iframe>
<asp:Button ID="uxButton_ApplyPermissions" runat="server" OnClick="uxButton_ApplyPermissions_Click" Text="Apply Permissions" />
</asp:PlaceHolder>
<input type="hidden" id="txtID" runat="server" />
</asp:Content>
