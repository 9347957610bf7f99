<%@ WebService Language="C#" Class="Fenvolia.cSupport.Web.WebServices.KnowledgeService" %>
