<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.UserControls.Configuration.CustomerManagement.MultiCategorySelector" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Src="~/Common/userControls/CategorySelect.ascx" TagPrefix="uc" TagName="CategorySelect" %>
<asp:LinkButton ID="uxLinkButtonAddCategories" runat="server" Text="Add Categories" />
<asp:LinkButton ID="uxLinkButtonRemoveCategories" runat="server" Text="Remove Categories" />
<fw:FenvoliaDialog ID="uxFenvoliaDialog_SelectSurveyCategories" runat="server" OnDialogOpen="function () { $(this).parent().appendTo($('form:first')); }">
<asp:UpdatePanel ID="uxUpdatePanelFenvoliaDialogS" runat="server"><ContentTemplate><uc:CategorySelect ID="uxcs_Categories" runat="server" AllowMultiSelection="true" /></ContentTemplate></asp:UpdatePanel>
<asp:Button ID="uxButtonSubmitCategorySelection" runat="server" OnClick="uxLinkButtonSubmitSelection_Click" Text="Submit Category Selection" />
<asp:Button ID="uxButtonCancelCategorySelection" runat="server" Text="Cancel Category Selection" />
</fw:FenvoliaDialog>
<input type="hidden" id="txtCategoryIDs" runat="server" />
<asp:Label ID="uxLabel_Category" runat="server" Text="Category:" />
<asp:UpdatePanel ID="uxUpPanelCategoriesList" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:ListBox ID="lstCategories" runat="server" />
