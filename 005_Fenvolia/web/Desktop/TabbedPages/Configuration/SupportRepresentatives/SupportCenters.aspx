<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.SupportRepresentatives.SupportCenters" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Support Centers" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<asp:Label ID="uxLabel_Name" runat="server" Text="Name:" />
<asp:TextBox ID="uxTextBox_Name" runat="server" />
<asp:CheckBox ID="uxCheckBox_IsDefault" runat="server" Text="Is Default" />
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
<asp:Button ID="uxButton_Submit" runat="server" OnClick="uxButton_Submit_Click" OnClientClick="selectMembers('uxListBox_MembersDisplay', 'uxListBox_Members')" Text="Submit" />
<asp:PlaceHolder ID="uxPlaceHolder_Delete" runat="server" Visible="false">
<asp:Button ID="uxButton_Delete" runat="server" Text="Delete" OnClick="uxButton_Delete_Click" />
</asp:PlaceHolder>
<asp:Button ID="uxButton_Cancel" runat="server" Text="Cancel" />
<asp:ListBox ID="uxListBox_Members" runat="server" SelectionMode="Multiple" style="display:none" />
<asp:HiddenField ID="uxHiddenField_Identifier" runat="server" />
</asp:Content>
