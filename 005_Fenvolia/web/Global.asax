<%@ Application Language="C#" Inherits="Fenvolia.cSupport.Web.Global" %>
