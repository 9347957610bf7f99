/*
 * User control that lists the rep sessions currently counted against the license and lets an
 * administrator end selected ones. On every request Page_Load applies the admin check, builds a
 * DataSet from the shared SessionsLimit.ActiveSessions table and binds it to the grid. The delete
 * handler relies on that binding, since it reads rows back from the grid's data view. After
 * removing sessions it redirects to the same URL, so the list is rebuilt from the session table.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Fenvolia.Web.UI.WebControls;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.cSupport.Web.Licensing
{
    public partial class Sessions : System.Web.UI.UserControl
    {
        #region Declarations

        public enum ViewTypes { Default, Config }
        private ViewTypes _viewType = ViewTypes.Default;

        #endregion

        public ViewTypes ViewType
        {
            get { return _viewType; }
            set { _viewType = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Register client javascript includes
            if (!Page.ClientScript.IsClientScriptIncludeRegistered("SessionViewJS"))
            {
                // Registered under a fixed key, so several instances of this control on one page
                // add the script only once.
                Page.ClientScript.RegisterClientScriptInclude("SessionViewJS",
                    this.ResolveClientUrl("~/Licensing/Sessions.ascx.js"));
            }

            if (!CurrentRepProxyService.IsAdmin)
            {
                // Response.Redirect with a single argument ends the response, so a non-admin never
                // reaches the data binding below.
                Response.Redirect("~/ErrorPages/PermissionDenied.aspx");
            }

            if (this.ViewType == ViewTypes.Config)
            {
                this.idViewFrame.Style[HtmlTextWriterStyle.Height] = "339px";
            }

            DataSet activeSessions = GetActiveSessions();
            viwActiveSessions.DataSource = activeSessions;
            viwActiveSessions.DataBind();
        }

        private DataSet GetActiveSessions()
        {
            DataSet dsSessions = new DataSet();
            DataTable dtSessions = dsSessions.Tables.Add("ActiveSessions");
            dtSessions.Columns.Add(new DataColumn("ID", typeof(string)));
            dtSessions.Columns.Add(new DataColumn("REP_NAME", typeof(string)));
            dtSessions.Columns.Add(new DataColumn("LAST_ACCESSED", typeof(DateTime)));

            DataRow rwSession;

            // Get a reference to active list
            System.Collections.Hashtable sessions = SessionsLimit.ActiveSessions;
            // With no sessions the method returns before the timestamp placeholder is shown and
            // before the active/allowed count is written.
            if (sessions == null || sessions.Count == 0)
            {
                // Unlimited available since no active sessions exist
                lblSessions.Text = " - Unlimited Available";                
                return dsSessions;
            }

            // Calc current UTC
            DateTime currentUtc = DateTime.UtcNow;

            using (RepProxyService rps = new RepProxyService())
            {
                LicensedSession session = null;

                // Enumerating a Hashtable while another thread changes it throws, so the loop
                // holds the collection's SyncRoot. The name lookup for each listed row also runs
                // inside this lock.
                lock (sessions.SyncRoot)
                {
                    foreach (string key in sessions.Keys)
                    {
                        session = sessions[key] as LicensedSession;

                        // Only sessions still within the login timeout are listed, measured
                        // against UTC now. A session last accessed 20 minutes ago is shown with a
                        // 30-minute timeout and skipped with a 15-minute one.
                        if (session.LastAccessed.AddMinutes(SysConfig.Global.LoginTimeOut) > currentUtc)
                        {
                            rwSession = dtSessions.NewRow();
                            rwSession["ID"] = key;
                            rwSession["REP_NAME"] = rps.GetRepFullName(session.RepIdentifier);
                            rwSession["LAST_ACCESSED"] = session.LastAccessed;
                            dtSessions.Rows.Add(rwSession);
                        }
                    }
                }
            }

            // Show the current date/time as a reference
            uxPlaceHolder_CurrentUtcDateTime.Visible = true;
            uxLabel_CurrentUtcDateTime.Text = currentUtc.ToString();

            // The active figure counts only the unexpired rows added above, giving text such as "
            // - 3 Active 5 Allowed".
            lblSessions.Text = string.Format(" - {0} Active {1} Allowed",
                dsSessions.Tables["ActiveSessions"].Rows.Count.ToString(),
                SysConfig.License.RepSessionLimit.ToString());
            
            return dsSessions;
        }

        /// <summary>
        /// Deletes the selected sessions.
        /// </summary>
        protected void btnPerformDelete_ServerClick(object sender, EventArgs e)
        {
            // Page_Load runs before this postback handler and binds the grid, so the data source
            // is normally set. An empty view means there is nothing to delete.
            if (viwActiveSessions.DataSource == null ||
                viwActiveSessions.DataSourceView.Count <= 0) return;

            RowSelectorColumn rsCol = RowSelectorColumn.FindColumn(viwActiveSessions);
            DataView dv = viwActiveSessions.DataSourceView;
            // The ID column must be the primary key for Rows.Find below to look rows up by session
            // key.
            dv.Table.PrimaryKey = new DataColumn[] { dv.Table.Columns["ID"] };
            DataRow target = null;
            
            foreach (string identifier in rsCol.SelectedIdentifiers)
            {
                // Each selected identifier must be a GUID string, or new Guid throws a
                // FormatException. The session is removed from the license table first, then the
                // matching grid row is deleted if one is found.
                SessionsLimit.RemoveSession(new Guid(identifier));
                target = dv.Table.Rows.Find(identifier);
                if (target != null) target.Delete();
            }

            Response.Redirect(this.Page.Request.Url.ToString());
        }
    }
}
