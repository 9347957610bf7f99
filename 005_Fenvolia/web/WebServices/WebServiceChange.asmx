<%@ WebService Language="C#" Class="Fenvolia.WebServices.ChangeService" %>
