<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.ArchivePages.Dialogs.ArchivedIncident" AutoEventWireup="false" %>
<%@ Register Src="~/Common/userControls/SlaStatistics.ascx" TagPrefix="uc" TagName="SlaStatistics" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Archived Incident</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<asp:Label ID="lblCustomerName" runat="server" Text="Customer Name:" />
<asp:Literal ID="txtCustomerName" runat="server" />
<asp:Label ID="lblCustomerEmail" runat="server" Text="Customer Email:" />
<asp:Literal ID="txtCustomerEmail" runat="server" />
<asp:Label ID="lblCustomerPhone" runat="server" Text="Customer Phone:" />
<asp:Literal ID="txtCustomerPhone" runat="server" />
<asp:Label ID="lblCustomerCompany" runat="server" Text="Customer Company:" />
<asp:Literal ID="txtCustomerCompany" runat="server" />
<asp:Label ID="lblCustomerLocation" runat="server" Text="Customer Location:" />
<asp:Literal ID="txtCustomerLocation" runat="server" />
<asp:Label ID="lblCustomerDepartment" runat="server" Text="Customer Department:" />
<asp:Literal ID="txtCustomerDepartment" runat="server" />
<asp:Literal ID="txtStatus" runat="server" />
<asp:Label ID="lblPriority" runat="server" Text="Priority:" />
<asp:Literal ID="ddlPriority" runat="server" />
<asp:Label ID="lblCategorization" runat="server" Text="Categorization:" />
<asp:Literal ID="lstCategories" runat="server" />
<asp:Label ID="lblNumber" runat="server" Text="Number:" />
<asp:Literal ID="txtTicketNumber" runat="server" />
<asp:Label ID="lblOpenedDate" runat="server" Text="Opened Date:" />
<asp:Literal ID="txtOpenedDate" runat="server" />
<asp:Label ID="lblAssignee" runat="server" Text="Assignee:" />
<asp:Literal ID="txtAssignee" runat="server" />
<asp:Label ID="lblGroup" runat="server" Text="Group:" />
<asp:Literal ID="txtGroup" runat="server" />
<asp:Label ID="lblCallAuthor" runat="server" Text="Call Author:" />
<asp:Literal ID="txtIncidentAuthor" runat="server" />
<asp:Label ID="lblClosedBy" runat="server" Text="Closed By:" />
<asp:Literal ID="txtClosedBy" runat="server" />
<asp:Label ID="lblClosedDate" runat="server" Text="Closed Date:" />
<asp:Literal ID="txtClosedDate" runat="server" />
<asp:Label ID="lblAssetTagNumber" runat="server" Text="Asset Tag Number:" />
<asp:Literal ID="txtAssetTagNumber" runat="server" />
<asp:Label ID="lblAssetName" runat="server" Text="Asset Name:" />
<asp:Literal ID="txtAssetName" runat="server" />
<asp:Label ID="lblAssetType" runat="server" Text="Asset Type:" />
<asp:Literal ID="txtAssetType" runat="server" />
<asp:Label ID="lblAssetOwner" runat="server" Text="Asset Owner:" />
<asp:Literal ID="txtAssetOwner" runat="server" />
<asp:Label ID="lblAssetLocation" runat="server" Text="Asset Location:" />
<asp:Literal ID="txtAssetLocation" runat="server" />
<asp:Literal ID="txtIssueDescription" runat="server" />
<asp:Literal ID="txtIssueResolution" runat="server" />
<asp:Label ID="lblTotalTimeWorked" runat="server" Text="Total Time Worked:" />
<asp:Literal ID="txtTotalTimeWorkedHr" runat="server" /> hours
<asp:Literal ID="txtTotalTimeWorkedMin" runat="server" /> minutes
<asp:Label ID="lblRouteCount" runat="server" Text="Route Count:" />
<asp:Literal ID="txtRouteCount" runat="server" />
<asp:Label ID="lblEscalationCount" runat="server" Text="Escalation Count:" />
<asp:Literal ID="txtEscalationCount" runat="server" />
<asp:PlaceHolder ID="phCustomFields" runat="server" />
<asp:PlaceHolder ID="phAssetSection" runat="server" />
<a id="idPrintButton" runat="server"></a>
<asp:Label ID="lblFollowUp" runat="server" Text="Follow Up:" />
<asp:Literal ID="txtFollowUp" runat="server" />
<asp:Label ID="lblSource" runat="server" Text="Source:" />
<asp:Literal ID="txtSourceDisplay" runat="server" />
<asp:Label ID="lblCustomerNumber" runat="server" Text="Customer Number:" />
<asp:Literal ID="txtCustomerNumber" runat="server" />
<asp:Label ID="lblEffectiveSLA" runat="server" Text="Effective SLA:" />
<asp:Literal ID="txtEffectiveSLA" runat="server" />
<asp:Literal ID="ltlOpenedDate" runat="server" />
<asp:Literal ID="ltlIncidentAuthor" runat="server" />
<asp:Literal ID="ltlOpenedVia" runat="server" />
<asp:Literal ID="ltlOpenedVerb" runat="server" />
<asp:Literal ID="ltlClosedBy" runat="server" />
<asp:Literal ID="ltlCustomTabLabel" runat="server" />
<table><tr><td id="tdModifiedDate" runat="server"></td></tr></table>
<table><tr><td id="tdClosedDate" runat="server"></td></tr></table>
<asp:Literal ID="ltlCustomSectionLabel" runat="server" />
<table><tr id="trCustomSectionLabel" runat="server"><td></td></tr></table>
<table><tr id="trRelatedIncidentsSection" runat="server"><td></td></tr></table>
<table id="tblHierarchy" runat="server"></table>
<asp:Literal ID="txtSlaMatrix" runat="server" />
<asp:Literal ID="txtWorkHistory" runat="server" />
<asp:Literal ID="txtAuditHistory" runat="server" />
<asp:Literal ID="txtSlaHistory" runat="server" />
<asp:Literal ID="txtApprovalHistory" runat="server" />
<asp:Literal ID="ltlClosedDate" runat="server" />
<asp:Literal ID="txtCustomerWorkHistory" runat="server" />
<asp:PlaceHolder ID="phAttachments" runat="server">
<table><tbody id="tbodyAttachments" runat="server"></tbody></table>
</asp:PlaceHolder>
<uc:SlaStatistics ID="slaStats" runat="server" />
<asp:Label ID="trOTNSectionLabel" runat="server" Text="Others To Notify" />
<div id="uxOTNSection" runat="server"></div>
<table id="uxTable_Assets" runat="server"></table>
<asp:PlaceHolder ID="uxPlaceHolder_ShortDescription" runat="server">
<asp:Literal ID="txtShortDescription" runat="server" />
</asp:PlaceHolder>
</form>
</body>
</html>
