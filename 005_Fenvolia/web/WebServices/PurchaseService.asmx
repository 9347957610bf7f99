<%@ WebService Language="C#" Class="Fenvolia.WebServices.PurchaseService" %>
