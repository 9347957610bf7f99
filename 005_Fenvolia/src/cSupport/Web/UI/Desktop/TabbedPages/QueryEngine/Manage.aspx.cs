/*
 * Lets a rep manage saved queries or charts, switching between two picker containers with a radio
 * list. Page load denies access unless the rep holds at least one author or editor role for views
 * or charts. On first load it narrows the page to the single content type the rep may manage,
 * preselects charts when a ChartID is in the query string, and shows help unless the license is
 * asset-management only. The radio handler toggles CSS display on the two picker divs. Deleting a
 * query that has charts rebinds the chart tree.
 */
using mivaTix.Framework.Web;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine;
using Fenvolia.Desktop.MasterPages;
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Config = Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.cSupport.Web.UI.Desktop.TabbedPages.QueryEngine
{
    public class Manage : LicensedPageBase
    {
        protected QueryPicker uxQueryPicker_Manager;
        protected ChartPicker uxChartPicker_Manager;
        protected UpdatePanel uxUpdatePanel_ContentManager;
        protected HtmlGenericControl uxDiv_Help;
        protected RadioButtonList uxRadioButtonList_ContentType;
        protected HtmlGenericControl uxDiv_QueryPicker;
        protected HtmlGenericControl uxDiv_ChartPicker;
        protected Panel uxPanel_AccessDenied;

        protected void Page_Load(object sender, EventArgs e)
        {
            (Master.Master as Site).ShowPageMenu = false;

            // Any one of the four author or editor roles is enough to get past this gate.
            if (!CurrentRepProxyService.IsInRole(AccessRoleTypes.View_Author)
                && !CurrentRepProxyService.IsInRole(AccessRoleTypes.View_Editor)
                && !CurrentRepProxyService.IsInRole(AccessRoleTypes.Chart_Author)
                && !CurrentRepProxyService.IsInRole(AccessRoleTypes.Chart_Editor))
            {
                uxQueryPicker_Manager.Visible = false;
                uxChartPicker_Manager.Visible = false;
                uxRadioButtonList_ContentType.Visible = false;
                uxPanel_AccessDenied.Visible = true;
            }
            else
            {
                // Layout choices are made only on the first request, so postbacks keep whatever
                // the radio handler last set.
                if (!Page.IsPostBack)
                {
                    // A rep with no view role is chart-only. The chart div is shown, the query div
                    // hidden, and the radio list removed since there is nothing to switch to. Reps
                    // holding both kinds of role skip both branches.
                    if (!CurrentRepProxyService.IsInRole(AccessRoleTypes.View_Author)
                        && !CurrentRepProxyService.IsInRole(AccessRoleTypes.View_Editor))
                    {
                        if (CurrentRepProxyService.IsInRole(AccessRoleTypes.Chart_Author)
                            || CurrentRepProxyService.IsInRole(AccessRoleTypes.Chart_Editor))
                        {
                            uxDiv_QueryPicker.Style.Add(HtmlTextWriterStyle.Display, "none");
                            uxDiv_ChartPicker.Style.Add(HtmlTextWriterStyle.Display, string.Empty);

                            // hide content type because user can only view charts
                            uxRadioButtonList_ContentType.Visible = false;
                        }
                    }
                    else if (!CurrentRepProxyService.IsInRole(AccessRoleTypes.Chart_Author)
                             && !CurrentRepProxyService.IsInRole(AccessRoleTypes.Chart_Editor))
                    {
                        // Mirror of the chart-only case: a rep with view roles but no chart role
                        // sees only the query picker.
                        if (CurrentRepProxyService.IsInRole(AccessRoleTypes.View_Author)
                            || CurrentRepProxyService.IsInRole(AccessRoleTypes.View_Editor))
                        {
                            uxDiv_ChartPicker.Style.Add(HtmlTextWriterStyle.Display, "none");
                            uxDiv_QueryPicker.Style.Add(HtmlTextWriterStyle.Display, string.Empty);

                            // hide content type because user can only view queries
                            uxRadioButtonList_ContentType.Visible = false;
                        }
                    }

                    // A ChartID opens the chart side, but only for reps with a chart role.
                    if (!string.IsNullOrEmpty(Page.Request.QueryString["ChartID"])
                        && (CurrentRepProxyService.IsInRole(AccessRoleTypes.Chart_Author)
                            || CurrentRepProxyService.IsInRole(AccessRoleTypes.Chart_Editor)))
                    {
                        uxRadioButtonList_ContentType.ClearSelection();
                        uxRadioButtonList_ContentType.SelectedIndex = 1;
                        // The handler is called directly so the same div toggling a click would
                        // cause is applied. Null arguments are fine because it reads only the
                        // radio list.
                        uxRadioButtonList_ContentType_SelectedIndexChanged(null, null);
                    }

                    // display help if not asset management only
                    uxDiv_Help.Visible = !Config.SysConfig.License.IsAssetManagementOnly;
                }
            }
        }

        /// <summary>
        /// Rebinding the chart tree keeps the chart picker in step after the query picker reports
        /// this deletion.
        /// </summary>
        protected void uxQueryPicker_Manager_DeletedWithAssociatedCharts(object sender, EventArgs e)
        {
            uxChartPicker_Manager.RebindTree();
        }

        protected void uxRadioButtonList_ContentType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedValue must parse as an integer or int.Parse throws. A value of 0 shows
            // queries and any other number shows charts; for example, 1 hides the query div.
            bool displayQueries = int.Parse(uxRadioButtonList_ContentType.SelectedValue) == 0;

            // Toggling inline display instead of Visible keeps both pickers rendered, so switching
            // only changes which one is seen.
            uxDiv_QueryPicker.Style.Add(HtmlTextWriterStyle.Display, displayQueries ? string.Empty : "none");
            uxDiv_ChartPicker.Style.Add(HtmlTextWriterStyle.Display, !displayQueries ? string.Empty : "none");
        }
    }
}
