namespace Fenvolia.cSupport.Web
{
    using System;
    using System.Web;
    using System.Web.Security;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Services;

    /// <summary>
    /// Helpers that the application, its sign-in and desktop pages and the query engine share.
    /// </summary>
    public static class Utilities
    {
        private const string QueryCacheKeyFormat = "Utilities.Query.{0}";
        private const string DesktopTabUrl = "~/Desktop/TabbedPages/TabbedDock.aspx";
        private const string DesktopTabUrlFormat = "~/Desktop/TabbedPages/TabbedDock.aspx?DashboardId={0}";

        /// <summary>
        /// Gets a saved query (a view), loading it once per request: the viewer, the chart
        /// designer and the component pages ask for the same query several times while a page is
        /// built. Outside a request the query is loaded each time. A query that does not exist
        /// throws EntryNotFoundException, as QueryService.Get does.
        /// </summary>
        public static Query GetQueryFromCache(int queryId, QueryLoadSpan loadSpan)
        {
            HttpContext context = HttpContext.Current;
            string key = string.Format(QueryCacheKeyFormat, queryId);

            Query query = context == null ? null : context.Items[key] as Query;
            if (query == null)
            {
                query = QueryService.Get(queryId, loadSpan);
                if (context != null)
                {
                    context.Items[key] = query;
                }
            }

            return query;
        }

        /// <summary>
        /// The address of the desktop tab that shows a dashboard, as the tab menu links it; a rep
        /// with no dashboard yet goes to the desktop, which opens the first tab.
        /// </summary>
        public static string GetDesktopTabUrl(NewDashboard dashboard)
        {
            if (dashboard == null || dashboard.IsNew)
            {
                return DesktopTabUrl;
            }

            return string.Format(DesktopTabUrlFormat, dashboard.Identifier);
        }

        /// <summary>
        /// Issues the authentication ticket of a representative: its name is the rep's identifier
        /// and its user data the rep's roles, comma-separated, which Application_AuthenticateRequest
        /// turns into the request's principal, and for an administrator (IS_ADMIN) the role
        /// cSupport_Admin that CurrentRepProxyService.IsAdmin asks for. The ticket is written to the named cookie.
        /// </summary>
        public static FormsAuthenticationTicket UpdateAuthenticationCookie(int repId, HttpResponse response, string cookieName)
        {
            SupportRepresentativeLoadSpan loadSpan = new SupportRepresentativeLoadSpan(false);
            loadSpan.Roles.Load = true;
            loadSpan.IsAdministrator.Load = true;
            SupportRepresentative rep = SupportRepresentativeService.Get(repId, loadSpan);
            string roles = rep.Roles.GetRolesString(',');
            if (rep.IsAdministrator)
            {
                roles = roles.Length == 0 ? "cSupport_Admin" : roles + ",cSupport_Admin";
            }

            DateTime issued = DateTime.Now;
            FormsAuthenticationTicket ticket = new FormsAuthenticationTicket(1, repId.ToString(), issued,
                issued.Add(FormsAuthentication.Timeout), false, roles, FormsAuthentication.FormsCookiePath);

            HttpCookie cookie = new HttpCookie(cookieName, FormsAuthentication.Encrypt(ticket));
            cookie.Path = FormsAuthentication.FormsCookiePath;
            cookie.HttpOnly = true;
            response.Cookies.Set(cookie);

            return ticket;
        }
    }
}
