<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.CMDB.Relationship" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Relationship" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage1" SelectedIndex="0"><Tabs><telerik:RadTab Text="Basics" PageViewID="uxPageViewBasics" /><telerik:RadTab Text="Relationships" PageViewID="uxPageViewRelationships" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage1" runat="server" SelectedIndex="0"><telerik:RadPageView ID="uxPageViewBasics" runat="server">
<asp:Label ID="uxLabel_LabelA" runat="server" Text="Label A:" />
<asp:TextBox ID="uxTextBox_LabelA" runat="server" />
<asp:Label ID="uxLabel_LineStyleA" runat="server" Text="Line Style A:" />
<asp:DropDownList ID="uxDropDownList_LineStyleA" runat="server"><asp:ListItem>Solid</asp:ListItem><asp:ListItem>Dashed</asp:ListItem><asp:ListItem>Dotted</asp:ListItem></asp:DropDownList>
<asp:Label ID="uxLabel_LineColorA" runat="server" Text="Line Color A:" />
<telerik:RadColorPicker ID="uxColorPicker_LineColorA" runat="server" />
<asp:Label ID="uxLabel_LabelB" runat="server" Text="Label B:" />
<asp:TextBox ID="uxTextBox_LabelB" runat="server" />
<asp:Label ID="uxLabel_LineStyleB" runat="server" Text="Line Style B:" />
<asp:DropDownList ID="uxDropDownList_LineStyleB" runat="server"><asp:ListItem>Solid</asp:ListItem><asp:ListItem>Dashed</asp:ListItem><asp:ListItem>Dotted</asp:ListItem></asp:DropDownList>
<asp:Label ID="uxLabel_LineColorB" runat="server" Text="Line Color B:" />
<telerik:RadColorPicker ID="uxColorPicker_LineColorB" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewRelationships" runat="server">
<cs:Section ID="uxSection_NoMembership" runat="server" TitleText="No Membership" />
<asp:ListBox ID="uxListBox_NonMembers" runat="server" />
<cs:Section ID="uxSection_Membership" runat="server" TitleText="Membership" />
<asp:ListBox ID="uxListBox_MembersDisplay" runat="server" OnDataBound="uxListBox_MembersDisplay_DataBound" />
<asp:ListBox ID="uxListBox_Members" runat="server" SelectionMode="Multiple" style="display:none" />
</telerik:RadPageView></telerik:RadMultiPage>
<asp:Button ID="uxButton_Save" runat="server" OnClick="uxButtonSave_Click" Text="Save" />
<asp:Button ID="uxButton_Cancel" runat="server" Text="Cancel" />
</asp:Content>
