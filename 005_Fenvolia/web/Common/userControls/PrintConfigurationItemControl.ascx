<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.PrintControl" %>
