<%@ Control Language="C#" Inherits="Fenvolia.Common.userControls.CustomerOrCompanyOrRepInfo" %>
<%@ Register Src="~/Common/userControls/AssigneeInfo.ascx" TagPrefix="uc" TagName="AssigneeInfo" %>
<%@ Register Src="~/Common/userControls/CustomerInfo.ascx" TagPrefix="uc" TagName="CustomerInfo" %>
<%@ Register Src="~/Common/userControls/CompanyInfo.ascx" TagPrefix="uc" TagName="CompanyInfo" %>
<uc:AssigneeInfo ID="uxAssigneeInfo" runat="server" />
<uc:CustomerInfo ID="uxCustomerInfo" runat="server" />
<uc:CompanyInfo ID="uxCompanyInfo" runat="server" />
