<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.Purchasing.PurchaseTemplates" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Purchase Templates" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<%@ Register Src="~/Common/userControls/FENVOLIAEditor.ascx" TagPrefix="uc" TagName="FENVOLIAEditor" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Src="~/Common/userControls/ExpandField.ascx" TagPrefix="uc" TagName="ExpandField" %>
<%@ Register Src="~/Common/userControls/CostCenterSelect.ascx" TagPrefix="uc" TagName="CostCenterSelect" %>
<%@ Register Src="~/Common/userControls/TemplateProductViewer.ascx" TagPrefix="uc" TagName="TemplateProductViewer" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<input type="hidden" id="txtTemplateGuid" runat="server" />
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage" SelectedIndex="0"><Tabs><telerik:RadTab Text="Basics" PageViewID="uxPageViewBasics" /><telerik:RadTab Text="Attachments" PageViewID="uxPageViewAttachments" /><telerik:RadTab Text="Format" PageViewID="uxPageViewFormat" /></Tabs></telerik:RadTabStrip>
<uc:ExpandField ID="uxExpandField" runat="server" />
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server"><telerik:RadPageView ID="uxPageViewFormat" runat="server">
<asp:ImageButton ID="ImageButton2" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxEditor_Header');" />
<uc:FENVOLIAEditor ID="uxEditor_Header" runat="server" />
<asp:ImageButton ID="ImageButton3" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxEditor_Footer');" />
<uc:FENVOLIAEditor ID="uxEditor_Footer" runat="server" />
</telerik:RadPageView>
<telerik:RadPageView ID="uxPageViewBasics" runat="server">
<asp:UpdatePanel ID="updatePanel_MainContent" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="uxLabel_Name" runat="server" Text="Name:" />
<asp:TextBox ID="uxTextBox_Name" runat="server" />
<asp:ImageButton ID="uxImageButton_NameSpellCheck" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxRadSpell_Name');" />
<telerik:RadSpell ID="uxRadSpell_Name" runat="server" ControlToCheck="uxTextBox_Name" ButtonType="None" />
<asp:Label ID="uxLabel_DefaultStatus" runat="server" Text="Default Status:" />
<cs:PurchaseStatusDropDownList ID="uxStatusList_DefaultStatus" runat="server" />
<asp:Label ID="uxLabel_AvailableToReps" runat="server" Text="Available To Reps:" />
<asp:RadioButtonList ID="uxRadioButtonList_AvailableToReps" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1" Selected="True">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_AvailableToEndUsers" runat="server" Text="Available To End Users:" />
<asp:RadioButtonList ID="uxRadioButtonList_AvailableToEndUsers" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0" Selected="True">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_AppendText" runat="server" Text="Append Text:" />
<asp:RadioButtonList ID="uxRadioButtonList_AppendText" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0" Selected="True">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_ShortDescription" runat="server" Text="Short Description:" />
<asp:TextBox ID="uxTextBox_ShortDescription" runat="server" />
<asp:ImageButton ID="uxImageButton_ShortDescriptionSpellCheck" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxRadSpell_ShortDescription');" />
<telerik:RadSpell ID="uxRadSpell_ShortDescription" runat="server" ControlToCheck="uxTextBox_ShortDescription" ButtonType="None" />
<asp:Label ID="uxLabel_ApprovalCycle" runat="server" Text="Approval Cycle:" />
<asp:DropDownList ID="uxDropDownList_ApprovalCycle" runat="server" />
<uc:CostCenterSelect ID="uxCostCenterSelect" runat="server" />
<asp:LinkButton ID="uxLinkButton_Recipient" runat="server" OnClientClick="return pickImportantPerson('Recipient');" Text="Recipient" />
<asp:Label ID="uxLabel_Recipient" runat="server" />
<asp:LinkButton ID="uxLinkButton_RequestedBy" runat="server" OnClientClick="return pickImportantPerson('RequestedBy');" Text="Requested By" />
<asp:Label ID="uxLabel_ReqeustedBy" runat="server" />
<asp:LinkButton ID="uxLinkButton_BillTo" runat="server" OnClientClick="return pickImportantPerson('BillTo');" Text="Bill To" />
<asp:Label ID="uxLabel_BillTo" runat="server" />
<uc:FENVOLIAEditor ID="uxEditor_Comments" runat="server" />
<asp:ImageButton ID="imgSpellComments" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxEditor_Comments');" />
<uc:TemplateProductViewer ID="uxTemplateProductViewer" runat="server" />
</telerik:RadPageView>
<telerik:RadPageView ID="uxPageViewAttachments" runat="server">
<iframe id="ifraAttachments" runat="server" frameborder="0"></iframe>
</telerik:RadPageView>
</telerik:RadMultiPage>
<asp:Panel ID="uxPanel_Buttons" runat="server">
<asp:Button ID="uxButton_Save" runat="server" OnClick="uxButton_Save_Click" Text="Save" />
<asp:Button ID="uxButton_Delete" runat="server" OnClick="uxButton_Delete_Click" Text="Delete" />
<asp:Button ID="uxButton_Cancel" runat="server" Text="Cancel" />
</asp:Panel>
<asp:UpdatePanel ID="uxUpdatePanel_HiddenFields" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:HiddenField ID="uxHiddenField_CostCenterId" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_JobFunctionId" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_CustomerRequestedById" runat="server" Value="0" OnValueChanged="uxHiddenField_ImportantPerson_ValueChanged" />
<asp:HiddenField ID="uxHiddenField_CustomerRequestedByCompanyId" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_RepRequestedById" runat="server" Value="0" OnValueChanged="uxHiddenField_ImportantPerson_ValueChanged" />
<asp:HiddenField ID="uxHiddenField_CustomerRecipientId" runat="server" Value="0" OnValueChanged="uxHiddenField_CustomerRecipientId_ValueChanged" />
<asp:HiddenField ID="uxHiddenField_CustomerRecipientCompanyId" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_RepRecipientId" runat="server" Value="0" OnValueChanged="uxHiddenField_ImportantPerson_ValueChanged" />
<asp:HiddenField ID="uxHiddenField_CustomerBillToId" runat="server" Value="0" OnValueChanged="uxHiddenField_ImportantPerson_ValueChanged" />
<asp:HiddenField ID="uxHiddenField_CustomerBillToCompanyId" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_RepBillToId" runat="server" Value="0" OnValueChanged="uxHiddenField_ImportantPerson_ValueChanged" />
<asp:Button ID="uxButton_RemoveRecipient" runat="server" OnClick="uxButton_RemoveRecipient_Click" Text="Remove Recipient" />
<asp:Button ID="uxButton_RemoveRequestedBy" runat="server" OnClick="uxButton_RemoveRequestedBy_Click" Text="Remove Requested By" />
<asp:Button ID="uxButton_RemoveBillTo" runat="server" OnClick="uxButton_RemoveBillTo_Click" Text="Remove Bill To" />
</asp:Content>
