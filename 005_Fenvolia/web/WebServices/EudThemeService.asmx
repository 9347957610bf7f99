<%@ WebService Language="C#" Class="Fenvolia.cSupport.WebServices.EudThemeService" %>
