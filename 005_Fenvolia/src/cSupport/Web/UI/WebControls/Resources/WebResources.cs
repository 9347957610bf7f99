using System.Web.UI;

// The scripts, styles and images that the web controls register (RegisterClientScriptResource, GetWebResourceUrl),
// served through WebResource.axd: the Section control's, the configuration item relationship viewer's and
// FenvoliaButton's run-now images.
[assembly: WebResource("Fenvolia.cSupport.Web.Framework.UI.WebControls.Resources.Section.js", "text/javascript")]
[assembly: WebResource("Fenvolia.cSupport.Web.Framework.UI.WebControls.Resources.Section.css", "text/css")]
[assembly: WebResource("Fenvolia.cSupport.Web.Framework.UI.WebControls.Resources.SectionCollapse.gif", "image/gif")]
[assembly: WebResource("Fenvolia.cSupport.Web.Framework.UI.WebControls.Resources.SectionExpand.gif", "image/gif")]
[assembly: WebResource("Fenvolia.cSupport.Web.Framework.UI.WebControls.Resources.SectionGradient.png", "image/png")]
[assembly: WebResource("Fenvolia.cSupport.Web.Framework.UI.WebControls.Resources.ConfigurationItemRelationshipViewer.js", "text/javascript")]
[assembly: WebResource("Fenvolia.cSupport.Web.Framework.UI.WebControls.Resources.ConfigurationItemRelationshipViewer.css", "text/css")]
[assembly: WebResource("Fenvolia.cSupport.Web.Framework.UI.WebControls.Resources.run_now.png", "image/png")]
[assembly: WebResource("Fenvolia.cSupport.Web.Framework.UI.WebControls.Resources.run_now.gif", "image/gif")]
[assembly: WebResource("Fenvolia.cSupport.Web.Framework.UI.WebControls.Resources.run_now_disabled.png", "image/png")]
