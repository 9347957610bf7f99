<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.CustomerAndRepSelect" %>
<%@ Register Src="~/Common/userControls/RepSelect.ascx" TagPrefix="uc" TagName="RepSelect" %>
<%@ Register Src="~/Common/userControls/CustomerSelect.ascx" TagPrefix="uc" TagName="CustomerSelect" %>
<%@ Register Src="~/Common/userControls/ConfigurationItemContactSelect.ascx" TagPrefix="uc" TagName="ConfigurationItemContactSelect" %>
<asp:HiddenField ID="uxHiddenField_Height" runat="server" />
<asp:HiddenField ID="uxHiddenField_Width" runat="server" />
<asp:RadioButtonList ID="uxRadioButtonList_SelectionType" runat="server" OnSelectedIndexChanged="uxRadioButtonList_SelectionType_SelectedIndexChanged" />
<uc:RepSelect ID="uxRepSelect" runat="server" />
<uc:CustomerSelect ID="uxCustomerSelect" runat="server" />
<uc:ConfigurationItemContactSelect ID="uxCIContactSelect" runat="server" />
