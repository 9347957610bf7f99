using System.Web.UI;

// The scripts FenvoliaDialog registers (RegisterClientScriptResource) and its stylesheet (GetWebResourceUrl), served through WebResource.axd.
[assembly: WebResource("Fenvolia.Web.UI.WebControls.Resources.FenvoliaDialog.js", "text/javascript")]
[assembly: WebResource("Fenvolia.Web.UI.WebControls.Resources.jquery-ui-1.7.2.custom.min.js", "text/javascript")]
[assembly: WebResource("Fenvolia.Web.UI.WebControls.Resources.FenvoliaDialog.css", "text/css")]
