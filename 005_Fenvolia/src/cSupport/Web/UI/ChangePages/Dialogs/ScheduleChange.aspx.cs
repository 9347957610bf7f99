/*
 * Code-behind for a dialog page that reads a change schedule from session state. On every load it
 * runs InitUIFromConfig, and on the first request it checks whether that schedule is new.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.Web.UI;

namespace Fenvolia.cSupport.Web.UI.ChangePages.Dialogs
{
    public partial class ScheduleChange : LicensedPageBase
    {

        public ChangeSchedule CurrentSchedule
        {
            // When the session holds no "ChangeSchedule" entry, each read builds a separate new
            // ChangeSchedule that is never stored back.
            get { return Session["ChangeSchedule"] != null ? (ChangeSchedule)Session["ChangeSchedule"] : new ChangeSchedule(); }
            private set { ; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            InitUIFromConfig();

            if (!IsPostBack)
            {
                if (CurrentSchedule.IsNew) { }
            }
        }

        private void InitUIFromConfig()
        {
           
        }

        protected void uxButtonOk_Click(object sender, EventArgs e)
        {
           
        }
    }
}
