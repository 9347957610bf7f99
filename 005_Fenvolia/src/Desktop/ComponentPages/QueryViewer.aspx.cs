/*
 * Shows one saved query view inside a portal component, or swaps in the component's configuration
 * panel instead. Page_Load reads the view id, portal id and flags from the query string. On the
 * first request it loads the query from cache, checks that the signed-in rep may see it and that
 * it is enabled, then hands it to the viewer control and applies any chart filter. A failed check
 * replaces the viewer with a message in the notification bar and ends the load.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Web;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Web.UI;

namespace Fenvolia.Desktop.ComponentPages
{
    public class QueryViewer : LicensedPageBase
    {
        protected Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine.Viewer uxQueryEngine_Viewer;
        /// <summary>
        /// Set only from the IsConfigured query value on the first request; on postbacks it stays
        /// false, so the configuration branch of Page_Load runs only for that first request.
        /// </summary>
        private bool showConfiguration;
        protected HtmlForm form1;
        protected ScriptManager scriptManager;
        protected UpdatePanel uxUpdatePanel_Viewer;
        protected Panel uxPanel_Content;
        protected HtmlGenericControl uxDiv_NotificationBar;
        protected HtmlInputHidden uxHidden_PortalId;
        protected Button uxbtn_Refresh;
        protected Fenvolia.Desktop.UserControls.PortalComponentConfiguration uxConfiguration;
        protected Button uxButton_Configuration;

        /// <summary>
        /// The identifier of the view to show: QueryId, or Key on View/view.aspx, to which a link
        /// to a view sends the rep once signed in.
        /// </summary>
        private string QueryId
        {
            // QueryId wins when both are present; null when neither is given, which Page_Load
            // treats as no view chosen.
            get { return Request.QueryString["QueryId"] ?? Request.QueryString["Key"]; }
        }

        /// <summary>
        /// Only load the view if it is not a new empty view. 
        /// Do not show results if a user does not have access to view the view either.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Kept in a hidden field so postbacks can read it; the configuration button handler
            // later parses this field.
            uxHidden_PortalId.Value = Request.QueryString["PortalId"];

            // The script holds the hidden field's client id, not the portal id: a ClientID of
            // uxHidden_PortalId yields var PortalId = 'uxHidden_PortalId'; so client code reads
            // the value through that element.
            ScriptManager.RegisterStartupScript(
                this,
                this.GetType(),
                "queryViewerJavascriptVariables",
                string.Format("var PortalId = '{0}';", uxHidden_PortalId.ClientID),
                true);

            if (!this.Page.IsPostBack &&
                !string.IsNullOrEmpty(HttpUtility.UrlDecode(Request.QueryString["IsConfigured"])))
            {
                // bool.Parse accepts only true or false text, in any case.
                showConfiguration = bool.Parse(HttpUtility.UrlDecode(Request.QueryString["IsConfigured"]));
            }

            if (!showConfiguration)
            {
                if (string.IsNullOrEmpty(QueryId))
                {
                    uxDiv_NotificationBar.Visible = true;
                    uxQueryEngine_Viewer.Visible = false;
                    uxDiv_NotificationBar.InnerHtml = "Select a view to display.";
                    return;
                }
			}
			else
			{
				// Reuses the button handler to show configuration in place of the viewer, then
				// returns before any query is loaded.
				uxButton_Configuration_Click(new object(), new EventArgs());
				showConfiguration = false;
				return;
			}
            Query query = new Query();

            // True on the first request while the viewer holds no saved query yet, or on any
            // request carrying FullScreen; otherwise query stays an empty Query and the viewer
            // keeps what it already has.
            bool loadQuery = (!IsPostBack && uxQueryEngine_Viewer.SelectedQuery.IsNew) || !string.IsNullOrEmpty(Request.QueryString["FullScreen"]);
            if (loadQuery)
            {
                // Query was deleted or  does not exist.
                try
                {
                    // Only EntryNotFoundException becomes a message here; the id must be numeric
                    // for int.Parse.
                    query = Utilities.GetQueryFromCache(int.Parse(QueryId), new QueryLoadSpan(true));
                }
                catch (EntryNotFoundException)
                {
                    uxDiv_NotificationBar.Visible = true;
                    uxDiv_NotificationBar.InnerHtml = "The requested view no longer exists.";
                    uxQueryEngine_Viewer.Visible = false;
                    return;
                }
            }

            // If its fullscreen, we change the title of the window to match the view name.
            if (!string.IsNullOrEmpty(Request.QueryString["FullScreen"]))
            {
                // With a portal id the title is the portal component's name, fetched with a span
                // built as false that turns on only Name; without one it is the query's display
                // name.
                if (!string.IsNullOrEmpty(uxHidden_PortalId.Value))
                {
                    PortalComponentLoadSpan portalComponentLoadSpan = new PortalComponentLoadSpan(false);
                    portalComponentLoadSpan.Name.Load = true;
                    this.Page.Title = PortalComponentService.Get(int.Parse(uxHidden_PortalId.Value), portalComponentLoadSpan).Name;
                }
                else
                {
                    this.Page.Title = query.DisplayName;
                }
            }

            // If it is a new view and not a postback
            if (!IsPostBack && uxQueryEngine_Viewer.SelectedQuery.IsNew)
            {
                QueryCollection yourQueries =
                  QueryCollectionService.Get(new QueryLoadSpan(false), CurrentRepProxyService.SupportRepresentative);

                // Check that the query they are requesting to view is one of thier queries and that they have permission to view it. 
                if (!(yourQueries.Contains(query) && (!yourQueries.Contains(query) || QueryService.HasPermission(query, CurrentRepProxyService.SupportRepresentative))))
                {
                    uxDiv_NotificationBar.Visible = true;
                    uxDiv_NotificationBar.InnerHtml = "You are not authorized to view this view.";
                    uxQueryEngine_Viewer.Visible = false;
                    return;
                }

                // Query has been disabled.
                if (!query.Enabled)
                {
                    uxDiv_NotificationBar.Visible = true;
                    uxDiv_NotificationBar.InnerHtml = "The requested view is not enabled.";
                    uxQueryEngine_Viewer.Visible = false;
                    return;
                }

                uxQueryEngine_Viewer.SelectedQuery = query;
                uxQueryEngine_Viewer.LoadQuery();
            }

            uxQueryEngine_Viewer.HeightOffset = 10;

            // See if there is a chart filter
            if (!string.IsNullOrEmpty(Request.QueryString["ChartFilterColumn"])
                && !string.IsNullOrEmpty(Request.QueryString["ChartFilterValue"]) && !string.IsNullOrEmpty(Request.QueryString["DatePart"]))
            {
                // Assign the ChartFilter and Value to the QueryEngine_Viewer
                uxQueryEngine_Viewer.ChartFilterColumn = Request.QueryString["ChartFilterColumn"];
                uxQueryEngine_Viewer.DatePart = (DatePart)int.Parse(Request.QueryString["DatePart"]);
                // After decoding, :|: becomes a comma, so A:|:B becomes A,B.
                uxQueryEngine_Viewer.ChartFilter = HttpUtility.UrlDecode(Request.QueryString["ChartFilterValue"]).Replace(":|:", ",");
            }
        }

        public void ResetQueryPicker()
        {
            uxConfiguration.ResetQueryPicker();
        }

		/// <summary>
		/// Toggles on uxConfiguration.Visible: showing configuration hides both viewer panels and
		/// passes the hidden portal id, which must be numeric; hiding it restores both panels and
		/// refreshes the view.
		/// </summary>
		protected void uxButton_Configuration_Click(object sender, EventArgs e)
		{
			if (!uxConfiguration.Visible)
			{
				uxConfiguration.Visible = true;
				uxPanel_Content.Visible = false;
				uxUpdatePanel_Viewer.Visible = false;
				uxConfiguration.PortalId = int.Parse(uxHidden_PortalId.Value);
				uxConfiguration.ToggleConfiguration();
			}
			else
			{
				uxUpdatePanel_Viewer.Visible = true;
				uxConfiguration.Visible = false;
				uxPanel_Content.Visible = true;
				uxQueryEngine_Viewer.RefreshView();
			}
		}
		
		protected void uxbtn_Refresh_Click(object sender, EventArgs e)
		{
			uxQueryEngine_Viewer.RefreshView();
		}
    }
}
