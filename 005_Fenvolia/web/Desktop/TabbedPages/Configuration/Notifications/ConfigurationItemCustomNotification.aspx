<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.Notifications.ConfigurationItemCustomNotificationPage" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Configuration Item Custom Notification Page" %>
<%@ Register Src="~/Common/userControls/ExpandField.ascx" TagPrefix="uc" TagName="ExpandField" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Src="~/Common/userControls/FENVOLIAEditor.ascx" TagPrefix="uc" TagName="FENVOLIAEditor" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<uc:ExpandField ID="uxExpandField" runat="server" />
<asp:Label ID="uxLabel_DeliveryPriority" runat="server" Text="Delivery Priority:" />
<asp:RadioButtonList ID="uxRadioButtonList_DeliveryPriority" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="3">High</asp:ListItem><asp:ListItem Value="2" Selected="True">Normal</asp:ListItem><asp:ListItem Value="1">Low</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_Subject" runat="server" Text="Subject:" />
<asp:TextBox ID="uxTextBox_Subject" runat="server" />
<asp:ImageButton ID="uxImageButton_SubjectSpellCheck" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxRadSpell_Subject');" />
<telerik:RadSpell ID="uxRadSpell_Subject" runat="server" ControlToCheck="uxTextBox_Subject" ButtonType="None" />
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage1" SelectedIndex="0"><Tabs><telerik:RadTab Text="Body" PageViewID="uxPageViewBody" /><telerik:RadTab Text="Attachments" PageViewID="uxPageViewAttachments" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage1" runat="server">
<telerik:RadPageView ID="uxPageViewBody" runat="server">
<asp:LinkButton ID="uxLinkButton_Expand" runat="server" Text="Expand" />
<asp:LinkButton ID="uxLinkButton_Includes" runat="server" Text="Includes" />
<uc:FENVOLIAEditor ID="gwieMailBody" runat="server" />
</telerik:RadPageView>
<telerik:RadPageView ID="uxPageViewAttachments" runat="server">
<asp:CheckBox ID="checkAttach" runat="server" Text="Include Attachments" />
<iframe id="ifraAttachments" runat="server" frameborder="0"></iframe>
</telerik:RadPageView>
</telerik:RadMultiPage>
<asp:Button ID="uxButton_Submit" runat="server" OnClick="uxButton_Submit_Click" Text="Submit" />
<asp:Button ID="uxButton_Delete" runat="server" OnClick="uxButton_Delete_Click" Text="Delete" />
<asp:Button ID="uxButton_Cancel" runat="server" Text="Cancel" />
<input type="hidden" id="txtNotificationGuid" runat="server" />
</asp:Content>
