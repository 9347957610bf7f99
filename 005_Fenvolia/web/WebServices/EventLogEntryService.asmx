<%@ WebService Language="C#" Class="Fenvolia.cSupport.Web.UI.WebServices.EventLogEntryService" %>
