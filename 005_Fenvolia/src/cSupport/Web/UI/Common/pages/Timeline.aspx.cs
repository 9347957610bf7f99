/*
 * Shows a full-screen timeline, configured on first load from optional query string values. Each
 * value is set on the timeline control only when present. The numbers are cast to the history
 * enums, and non-numeric text throws. Postbacks leave the control's settings as the first load set
 * them.
 */
#region Using Directives

using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Fenvolia;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Enums;
using Fenvolia.cSupport.Web.UI;
using HistoryTypes = Fenvolia.cSupport.Enums.HistoryTypes;

#endregion Using Directives

namespace Fenvolia.cSupport.Web.UI.Common.pages
{
    public class Timeline : LicensedPageBase
    {
        protected Fenvolia.cSupport.Web.UI.Common.UserControls.Timeline uxTimeline;
        protected HtmlForm form1;
        protected ScriptManager uxScriptManager;
        protected UpdatePanel uxUpdatePanel_Timeline;
        protected HtmlGenericControl uxDiv_Wrapper;
        protected HiddenField uxHiddenField_Identifier;
        protected HiddenField uxHiddenField_Number;
        protected HiddenField uxHiddenField_EntityType;
        protected HiddenField uxHiddenField_HistoryType;
        protected HiddenField uxHiddenField_InitialTimelineDate;
        protected HiddenField uxHiddenField_CurrentSupportRepresentativeId;
        protected HiddenField uxHiddenField_TimelineFullScreen;

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Full screen is always on for this page, whatever the query string says.
                uxTimeline.FullScreen = true;

                if (!String.IsNullOrEmpty(Request.QueryString["WorkItemId"]))
                {
                    uxTimeline.WorkItemID = Int32.Parse(Request.QueryString["WorkItemId"]);
                }
                if (!String.IsNullOrEmpty(Request.QueryString["WorkItemNumber"]))
                {
                    uxTimeline.WorkItemNumber =  Request.QueryString["WorkItemNumber"];
                }
                if (!String.IsNullOrEmpty(Request.QueryString["EntityType"]))
                {
                   // The number is cast straight to the enum, and the cast does not check that it
                   // names a defined member.
                   uxTimeline.EntityType= (SupportedHistoryEntities)Int32.Parse(Request.QueryString["EntityType"]);
                }
                if (!String.IsNullOrEmpty(Request.QueryString["HistoryType"]))
                {
                    uxTimeline.HistoryType = (HistoryTypes)Int32.Parse(Request.QueryString["HistoryType"]);
                }
                if (!String.IsNullOrEmpty(Request.QueryString["InitialDateTime"]))
                {
                    // Time separators travel in the query string as "|" and are turned back into
                    // colons, so "10|30|00" becomes "10:30:00".
                    uxTimeline.InitialDateTime = Request.QueryString["InitialDateTime"].Replace("|", ":");
                }
            }
        }

        #endregion Events

    }
}
