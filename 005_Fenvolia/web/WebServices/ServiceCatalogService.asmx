<%@ WebService Language="C#" Class="Fenvolia.WebServices.ServiceCatalogService" %>
