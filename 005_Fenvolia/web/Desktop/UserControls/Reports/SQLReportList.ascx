<%@ Control Language="C#" Inherits="Fenvolia.Desktop.UserControls.Reports.SQLReportList" %>

