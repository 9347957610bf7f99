<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.Notifications.CorrespondenceTemplates" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Correspondence Templates" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Src="~/Common/userControls/ExpandField.ascx" TagPrefix="uc" TagName="ExpandField" %>
<%@ Register Src="~/Common/userControls/FENVOLIAEditor.ascx" TagPrefix="uc" TagName="FENVOLIAEditor" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/CustomerManagement/uxMultiCategorySelector.ascx" TagPrefix="uc" TagName="MultiCategorySelector" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<cs:Section ID="basicsSection" runat="server" TitleText="Basics" />
<asp:Label ID="lblTitle" runat="server" Text="Title:" />
<asp:TextBox ID="txtTitle" runat="server" />
<telerik:RadSpell ID="uxRadSpell_Title" runat="server" ControlToCheck="txtTitle" />
<asp:Button ID="btnTo" runat="server" Text="To" />
<asp:TextBox ID="txtTo" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_IncludeCustomerOption" runat="server">
<asp:CheckBox ID="uxCheckBox_IncludeCustomersFromTicket" runat="server" Text="Include Customers From Ticket" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_IncludeCustomerOptionDisabled" runat="server" />
<asp:Label ID="Label2" runat="server" Text="Modified By:" />
<asp:Label ID="lblModifiedByValue" runat="server" />
<asp:Button ID="btnFrom" runat="server" Text="From" />
<asp:TextBox ID="txtFrom" runat="server" />
<asp:CheckBox ID="uxCheckBox_Active" runat="server" Text="Active" />
<asp:Label ID="lblModifyDate" runat="server" Text="Modify Date:" />
<asp:Label ID="lblModifyDateValue" runat="server" />
<asp:Button ID="btnCC" runat="server" Text="CC" />
<asp:TextBox ID="txtCC" runat="server" />
<asp:CheckBox ID="uxCheckBox_ProhibitEditing" runat="server" Text="Prohibit Editing" />
<asp:Label ID="lblPriority" runat="server" Text="Priority:" />
<asp:DropDownList ID="drdPriority" runat="server" />
<asp:Button ID="btnBCC" runat="server" Text="BCC" />
<asp:TextBox ID="txtBCC" runat="server" />
<asp:CheckBox ID="uxCheckBox_CCOthersToNotify" runat="server" Text="CC Others To Notify" />
<asp:Label ID="lblSubject" runat="server" Text="Subject:" />
<asp:TextBox ID="txtSubject" runat="server" />
<telerik:RadSpell ID="uxRadSpell_Subject" runat="server" ControlToCheck="txtSubject" />
<a id="uxa_CorrespondencePreview" runat="server">Preview</a>
<asp:DropDownList ID="uxddl_CorrespondencePreviewSelection" runat="server"><asp:ListItem Value="0">Change</asp:ListItem><asp:ListItem Value="1">Customer</asp:ListItem><asp:ListItem Value="2">Incident</asp:ListItem><asp:ListItem Value="3">Problem</asp:ListItem><asp:ListItem Value="4">Purchasing</asp:ListItem><asp:ListItem Value="5">Service Contract</asp:ListItem><asp:ListItem Value="6">Configuration Item</asp:ListItem></asp:DropDownList>
<asp:Label ID="lblUsewith" runat="server" Text="Use With:" />
<input type="checkbox" id="chkUseWithIncidents" runat="server" />
<asp:Label ID="uxlbl_UseWithIncidents" runat="server" Text="Incidents" />
<input type="checkbox" id="chkUseWithChanges" runat="server" />
<asp:Label ID="uxlbl_UseWithChanges" runat="server" Text="Changes" />
<input type="checkbox" id="chkUseWithProblems" runat="server" />
<asp:Label ID="uxlbl_UseWithProblems" runat="server" Text="Problems" />
<input type="checkbox" id="chkUseWithPurchases" runat="server" />
<asp:Label ID="uxlbl_UseWithPurchases" runat="server" Text="Purchases" />
<input type="checkbox" id="chkUseWithCustomer" runat="server" />
<asp:Label ID="Label4" runat="server" Text="Customer" />
<input type="checkbox" id="chkUseWithServiceContracts" runat="server" />
<asp:Label ID="uxlbl_UseWithServiceContracts" runat="server" Text="Service Contracts" />
<input type="checkbox" id="chkUseWithConfigurationItems" runat="server" />
<asp:Label ID="uxlbl_UseWithConfigurationItems" runat="server" Text="Configuration Items" />
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage" SelectedIndex="0"><Tabs><telerik:RadTab Text="Body" PageViewID="uxPageViewBody" /><telerik:RadTab Text="Attachments" PageViewID="uxPageViewAttachments" /><telerik:RadTab Text="Associated Categories" PageViewID="uxPageViewAssociatedCategories" /></Tabs></telerik:RadTabStrip>
<uc:ExpandField ID="uxExpandField" runat="server" />
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server">
<telerik:RadPageView ID="uxPageViewBody" runat="server">
<uc:FENVOLIAEditor ID="gwieMailBody" runat="server" />
</telerik:RadPageView>
<telerik:RadPageView ID="uxPageViewAttachments" runat="server">
<iframe id="ifraAttachments" runat="server" frameborder="0"></iframe>
</telerik:RadPageView>
<telerik:RadPageView ID="uxPageViewAssociatedCategories" runat="server">
<uc:MultiCategorySelector ID="uxMultiCategorySelect" runat="server" />
</telerik:RadPageView>
</telerik:RadMultiPage>
<input type="submit" id="btnSave" runat="server" value="Save" OnServerClick="btnSave_Click" />
<input type="hidden" id="txtID" runat="server" />
<input type="hidden" id="uxHiddenField_Identifier" runat="server" />
<input type="hidden" id="txtTemplateGuid" runat="server" />
<input type="button" id="uxButton_Delete" runat="server" value="Delete" OnServerClick="btnDelete_Click" />
</asp:Content>
