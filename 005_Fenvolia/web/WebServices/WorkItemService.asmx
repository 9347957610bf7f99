<%@ WebService Language="C#" Class="Fenvolia.WebServices.WorkItemService" %>
