<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine.Designer" %>
<div id="uxDiv_QueryDesigner"></div>
