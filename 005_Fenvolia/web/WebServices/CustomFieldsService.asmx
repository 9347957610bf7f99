<%@ WebService Language="C#" Class="Fenvolia.WebServices.CustomFieldsService" %>
