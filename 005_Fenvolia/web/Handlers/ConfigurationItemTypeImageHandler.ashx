<%@ WebHandler Language="C#" Class="Fenvolia.cSupport.Web.Handlers.ConfigurationItemTypeImageHandler" %>
