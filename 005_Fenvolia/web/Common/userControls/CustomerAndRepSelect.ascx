<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.CustomerAndRepSelect" %>
<%@ Register Src="~/Common/userControls/RepSelect.ascx" TagPrefix="uc" TagName="RepSelect" %>
<%@ Register Src="~/Common/userControls/CustomerSelect.ascx" TagPrefix="uc" TagName="CustomerSelect" %>
<%@ Register Src="~/Common/userControls/ConfigurationItemContactSelect.ascx" TagPrefix="uc" TagName="ConfigurationItemContactSelect" %>
<asp:HiddenField ID="uxHiddenField_Height" runat="server" />
<asp:HiddenField ID="uxHiddenField_Width" runat="server" />
<asp:RadioButtonList ID="uxRadioButtonList_SelectionType" runat="server" AutoPostBack="true" RepeatDirection="Horizontal" OnSelectedIndexChanged="uxRadioButtonList_SelectionType_SelectedIndexChanged"><asp:ListItem Value="0" Selected="True">Select Support Representatives</asp:ListItem><asp:ListItem Value="1">Select Customers</asp:ListItem></asp:RadioButtonList>
<uc:RepSelect ID="uxRepSelect" runat="server" />
<uc:CustomerSelect ID="uxCustomerSelect" runat="server" Visible="false" />
<uc:ConfigurationItemContactSelect ID="uxCIContactSelect" runat="server" Visible="false" />
