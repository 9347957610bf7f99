<%@ WebService Language="C#" Class="Fenvolia.WebServices.ProblemService" %>
